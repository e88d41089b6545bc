/*
 * Lets an animated character grab a traffic car and throw it. On trigger contact with a TrafficCar
 * it makes a copy of the car, parents the copy here at Ref's local pose, hides the original and
 * turns off its own BoxCollider. Update watches animator layer 2, and once the "car throw" state
 * is past 21% of its length it releases the copy as a heavy free physics body pushed along the
 * root's forward.
 */
using UnityEngine;

public class HandPickUp : MonoBehaviour
{
    public Animator ParentAnim;
    public Transform Ref;
    private GameObject Car;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ParentAnim.GetCurrentAnimatorStateInfo(2).IsName("car throw"))
        {
            // The Car check means only a car still being held is thrown.
            if (ParentAnim.GetCurrentAnimatorStateInfo(2).normalizedTime > 0.21 && Car)
            {
                Car.GetComponent<Rigidbody>().mass = 2500;
                Car.GetComponent<Rigidbody>().useGravity = true;
                Car.GetComponent<Rigidbody>().isKinematic = false;
                // With mass 2500, a force of 8,000,000 gives 3200 m/s² for one physics step. With
                // the default 0.02 s step that is about 64 m/s.
                Car.GetComponent<Rigidbody>().AddForce(transform.root.forward * 8000000);
                Car.transform.parent = null;
                // Clearing Car makes the throw happen once per grab.
                Car = null;

            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("TrafficCar"))
        {

            Car = Instantiate(col.gameObject, col.gameObject.transform.position, col.gameObject.transform.rotation);
            Car.GetComponent<Rigidbody>().useGravity = false;
            // The copy moves with this hand object until it is thrown; gravity stays off while it
            // is held.
            Car.transform.parent = gameObject.transform;
            Car.transform.localPosition = Ref.localPosition;
            Car.transform.localRotation = Ref.localRotation;
            // These checks only print diagnostics and change no state.
            if (col != null)
            {
                if (col.gameObject != null)
                {
                    print("col is col.gameobject is ");
                }
                else
                {
                    print("col.gameobject not ");
                }
            }
            else
            {
                print("col not ");
            }
            col.gameObject.SetActive(false);
            if (col != null)
            {
                if (col.gameObject != null)
                {
                    print("col1 is col.gameobject is ");
                }
                else
                {
                    print("col1.gameobject not ");
                }
            }
            else
            {
                print("col1 not ");
            }
            // Once the BoxCollider is off, no further trigger grabs happen, and nothing here turns
            // it back on.
            if (GetComponent<BoxCollider>() && GetComponent<BoxCollider>().enabled)
            {
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
