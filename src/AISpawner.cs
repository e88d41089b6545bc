using UnityEngine;

/// <summary>
/// Spawns enemies that aim at Target, the player's current form.
/// </summary>
public class AISpawner : MonoBehaviour
{
    public GameObject Target;

    public void SwitchTarget(GameObject target)
    {
        Target = target;
    }
}
