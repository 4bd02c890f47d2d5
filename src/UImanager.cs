/*
 * Drives the menus and the round flow: main menu, level select, in-game HUD, result screen, pause
 * and sound toggle. Start builds the level-select grid from saved progress, which is the
 * "dataopenlv" unlocked count and the per-level "starlv" stars. PlayMenu starts a level only if it
 * is unlocked, resets the score and hands off to ManaGer, Loaddatalv and Playermuving.
 * Delaymenuplay then sets ManaGer._isplay after a short intro. LostMenu runs the end sequence,
 * which counts up the score and stores stars and the best score in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UImanager : MonoBehaviour
{
	public GameObject listshowcountemty;
	public List<GameObject> listmenu =new List<GameObject>();
	int add=1;
	public static UImanager Instance;
	public GameObject _mainmenu;
	public GameObject _sowmenusceen;
	public GameObject _lostmenu;
	public GameObject _playmenu;
	public GameObject _txtstay;
	public Text _txtlife;
	public Text _txtlost;
	public GameObject _soundsetting;
	public GameObject _soundsettinginmainmenu;
	public Text  besscore;
	public Text  nowscoretxt;
	public int nowscore;
	public int select;
	public Text texlv;
	public Text texlvstate;
	private List<Text> liseffctdelay = new List<Text>();
	private Color _color=new Color();
	public bool getplayerdata;
	private List<int> datalist=new List<int>();
	private int yourscore;

	public GameObject _btn_neck;
	public GameObject _btn_again;
	public GameObject _btn_hoame;
	public Text _txt_nowscore;
	public Text _txt_bestscore;
	public Text _txt_atltol;
	public Text showdelay;
	public Text _txt_state;
	/// <summary>
	/// score is static and reset to 0 when a level starts; the result screen reads it as the
	/// round's score, separately from nowscore shown on the HUD.
	/// </summary>
	public static int score;
	public GameObject aniamtionshowbestcoin;
	public GameObject _showwinlv;
	public Text shownowenamy;

	private bool pause;

	private int gettexint;
	public Text SHOW;
	float deltaTime;
	public GameObject getmuving;
	float time=0;
	/// <summary>
	/// MainMenu clears ManaGer._isplay first. GetDatalv sets "dataopenlv" to 1 on first run;
	/// without that, PlayMenu's unlock check against the default of 0 would reject level 1.
	/// </summary>
	void Start ()
	{
		EnnableAll();
		Instance=this;
		MainMenu();
		GetTexLife(2);
		GetDatalv();
		Addlist();
		LoadSoundseting(_soundsetting);
		LoadSoundseting(_soundsettinginmainmenu);
	}

	public void MainMenu ()
	{
		ManaGer._isplay = false;
		_mainmenu.gameObject.SetActive(true);
		_lostmenu.gameObject.SetActive(false);
		_sowmenusceen.gameObject.SetActive(false);
		_playmenu.gameObject.SetActive(false);
	}
	/// <summary>
	/// Replays the current level by writing select into texlv, which PlayMenu parses.
	/// </summary>
	public void PlayGain(){
		texlv.text=select.ToString();
		PlayMenu(texlv);
	}
	void Hide(){
		GoogleMobileAdsDemoScript.instance.HideBanner();
	}
	
	/// <summary>
	/// Raises "dataopenlv" to select+1 if it is lower, then starts the level after the one in
	/// texlv; for example, finishing level 3 stores 4 and plays 4. The banner shown at the end is
	/// hidden by Hide four seconds later.
	/// </summary>
	public void voidNecklv(){
		Invoke("Hide",4);
		if(select+1>PlayerPrefs.GetInt("dataopenlv")){
			   PlayerPrefs.SetInt("dataopenlv",select+1);
			   PlayerPrefs.Save();
		}
		print(texlv.text);
		int stage=int.Parse(texlv.text);
		stage++;
		
		texlv.text=stage.ToString();
		
		PlayMenu(texlv);
		GoogleMobileAdsDemoScript.instance.ShowBanner();
	}


 public void GettxtNowScore(int scoreadd){
		nowscore+=scoreadd;
		nowscoretxt.text=nowscore.ToString();
	}
  /// <summary>
  /// Takes the level number as text, which must be a plain integer for int.Parse. The score and
  /// labels are reset on every call, but the level only starts when its number is at most
  /// "dataopenlv"; a locked level leaves the menus unchanged.
  /// </summary>
  public void PlayMenu (Text lv)
	{

		besscore.text=PlayerPrefs.GetInt("hightscore").ToString();
		nowscore=0;
	
		GettxtNowScore(0);
		Canvatword.Instance.scoreitem=0;
		LoadSoundseting(_soundsetting);
		texlvstate.text="STATE "+lv.text;
		texlv.text=lv.text;
		int stage=int.Parse(lv.text);
		if(stage<=PlayerPrefs.GetInt("dataopenlv")){
			Camfolow.instance.getoaint();
			GoogleMobileAdsDemoScript.instance.HideBanner();
			GetComponent<Animator>().SetInteger("star",0);
			GetComponent<Animator>().SetBool("newbest",false);
			aniamtionshowbestcoin.SetActive(false);
			GetComponent<Animator>().SetTrigger("play");
			// select records the running level; the result screen and voidNecklv read it.
			select=stage;
			
			ManaGer.Instance.PlayAgain(stage);
			Loaddatalv.Instance.LaychuName(stage);
			_txtlost.gameObject.SetActive(false);
			_mainmenu.gameObject.SetActive(false);
			_sowmenusceen.gameObject.SetActive(true);
			_lostmenu.gameObject.SetActive(false);
			_playmenu.gameObject.SetActive(true);
			StartCoroutine(Delaymenuplay());
			EnnableAll();
			score=0;
		}
	}	

  /// <summary>
  /// win chooses which result buttons appear: Next on a win, Again and Home on a loss; the rest of
  /// the sequence runs in DelayforLost.
  /// </summary>
  public void LostMenu(bool win)
	{
		getplayerdata=win;
		if(win){
			_btn_neck.SetActive(true);
			_btn_again.SetActive(false);
			_btn_hoame.SetActive(false);
		}else{
			_btn_neck.SetActive(false);
			_btn_again.SetActive(true);
			_btn_hoame.SetActive(true);
		}
		StartCoroutine(DelayforLost(win));
		
	}
	IEnumerator DelayforLost(bool win){
		GoogleMobileAdsDemoScript.instance.ShowFull();
		if(!win){
			if(Soundmanger._pnensound){
				Camera.main.gameObject.transform.GetChild(8).gameObject.GetComponent<AudioSource>().Play();
			}
			Color _cl=new Color();
			_cl.r=1;
			_cl.g=0.8f;
			_cl.b=0.5f;
			_cl.a=1;
			_txtlost.gameObject.SetActive(true);
			yield return new WaitForSeconds(1);
			// Ten steps of 0.25 s flash the lost text between orange and white over 2.5 s,
			// stopping the player again on every step.
			for(int i=0;i<10;i++){
				Playermuving.Instance.ExitMuving();
				Playermuving.Instance._ismuving=false;
				yield return new WaitForSeconds(0.25f);
				if(i%2==0){
					_cl.g=0.8f;
					_cl.b=0.5f;
				}else{
					_cl.g=1;
					_cl.b=1;
				}
				_txtlost.color=_cl;	
		    }
			
		}else{
			yield return new WaitForSeconds(2f);
		}
		_mainmenu.gameObject.SetActive(false);
		_sowmenusceen.gameObject.SetActive(true);
		_lostmenu.gameObject.SetActive(true);
		_playmenu.gameObject.SetActive(false);
		_sowmenusceen.GetComponent<Animator>().SetBool("play",false);
		// Sums the four enemy counters from ManaGer and shows the total out of 20.
		_txt_atltol.text=(ManaGer.Instance.valueemty1+ManaGer.Instance.valueemty2+ManaGer.Instance.valueemty3+ManaGer.Instance.valueemty4).ToString()+"/20";
		_txt_nowscore.text=score.ToString();
		if(!PlayerPrefs.HasKey("hightscore")){
			PlayerPrefs.SetInt("hightscore",0);
			PlayerPrefs.Save();
		}
		showdelay.text=0.ToString();
		_txt_bestscore.text=PlayerPrefs.GetInt("hightscore").ToString();
		_txt_state.text="state "+select.ToString();
		StartCoroutine(DelayWinShowdatatxt(win));
	}
	void Addlist(){
		liseffctdelay.Add(_txt_nowscore);
		liseffctdelay.Add(_txt_atltol);
	}
	IEnumerator DelayWinShowdatatxt(bool iswin)
	{
		_showwinlv.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<Image>().enabled=false;
		_showwinlv.transform.GetChild(0).GetChild(3).GetChild(1).GetComponent<Image>().enabled=false;
		_showwinlv.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<Image>().enabled=false;
		
		datalist.Clear();
		// Counts the score up in ten 0.05 s steps of score/10. Integer division can leave a
		// remainder, so the last line snaps to the exact score; for example, 95 shows 9, 18 … 90,
		// then 95.
		int add=score/10;
		int lastadd=0;
		for(int i=0;i<10;i++){
			yield return new WaitForSeconds(0.05f);
			lastadd+=add;
			showdelay.text=lastadd.ToString();

		}
		showdelay.text=score.ToString();
		yield return new WaitForSeconds(0.25f);
		if(iswin){
			_showwinlv.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<Image>().enabled=true;
			_showwinlv.transform.GetChild(0).GetChild(3).GetChild(1).GetComponent<Image>().enabled=true;
			_showwinlv.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<Image>().enabled=true;
			GetComponent<Animator>().SetInteger("star",Playermuving.GetStarlv);
			// The saved star count for this level only goes up; a worse replay keeps the earlier
			// stars.
			if(Playermuving.GetStarlv>PlayerPrefs.GetInt("starlv"+select.ToString())){
				PlayerPrefs.SetInt("starlv"+select.ToString(),Playermuving.GetStarlv);
				PlayerPrefs.Save();
			}
		}else{
			Showitemmanager.instance.Deleteallitem();
			_showwinlv.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<Image>().enabled=false;
			_showwinlv.transform.GetChild(0).GetChild(3).GetChild(1).GetComponent<Image>().enabled=false;
			_showwinlv.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<Image>().enabled=false;
		}
		
		yield return new WaitForSeconds(1.25f);
		// _txt_nowscore was set to score in DelayforLost, so both checks compare the same value.
		// The first check plays the new-best sound and animation. The second stores the record and
		// must come after it, or the first check would no longer see a higher score.
		if(int.Parse(_txt_nowscore.text)>PlayerPrefs.GetInt("hightscore")){
			if(Soundmanger._pnensound){
				Camera.main.gameObject.transform.GetChild(12).gameObject.GetComponent<AudioSource>().Play();
			}
			aniamtionshowbestcoin.SetActive(true);
			aniamtionshowbestcoin.GetComponent<Animator>().Play("aninewbest");
		}
		if(score>PlayerPrefs.GetInt("hightscore")){
			
			PlayerPrefs.SetInt("hightscore",score);
			PlayerPrefs.Save();
			_txt_bestscore.text=PlayerPrefs.GetInt("hightscore").ToString();
		}
		

	}







    
	/// <summary>
	/// ThrowSimulation throws only while ManaGer._isplay is set, so nothing is thrown during this
	/// 1.2 s intro; PlayGame is called once as the start animation begins and again after the flag
	/// is set.
	/// </summary>
	IEnumerator Delaymenuplay ()
	{		
		Soundmanger.Instance.Playsownditro();
		_txtstay.SetActive(true);
		yield return new WaitForSeconds(.2f);
		_sowmenusceen.GetComponent<Animator>().SetBool("play",true);

		Playermuving.Instance.PlayGame();
		yield return new WaitForSeconds(1f);
		_txtstay.SetActive(false);
		ManaGer._isplay = true;
		Playermuving.Instance.PlayGame();
	}

	public void EnnableAll(){
	}
	public void Disnable(int value){
		shownowenamy.text=value.ToString()+"/20";
	}
	public void GetTexLife(int value){
		_txtlife.text=value.ToString();
	}
	
	/// <summary>
	/// Restores the time scale before reloading scene 0, because a pause or open dialog may have
	/// left it at 0 and the value carries across the scene load.
	/// </summary>
	public void BackToMainmenu(){
		Time.timeScale=1;
		GoogleMobileAdsDemoScript.instance.ShowFull();
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Toggles pause: children 0 and 3 of the button show in the paused state, and 1 and 2 in the
	/// running state. A timeScale of 0 freezes scaled time, including WaitForSeconds in coroutines.
	/// </summary>
	public void Pause(GameObject button){
		
		pause=!pause;
		if(pause){
			button.transform.GetChild(0).gameObject.SetActive(true);
			button.transform.GetChild(1).gameObject.SetActive(false);
			button.transform.GetChild(2).gameObject.SetActive(false);
			button.transform.GetChild(3).gameObject.SetActive(true);
			Time.timeScale=0;
		}else{
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.transform.GetChild(1).gameObject.SetActive(true);
			button.transform.GetChild(2).gameObject.SetActive(true);
			button.transform.GetChild(3).gameObject.SetActive(false);
			Time.timeScale=1;
		}
	}
	/// <summary>
	/// Flips the stored "soundmanager" value between 1 and 0 and copies it to
	/// Soundmanger._pnensound. The toggle then shows child 1 when sound is on and child 0 when it
	/// is off.
	/// </summary>
	public void SetingSound(GameObject _soundseting)
	{
		if(PlayerPrefs.GetInt("soundmanager") == 1)
		{
			PlayerPrefs.SetInt("soundmanager",0);
			PlayerPrefs.Save();
			Soundmanger._pnensound=false;
			


		}else
		{
			PlayerPrefs.SetInt("soundmanager",1);
			PlayerPrefs.Save();
			Soundmanger._pnensound=true;
			
		}
		if(Soundmanger._pnensound)
		{
			_soundseting.transform.GetChild(0).gameObject.SetActive(false);
			_soundseting.transform.GetChild(1).gameObject.SetActive(true);
		}else{
			_soundseting.transform.GetChild(0).gameObject.SetActive(true);
			_soundseting.transform.GetChild(1).gameObject.SetActive(false);

		}
		
		
	}
	/// <summary>
	/// Applies the stored setting without changing it; any value other than 1, including a missing
	/// key, counts as off.
	/// </summary>
	public void LoadSoundseting(GameObject _soundseting)
	{
		if(PlayerPrefs.GetInt("soundmanager") == 1)
		{
			Soundmanger._pnensound=true;
			
			_soundseting.transform.GetChild(0).gameObject.SetActive(false);
			_soundseting.transform.GetChild(1).gameObject.SetActive(true);


		}else{
			Soundmanger._pnensound=false;
			_soundseting.transform.GetChild(0).gameObject.SetActive(true);
			_soundseting.transform.GetChild(1).gameObject.SetActive(false);

		}
	}
	
	void Update () {
		// Smooths the frame time by moving it 10% toward the latest delta each frame, so the FPS
		// label settles; steady 0.02 s frames show 50.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float fps = 1.0f / deltaTime;
		fps=Mathf.Round(fps);
		SHOW.text = "FPS : " + fps.ToString();
	}

	/// <summary>
	/// 0 hides all four movement indicators, and 1–4 each show one, with 3 and 4 mapping to
	/// children 3 and 2. Values outside 0–4 do nothing.
	/// </summary>
	public void UiMuving(int stilemuving){
		switch(stilemuving){
			case 0:
			{
				getmuving.transform.GetChild(0).gameObject.SetActive(false);
				getmuving.transform.GetChild(1).gameObject.SetActive(false);
				getmuving.transform.GetChild(2).gameObject.SetActive(false);
				getmuving.transform.GetChild(3).gameObject.SetActive(false);
				break;
			}
			case 1:
			{
				getmuving.transform.GetChild(0).gameObject.SetActive(true);
				break;
			}
			case 2:
			{
				getmuving.transform.GetChild(1).gameObject.SetActive(true);
				break;
			}
			case 3:
			{
				getmuving.transform.GetChild(3).gameObject.SetActive(true);
				break;
			}
			case 4:
			{
				getmuving.transform.GetChild(2).gameObject.SetActive(true);
				break;
			}
		}
	}
	public void ShowBackTomain(GameObject show){
		show.SetActive(true);
		Time.timeScale=0;
	}
	public void HideBackTomain(GameObject show){
		show.SetActive(false);
		Time.timeScale=1;
	}

	/// <summary>
	/// Builds listmenu from the grandchildren of a fixed path under the second child, so index i is
	/// level i+1. Entries whose index is below "dataopenlv" are shown unlocked in yellow, and the
	/// rest locked in white.
	/// </summary>
	void GetDatalv()
	{
		if(!PlayerPrefs.HasKey("dataopenlv")){
			PlayerPrefs.SetInt("dataopenlv",1);
			PlayerPrefs.Save();
		}

		foreach(Transform i in this.transform.GetChild(1).gameObject.transform.GetChild(2).transform.GetChild(0).transform){		
			foreach(Transform j in i.transform){
				listmenu.Add(j.gameObject);
			}
		}
		Color yellow=new Color();
		yellow.r=1;
		yellow.g=1;
		yellow.b=0;
		yellow.a=1;
		Color white=new Color();
		white.r=1;
		white.g=1;
		white.b=1;
		white.a=1;
		
		for(int i=0;i<listmenu.Count;i++){
			
			if(i<PlayerPrefs.GetInt("dataopenlv")){
				listmenu[i].gameObject.transform.GetChild(1).gameObject.SetActive(false);//lock
				listmenu[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);//play
				listmenu[i].gameObject.transform.GetChild(3).gameObject.GetComponent<Text>().color=yellow;
				
			}else{
				listmenu[i].gameObject.transform.GetChild(3).gameObject.GetComponent<Text>().color=white;
				listmenu[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
				listmenu[i].gameObject.transform.GetChild(1).gameObject.SetActive(true);
				listmenu[i].gameObject.transform.GetChild(2).gameObject.SetActive(false);
			}
			// From the 101st entry onward the number label is hidden.
			if(i>=100){
				listmenu[i].gameObject.transform.GetChild(3).gameObject.GetComponent<Text>().enabled=false;
			}
		}
		
		if(!PlayerPrefs.HasKey("starlv1")){
			for(int i=0;i<listmenu.Count;i++){
				 PlayerPrefs.SetInt("starlv"+i.ToString(),0);
				PlayerPrefs.Save();
			}
		}
		for(int i=0;i<listmenu.Count;i++){
			listmenu[i].transform.GetChild(3).gameObject.GetComponent<Text>().text=(i+1).ToString();
			if(listmenu[i].transform.GetChildCount()>1){
				
				// A star count of 0–3 shows that many of the three star images; other values leave
				// them as they are.
				switch(PlayerPrefs.GetInt("starlv"+(i+1).ToString())){
					case 0:{
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
						
						break;
					}
					case 1:{
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
						
						break;
					}
					case 2:{
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
						
						break;
					}
					case 3:{
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
						listmenu[i].transform.GetChild(2).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(true);
						break;
					}
				}
			}
		}
	}
	public void ExitGame(){
		Application.Quit();
	}
	/// <summary>
	/// Toggles between the 2D and 3D views on Camfolow and Playermuving; only the 3D branch
	/// switches the camera back to perspective here.
	/// </summary>
	public void OnChangeview(GameObject check){
		Camfolow.instance.is2d=!Camfolow.instance.is2d;
		Camfolow.instance.Oncangeview=true;
		if(Camfolow.instance.is2d){
			Playermuving.Instance.getview=Playermuving.Styleview.vew2d;
			check.transform.Find("2d").gameObject.SetActive(true);
		}else{
			Playermuving.Instance.getview=Playermuving.Styleview.view3d;
			Camera.main.gameObject.GetComponent<Camera>().orthographic=false;
			check.transform.Find("2d").gameObject.SetActive(false);
		}
	}
	public void SoundStar (){
		if(Soundmanger._pnensound){
			GetComponent<AudioSource>().Play();
		}
	}
	public void OpenInfo(bool isopen){
		if(isopen){
			Time.timeScale=0;
		}else{
			Time.timeScale=1;
		}
	}
	
	

	
}
