// Stand-in for the waypoint walker asset's hoMove: it only holds the path it is given to walk.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public GameObject pathContainer;
}
