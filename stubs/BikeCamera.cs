// Stand-in for the BikeCamera script of a third-party vehicle kit: only the two fields the game sets.
using UnityEngine;

public class BikeCamera : MonoBehaviour {
	public Transform target;
	public Transform BikerMan;
}
