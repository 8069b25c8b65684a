/*
 * Keeps the vehicle chosen in the shop by SELECTED_TRUCK. Index 0 to 3 activates p1, p3, p4 or p5,
 * destroys the other three and points the camera at the one kept. Any other index keeps all four
 * and leaves the camera target unchanged.
 */
using UnityEngine;

public class TruckSwitchManager : MonoBehaviour {

	public static int SELECTED_TRUCK = 0;
	public GameObject CarCam;
	BikeCamera mainCam;
	public GameObject p1;
	public GameObject p3;
	public GameObject p4;
	public GameObject p5;
	Transform pelvis;
	void Awake () {
		// Fetched in Awake so the camera component exists before Start's switch assigns its
		// target.
		mainCam = CarCam.transform.GetComponent<BikeCamera> ();
	}
	void Start () {
		switchManager (SELECTED_TRUCK);
		CarCam.SetActive (true);
	}

	public void switchManager(int truckIndex){
	
		switch (truckIndex)
		{
			case 0:
				nowInP1();
				break;
			case 1:

			nowInP3();
				break;
			case 2:
			nowInP4();
				break;
			case 3:
			nowInP5();
				break;
			default:
				break;
		
		}
	}

	void nowInP1(){
		p1.SetActive (true);
		Destroy (p3);
		Destroy (p4);
		Destroy (p5);
		mainCam.target = p1.transform;
		mainCam.BikerMan = pelvis;
	}
	void nowInP3(){
		p3.SetActive (true);
		Destroy (p1);
		Destroy (p4);
		Destroy (p5);
		mainCam.BikerMan = pelvis;
		mainCam.target = p3.transform;
	}
	void nowInP4(){
		p4.SetActive (true);
		Destroy (p1);
		Destroy (p3);
		Destroy (p5);
		mainCam.BikerMan = pelvis;
		mainCam.target = p4.transform;
	}
	void nowInP5(){
		p5.SetActive (true);
		Destroy (p1);
		Destroy (p3);
		Destroy (p4);
		mainCam.BikerMan = pelvis;
		mainCam.target = p5.transform;
	}
}
