/*
 * Fetches a list of promoted games and shows one random entry in an ad panel. Start first requests
 * a fixed address. If that fails, the panel is hidden. If it succeeds, the panel is shown and a
 * JSON text file is downloaded. LoadJson parses that file into Listgame entries and fills the
 * panel one second later. ClicAds opens the chosen entry's link.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using Alledor.MiniJSONlordavio;

public class Loaddatajson : MonoBehaviour {
	public List<object> socorelist;
	public GameObject showads;

	string jsondata;
	string urllink;
	string urlicon;
	int gamecount;
	List<Listgame> Listlinkgame = new List<Listgame>();

	void Start() {
		StartCoroutine(checkInternetConnection());
	}

	public void ShowGameADS() {
		// Random.Range with int arguments excludes the upper bound, so i runs from 0 to gamecount
		// minus 1.
		int i = UnityEngine.Random.Range(0, gamecount);
		showads.transform.Find("name").gameObject.GetComponent<Text>().text = Listlinkgame[i].Name;
		urllink = Listlinkgame[i].Link;
		urlicon = Listlinkgame[i].Linkimg;
		StartCoroutine(Getimage());
	
	}
	IEnumerator checkInternetConnection(){                                           
		WWW www = new WWW("http://google.com");
		yield return www;
		if (www.error != null) {
			showads.SetActive(false);
		}else{
			showads.SetActive(true);
			StartCoroutine(Check());
		}
	}
	public void ClicAds() {
		Application.OpenURL(urllink);
	}
	IEnumerator Getimage() {
		WWW www = new WWW(urlicon);    
		yield return www;
	}
	void LoadJson() {
		Listlinkgame.Clear();
		// Expects "amount"."number" to give a count N and "moregame" to hold keys "1" to "N", each
		// with name, link and icon. For N = 3 the loop reads keys 1, 2 and 3.
		Dictionary<string, object> data = Json.Deserialize(jsondata) as Dictionary<string, object>;
		Dictionary<string, object> games = (Dictionary<string, object>)data["moregame"];
		Dictionary<string, object> amount = (Dictionary<string, object>)data["amount"];
		Dictionary<string, object> item1 = (Dictionary<string, object>)games["1"];
		gamecount = int.Parse(amount["number"].ToString())  ;

		for ( int i = 1; i <= gamecount; i++)
		{
			
			Dictionary<string, object> entry = (Dictionary<string, object>)games[i.ToString()];
			Listgame game = new Listgame(entry["name"].ToString(), entry["link"].ToString(), entry["icon"].ToString());
			Listlinkgame.Add(game);
		}
		Invoke("ShowGameADS", 1f);
	}
	IEnumerator Check() {
     WWW w = new WWW("http://203.0.113.10/moregame.txt");
     yield return w;
     if (w.error == null)
     {
			jsondata = w.text;
			Debug.Log("Found ... ==>" + w.text + "<==");
        LoadJson();
     }
     else
     {
        Debug.Log("Error .. " + w.error);
     }
   }
}
