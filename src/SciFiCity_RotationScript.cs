using UnityEngine;

public partial class SciFiCity_RotationScript : MonoBehaviour 
{	
	Transform myTransform;
	public float RotationSpeed = 5f;

	// Use this for initialization
	void Start () 
	{
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// The y angle grows by RotationSpeed degrees per second regardless of frame rate. Other
		// axes keep whatever currentEulers holds.
		currentEulers.y += RotationSpeed * Time.deltaTime;
		myTransform.rotation = Quaternion.Euler (currentEulers);
	}
}
