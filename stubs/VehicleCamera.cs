// Stand-in for the vehicle follow camera asset's VehicleCamera: only the target it follows.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
}
