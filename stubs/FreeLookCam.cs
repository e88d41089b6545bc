// Stand-in for the free-look camera asset's FreeLookCam: only the target it is set to follow.
using UnityEngine;

public class FreeLookCam : MonoBehaviour
{
    public Transform target;

    public void SetTarget(Transform newTransform)
    {
        target = newTransform;
    }
}
