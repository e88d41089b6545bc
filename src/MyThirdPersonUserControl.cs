using UnityEngine;

public class MyThirdPersonUserControl : MonoBehaviour
{
    /// <summary>
    /// The robot's arming state; above 0 it is armed.
    /// </summary>
    public int armed;

    public void Arm(int state)
    {
        armed = state;
    }
}
