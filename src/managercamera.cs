/*
 * Sets the camera's orthographic size from the screen aspect ratio rounded to two decimals;
 * 1920×1080 gives 1.78 and a size of 3.45, and ratios not listed fall back to 3.34.
 */
using UnityEngine;

public class managercamera : MonoBehaviour {


	// Use this for initialization
	void Start () {
		EnableCamera();
	}
	
	void EnableCamera(){
		float ratio = (float) Screen.width / Screen.height;
		float real = Mathf.Round(ratio * 100f) / 100f;
		if(real == 1.67f)
		{
			GetComponent<Camera>().orthographicSize=3.34f;
		}
		 else if(real == 1.78f)
		{
			GetComponent<Camera>().orthographicSize=3.45f;
		}
		else if(real == 1.71f)
		{
			GetComponent<Camera>().orthographicSize=3.55f;
		}
		else if(real == 1.6f)
		{
			GetComponent<Camera>().orthographicSize=3.65f;
		} else if(real == 1.5f)
		{
			GetComponent<Camera>().orthographicSize=3.6f;
		}
		else
		{
			GetComponent<Camera>().orthographicSize=3.34f;
		}
	}
}
