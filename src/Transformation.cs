/*
 * Switches the player between the robot and the vehicle chosen in VehicleSelection, using
 * GenericObj as an animated in-between form. TransformRobot or TransFormBack hides the current
 * form, shows GenericObj and sets its "transform" parameter. Update then waits until that
 * animation has played through and shows the target form, cameras, controls and AI targets.
 * VehicleSelection.activeObjectIdx indexes both TransformedList and Player_Selection, so the two
 * arrays must line up. HP and hp are copied at each handoff so damage carries over.
 */
using UnityEngine;
using System.Collections;

public class Transformation : MonoBehaviour {
    public Transform CameraPivot;
	public FreeLookCam RoboCam;
	public GameObject Robot;
	public GameObject RobotCam;
	public GameObject BikeCam;
	public GameObject GenericObj;
	public Animator GenericAnim;
	public Transform GenericHead,RobotHead;
	public Transformed[] TransformedList;
	public GameObject[] Player_Selection;
	/// <summary>
	/// Set by TransformIt and TransFormBack to choose which way Update finishes the switch.
	/// </summary>
	bool TransformingBack;
	public GameObject Controls;
	public GameObject maincam;
	public TransformableAISpawner  AISpawner;
	public AISpawner AiSpawner;
    public GameObject pivotforbot;
    public GameObject pivotforcar;
	// Use this for initialization
	void Start () {
        // Enables only the selected vehicle's entry and makes it the minimap target before any
        // switch takes place.
        Player_Selection[VehicleSelection.activeObjectIdx].SetActive(true);
        bl_MiniMap.bl_miniInstance.m_Target = Player_Selection[VehicleSelection.activeObjectIdx];
        TransformedList[VehicleSelection.activeObjectIdx].Cam.gameObject.GetComponent<VehicleCamera>().target = TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.gameObject.transform;
       
    }
	
    // Update is called once per frame
    void Update () {
        // GenericObj is active only during a switch. Deactivating it in either branch below stops
        // this check, so each switch completes once.
        if (GenericObj.activeInHierarchy)
        {
            // normalizedTime reaches 1 when the current state on layer 0 has played through once.
            // For example, 0.5 means halfway, so nothing happens yet.
            if (GenericAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                if (TransformingBack)
                {
                    BikeCam.SetActive(false);
                    RobotCam.SetActive(true);
                    GenericObj.SetActive(false);
                    Robot.SetActive(true);
                    Robot.transform.position = GenericObj.transform.position;
                    Robot.transform.rotation = GenericObj.transform.rotation;
                    Robot.transform.localScale = GenericObj.transform.localScale;
                    RoboCam.SetTarget(RobotHead.transform);
                    if (Controls)
                        Controls.SetActive(true);
                    // Both spawner types are pointed at the robot, so enemies from either one
                    // chase the form that is now visible.
                    AISpawner.SwitchTarget(Robot);
					AiSpawner.SwitchTarget (Robot);
					Robot.GetComponent<DamageManager>().HP= TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().HP;
					Robot.GetComponent<DamageManager>().hp=TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().hp;

                }
                else
                {
					// GenericObj is only deactivated here, so its position and rotation can still
					// be read below.
					GenericObj.SetActive(false);
                    TransformedList[VehicleSelection.activeObjectIdx].Controls.SetActive(true);
                    TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.SetActive(true);
                    TransformedList[VehicleSelection.activeObjectIdx].Cam.GetComponent<Camera>().enabled = true;
                    TransformedList[VehicleSelection.activeObjectIdx].Cam.gameObject.GetComponent<VehicleCamera>().enabled = true;
					TransformedList[VehicleSelection.activeObjectIdx].Cam.gameObject.GetComponent<VehicleCamera>().target= TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.gameObject.transform;
					// The vehicle is placed one unit above the animated object's position, with
					// the same rotation.
					TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.transform.position = GenericObj.transform.position + Vector3.up;
                    TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.transform.rotation = GenericObj.transform.rotation;
                    BikeCam.SetActive(true);
                    RobotCam.SetActive(false);
					AISpawner.SwitchTarget (TransformedList[VehicleSelection.activeObjectIdx].TransformedObj);
					AiSpawner.SwitchTarget (TransformedList[VehicleSelection.activeObjectIdx].TransformedObj);
					TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().HP= Robot.GetComponent<DamageManager>().HP;
					TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().hp=Robot.GetComponent<DamageManager>().hp;
                }
            }
        }
    }

    public void TransformRobot(int id)    
	{ 
		bl_MiniMap.bl_miniInstance.m_Target=Player_Selection[VehicleSelection.activeObjectIdx];
		// armed is read before Arm(1) changes it, and the old value decides whether the switch
		// waits.
		int val=	Robot.GetComponent<MyThirdPersonUserControl>().armed;
		if(Robot.GetComponent<MyThirdPersonUserControl>()!=null)
		{
			Robot.GetComponent<MyThirdPersonUserControl>().Arm(1);
		}
		// With a previous armed value above 0, the switch starts after 0.5 seconds. With 0, it
		// starts at once.
		if (val > 0) {			
			StartCoroutine (TransformIt_C () );
		}
		else
			TransformIt ();
    }

	void TransformIt(){
		TransformingBack = false;
		if (Controls)
			Controls.SetActive(false);
		Robot.SetActive(false);
		GenericObj.SetActive(true);
		GenericObj.transform.position = Robot.transform.position;
		GenericObj.transform.rotation = Robot.transform.rotation;
		GenericObj.transform.localScale = Robot.transform.localScale;
		// The value 0 selects the robot-to-vehicle animation. TransFormBack sets 1 for the
		// reverse.
		GenericAnim.SetInteger("transform", 0);
		// The robot's health is copied into the chosen vehicle now, before Update shows it.
		TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().HP= Robot.GetComponent<DamageManager>().HP;
		TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().hp=Robot.GetComponent<DamageManager>().hp;
		RoboCam.SetTarget(RobotHead.transform);
	}

	IEnumerator TransformIt_C(){
		yield return new WaitForSeconds (0.5f);
		TransformIt ();
	}

    public void TransFormBack()
    {
		bl_MiniMap.bl_miniInstance.m_Target=Robot;
		// The robot camera and GenericObj are moved to the vehicle's spot, so the reverse
		// animation plays where the vehicle was. Update later places the robot at GenericObj's
		// position.
		RoboCam.transform.position = TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.transform.position;
		GenericObj.transform.position = TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.transform.position;
		GenericObj.transform.rotation = Quaternion.identity;
		RoboCam.enabled = true;
        TransformingBack = true;
        GenericObj.SetActive(true);
        GenericAnim.SetInteger("transform", 1);
        // The vehicle's controls, object, Camera and VehicleCamera are all turned off here,
        // mirroring what Update turned on in the forward switch.
        TransformedList[VehicleSelection.activeObjectIdx].Controls.SetActive(false);
        TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.SetActive(false);
        TransformedList[VehicleSelection.activeObjectIdx].Cam.GetComponent<Camera>().enabled = false;
		TransformedList[VehicleSelection.activeObjectIdx].Cam.gameObject.GetComponent<VehicleCamera>().enabled = false;
		Robot.GetComponent<DamageManager>().HP= TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().HP;
		Robot.GetComponent<DamageManager>().hp=TransformedList[VehicleSelection.activeObjectIdx].TransformedObj.GetComponent<DamageManager>().hp;
    }
}
