/*
 * After ExplosionDelay seconds, collects the DetectLayer colliders within Radius of the centre
 * shifted by CenterOffset. It pushes each one that has a rigidbody, scaled by how close it is,
 * adds a fixed torque, then destroys its own object.
 */
using UnityEngine;

public partial class MyExplosion : MonoBehaviour
{

    public enum forceDirections { Forward, Up, Forward_Up };
    public float ExplosionDelay;
    public float Radius;
    public LayerMask DetectLayer;
    public float pushForce;
    public forceDirections forceDirection;


    // Use this for initialization
    void Start()
    {
        // Invoke looks the method up by its name string, so renaming Exlode stops the explosion
        // from firing.
        Invoke("Exlode", ExplosionDelay);
    }

    void Exlode()
    {

        Collider[] cols = Physics.OverlapSphere(transform.position + CenterOffset, Radius, DetectLayer);

        foreach (Collider col in cols)
        {
            // Closeness factor = (Radius − distance) / Radius. With Radius 10 and a collider 4
            // away, the factor is 0.6, so a pushForce of 1000 becomes 600. Radius must be
            // non-zero, and a collider whose pivot lies outside the sphere gets a negative factor.
            float distAmtFactor = Radius - Vector3.Distance(col.transform.position, transform.position + CenterOffset);
            distAmtFactor /= Radius;

            if (col.attachedRigidbody != null)
            {
                // Turns this object level toward each collider in turn, so transform.forward
                // points horizontally from the blast to that body.
                transform.LookAt(new Vector3(col.transform.position.x, transform.position.y, col.transform.position.z));

                switch (forceDirection)
                {
                    case forceDirections.Forward:
                        col.attachedRigidbody.AddForce(transform.forward * (pushForce * distAmtFactor));
                        col.attachedRigidbody.AddRelativeTorque(col.transform.forward * 100f);
                        break;

                    case forceDirections.Up:
                        col.attachedRigidbody.AddForce(transform.up * (pushForce * distAmtFactor));
                        col.attachedRigidbody.AddRelativeTorque(col.transform.forward * 100f);
                        break;

                    case forceDirections.Forward_Up:
                        // The upward part is half the size of the forward part.
                        col.attachedRigidbody.AddForce(transform.forward * (pushForce * distAmtFactor) + transform.up * (pushForce * distAmtFactor / 2f));
                        col.attachedRigidbody.AddRelativeTorque(col.transform.forward * 100f);
                        break;
                }
            }
        }
        // The object is destroyed after one pass, so each explosion fires once.
        Destroy(this.gameObject);
    }
}
