using UnityEngine;

public class SciFiCity_LookAt : MonoBehaviour 
{
	Transform myTransform;
	public Transform LookAtTransform;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The object re-aims every frame. LookAtTransform must be assigned, or this throws each
		// frame.
		myTransform.LookAt (LookAtTransform.position);
	}
}
