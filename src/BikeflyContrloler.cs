/*
 * Moves the object forward every physics step through its CharacterController, and holds static
 * flags shared by all instances.
 */
using UnityEngine;

public partial class BikeflyContrloler : MonoBehaviour
{	
	public static bool bike_trans_check;
	public static bool bike_trans_up_check;
	public CharacterController controller;
	public GameObject p_joystick;
	

	// Use this for initialization
	void Start ()
	{
		controller = GetComponent<CharacterController>();
}
	
	private void BikeFly(){
		bike_trans_check = true;
	}
	
	void OnCollisionEnter(Collision col)
	{
		
	}

	void FixedUpdate() {
		moveDirection = transform.root.TransformDirection(Vector3.forward);
		// With a 0.02 second fixed step, this moves 0.2 units per step.
		controller.Move(moveDirection * Time.deltaTime * 10);
	}

}
