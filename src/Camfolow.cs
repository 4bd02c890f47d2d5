using UnityEngine;

/// <summary>
/// The main camera: back to 2D when the view changes to it, and in 3D it follows the player at
/// the offset it started with.
/// </summary>
public class Camfolow : MonoBehaviour {
	public static Camfolow instance;
	public bool is2d = true;
	public bool Oncangeview;
	public bool Bostdie;
	Vector3 startposition;
	Vector3 offset;

	void Awake () {
		instance = this;
	}
	void Start () {
		startposition = transform.position;
		offset = startposition - Playermuving.Instance.transform.position;
	}
	public void getoaint(){
		transform.position = startposition;
	}
	void Update () {
		if(Oncangeview) {
			Oncangeview = false;
			if(is2d) {
				GetComponent<Camera>().orthographic = true;
				getoaint();
			}
		}
		if(!is2d) {
			transform.position = Playermuving.Instance.transform.position + offset;
		}
	}
}
