using UnityEngine;

/// <summary>
/// Keeps this object 0.32 units above the wheel's local height every frame, following the wheel
/// only on the y axis.
/// </summary>
public class CymeVoeSuspension : MonoBehaviour {

	public GameObject wheel;
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = new Vector3 (transform.localPosition.x, wheel.transform.localPosition.y + 0.32f, transform.localPosition.z);
		
	}
}
