// Stand-in for hoMove, the third-party waypoint mover: only enabled is called, so nothing moves.
using UnityEngine;

public class hoMove : MonoBehaviour
{
}
