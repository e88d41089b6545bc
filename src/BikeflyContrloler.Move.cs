/*
 * Holds the flying bike controller's movement vector for its partial class.
 */
using UnityEngine;

public partial class BikeflyContrloler
{
	Vector3 moveDirection;
}
