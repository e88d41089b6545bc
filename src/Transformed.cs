using UnityEngine;

/// <summary>
/// One vehicle form of the robot: the vehicle, its controls and its camera.
/// </summary>
[System.Serializable]
public class Transformed
{
    public GameObject TransformedObj;
    public GameObject Controls;
    public GameObject Cam;
}
