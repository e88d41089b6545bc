/*
 * Looks up the Player-tagged object every frame and keeps it in Target. Die swaps this enemy for a
 * DeadAI wreck pushed along the player's facing, and onHit plays the hit animation.
 */
using UnityEngine;

public class FlyCarDestroy : MonoBehaviour
{
    private GameObject Target;
    public Animator anim;

    public GameObject shoot1;

    public GameObject shoot2;

    public GameObject[] WeaponLists;

    public int CurrentWeapon;

    public bool dead;
    public GameObject DeadAI;
    public GameObject Enemy;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Die reads Target, so the player must have been found by Update at least once before Die
        // is called.
        Target = GameObject.FindWithTag("Player");
        
        if (Target == null)
        {
          
            return;
        }

		// The 10 and 30 unit distance checks take no action.
		if (Vector3.Distance(transform.gameObject.transform.position, Target.transform.position) < 10.0f)
		{
		}
		else if (Vector3.Distance(transform.gameObject.transform.position, Target.transform.position) < 30.0f)
		{
		}
    }

    public void Die()
    {
        gameObject.SetActive(false);
        dead = true;
        // The wreck takes this object's pose, and every rigidbody under it gets a force of 1000
        // along the player's forward direction.
        GameObject obj = Instantiate(DeadAI, transform.position, transform.rotation);
        foreach(Rigidbody rb in obj.GetComponentsInChildren<Rigidbody>()) {
            rb.AddForce(Target.transform.forward*1000);
        }
        Destroy(shoot1);
        Destroy(shoot2);
        // Removes the wreck 3 seconds after it spawns.
        Destroy(obj, 3);
    }
    public void offthis_obj()
    {
    }

    public void onHit()
    {
        anim.SetTrigger("Hit");
    }
}
