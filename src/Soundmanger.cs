/*
 * Plays game sounds only while the static _pnensound flag is set; UImanager sets that flag from
 * the saved "soundmanager" preference. Start collects a pool of sound objects from the third child
 * and sets the preference to 1 on first launch. GetSoundBullet cycles through the pool so
 * overlapping shots each get their own source, which stays active for one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class Soundmanger : MonoBehaviour {
	public static bool _pnensound;
	public static Soundmanger Instance;
	public List<GameObject> lissound =new List<GameObject>();
	private int _next;
	// Use this for initialization
	void Start () {
		Instance=this;
		foreach(Transform i in  this.transform.GetChild(2).transform){
			lissound.Add(i.gameObject);
		}
		if (!PlayerPrefs.HasKey("soundmanager"))
		{
			PlayerPrefs.SetInt("soundmanager",1);
			PlayerPrefs.Save();
		}
	}

	public void SaveDataSound()
	{
		
	}
	public void Playsownditro(){
		if(_pnensound){
			this.transform.GetChild(0).gameObject.GetComponent<AudioSource>().Play();
		}
	}


	public void GetSoundBullet(){
		StartCoroutine(SoundBullet(_next));
		// Round-robin: with 3 pooled sources _next goes 0, 1, 2, 0, so a source is reused only
		// after the others have had a turn.
		_next++;
		if(_next==lissound.Count){
			_next=0;
		}
		
	}

	/// <summary>
	/// The coroutine keeps the index it was given even after the field advances.
	/// </summary>
	public IEnumerator SoundBullet(int index){
		lissound[index].SetActive(true);

		if(_pnensound){
			lissound[index].GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(1f);
		lissound[index].SetActive(false);
	}
	public void PlaysowWin(){
		if(_pnensound){
			this.transform.GetChild(6).gameObject.GetComponent<AudioSource>().Play();
		}
	}
}
