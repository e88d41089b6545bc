/*
 * Stores current Euler angles for the sci-fi rotation script's partial class.
 */
using UnityEngine;

public partial class SciFiCity_RotationScript
{
	Vector3 currentEulers;
}
