using UnityEngine;

// a point of a Pathway: the Pathway reads only its transform
public class Waypoint : MonoBehaviour
{
}
