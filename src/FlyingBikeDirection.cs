/*
 * Turns this object every late frame toward the camera's yaw and pitch, smoothed over time; roll
 * is left as it is.
 */
using UnityEngine;

public class FlyingBikeDirection : MonoBehaviour
{

    public Camera Camera_;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (Camera_)
        {
            UpdateRotation();
        }
    }
    void UpdateRotation()
    {

        Vector3 newEuler = transform.eulerAngles;
        newEuler.y = Camera_.transform.eulerAngles.y;
        newEuler.x = Camera_.transform.eulerAngles.x;
        // LerpAngle takes the short way across the 0/360 boundary. With t = 6·deltaTime at 60 fps,
        // t ≈ 0.1, so each frame closes about 10% of the remaining angle.
        newEuler.y = Mathf.LerpAngle(transform.eulerAngles.y, newEuler.y, 6f * Time.deltaTime);
        newEuler.x = Mathf.LerpAngle(transform.eulerAngles.x, newEuler.x, 6f * Time.deltaTime);
        Quaternion newRotation = Quaternion.Euler(newEuler);
        transform.rotation = newRotation;
    }
}
