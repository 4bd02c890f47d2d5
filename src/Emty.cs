using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An enemy tank: its star level, health and health bar; it drives forward unless frozen.
/// </summary>
public class Emty : MonoBehaviour {
	public int _starenamy;
	public int head;
	public int levelenamy;
	public float _speed = 0.8f;

	public void SetValueSlider(int value){
		GetComponentInChildren<Slider>().value = value;
	}
	void Update () {
		if(!ManaGer._itemFreeze) {
			transform.Translate(0,0,_speed*Time.deltaTime);
		}
	}
}
