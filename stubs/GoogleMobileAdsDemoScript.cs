// Stand-in for the ads script, not the ads service: it shows nothing and keeps whether the banner
// shows and how many full-screen ads were shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static GoogleMobileAdsDemoScript instance;
	public bool bannerShown;
	public int fullShown;

	void Awake () {
		instance = this;
	}
	public void ShowBanner () {
		bannerShown = true;
	}
	public void HideBanner () {
		bannerShown = false;
	}
	public void ShowFull () {
		fullShown++;
	}
}
