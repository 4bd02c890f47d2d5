/*
 * Runs a level. PlayAgain builds the tile map from a text resource and adds a boss. While _isplay
 * is true, Update spawns enemy prefabs at random markers until the spawn budget is spent. The
 * class also places timed power-up items on a grid, runs the boss and double-gun timers, and hands
 * out pooled bullets and effects in turn. Other classes reach it through the static Instance and
 * static flags, so Start must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
public class ManaGer : MonoBehaviour {
	/// <summary>
	/// These are the spawn markers. Each one is shown only during the 0.8 s warning before an enemy
	/// appears at it.
	/// </summary>
	public List<Transform> _creareemty = new List<Transform>();
	/// <summary>
	/// Holds the live enemies. Update spawns only while this list has fewer than 4 entries, and
	/// PlayAgain and Itemdestroiallitem empty it.
	/// </summary>
	public List<GameObject> _emtyinsceen = new List<GameObject>(); 

	public GameObject showads;
	public float _delayforcreateemty = 1.5f;
	public GameObject _createcheck;
	public static ManaGer Instance;
	int _position;

	public GameObject emty1;
	public GameObject emty2;
	public GameObject emty3;
	public GameObject emty4;
	public GameObject emtyforcreate;
	/// <summary>
	/// Counts the spawns left in the level. Start and PlayAgain reset it to 20.
	/// </summary>
	public static int  _countemty;
	public static bool _itemFreeze;
	public static bool _isplay;
	public static bool _gunx2;
	GameObject _makeemty;
	/// <summary>
	/// Read positions in Loaddatalv's countemty1 to countemty4 lists; each spawn advances one of
	/// them.
	/// </summary>
	public int valueemty1,valueemty2,valueemty3,valueemty4;
	public int lvitem;
	int getlastposition;


	public List<GameObject> allitem = new List<GameObject>();

	/// <summary>
	/// Holds 26 grid coordinates, 0.12, 0.36, and so on up to 6.12, which are the centres of
	/// 0.24-wide cells.
	/// </summary>
	List<float> _lisposition = new List<float>();

	float valuecheck = 0.12f;
	float _timeforcreateemty;

	public GameObject _bettent;

	float _xposition , _yposition;
	int getcount;

	Vector2 _vec2 = new Vector2(0.12f,0.12f);

	public List<GameObject> listgameitem = new List<GameObject>();


	bool texmap = true;
	Vector2 make = new Vector2(0,0);
	public GameObject _mapinsceen;
	public GameObject _bosinsceen;
	List<GameObject> maplv = new List<GameObject>();
	float _xdetal;
	float _ydetal;
	public GameObject _tille,iron,tree,water;


	/*****************this is CODE BULLET AND EFFCTDIE*******************/
	public List<GameObject> bulletplayer = new List<GameObject>();
	public List<GameObject> bulletemty = new List<GameObject>();
	/// <summary>
	/// Starts at -1 so that the first call returns element 0.
	/// </summary>
	int _getcountbulletplayer = -1;
	int _getcountbulleemty = -1;

	public List<GameObject> getlisteffctgun = new List<GameObject>();
	public GameObject create,makeeffct;
	public bool bosst;
	int checkguneffct;
	public void Getobjectads() {
		showads.SetActive(true);
	}
	public IEnumerator DelayItem_itemFreeze() {
		_itemFreeze = true;
		yield return new WaitForSeconds(20f);
		_itemFreeze = false;
	}

	void Start () {
		_itemFreeze = false;
		Instance = this;
		_gunx2 = false;
		for(int i=0;i<_creareemty.Count;i++){
			_creareemty[i].gameObject.SetActive(false);
		}
		_countemty = 20;
		_isplay = false;
		GetvalueRandumItem();
	}
	IEnumerator CreateEmty(){
		// Rerolls until the marker differs from the last one used. getlastposition starts at 0, so
		// even the first spawn avoids marker 0.
		_position = Random.Range(0,_creareemty.Count);
		while(_position == getlastposition){
			_position = Random.Range(0,_creareemty.Count);
		}
		getlastposition = _position;
		_creareemty[_position].gameObject.SetActive(true);
		// The lists are used up in order: all of countemty1 first, then 2, 3 and 4. Once all are
		// spent, emtyforcreate and lvitem keep their last values.
		if(valueemty1 < Loaddatalv.Instance.countemty1.Count) {
			emtyforcreate = emty1;
			lvitem = Loaddatalv.Instance.countemty1[valueemty1];
			valueemty1++;
		}
		else if(valueemty2 < Loaddatalv.Instance.countemty2.Count) {
			emtyforcreate = emty2;
			lvitem = Loaddatalv.Instance.countemty2[valueemty2];
			valueemty2++;
		}
		else if(valueemty3 < Loaddatalv.Instance.countemty3.Count) {
			emtyforcreate = emty3;
			lvitem = Loaddatalv.Instance.countemty3[valueemty3];
			valueemty3++;
		}
		else if(valueemty4 < Loaddatalv.Instance.countemty4.Count) {
			emtyforcreate = emty4;
			lvitem = Loaddatalv.Instance.countemty4[valueemty4];
			valueemty4++;
		}
		// The enemy is created hidden and added to the list at once, so it counts toward the limit
		// of 4 during the warning delay.
		_makeemty = Instantiate(emtyforcreate, _creareemty[_position].position, transform.rotation);
		_emtyinsceen.Add(_makeemty);
		_makeemty.SetActive(false);
		yield return new WaitForSeconds(0.8f);
		_creareemty[_position].gameObject.SetActive(false);
		// Unity's overloaded null check also catches an enemy destroyed during the delay, for
		// example by PlayAgain.
		if(_makeemty != null) {
			_makeemty.SetActive(true);
			// lvitem sets health to lvitem*100 and the shown level to lvitem+1, so lvitem 2 gives
			// 200 health and level 3. lvitem 0 would give 0 health, which is raised to 100.
			_makeemty.GetComponent<Emty>()._starenamy = lvitem;
			_makeemty.GetComponent<Emty>().head = lvitem*100;
			_makeemty.GetComponent<Emty>().SetValueSlider(lvitem*100);
			_makeemty.GetComponent<Emty>().levelenamy = lvitem+1;
			if(_makeemty.GetComponent<Emty>().head <= 0) {
				_makeemty.GetComponent<Emty>().head = 100;
				_makeemty.GetComponent<Emty>().SetValueSlider(100);
			}
			_makeemty.GetComponent<Animator>().SetInteger("star",lvitem);
		}
	}

	void GetValueSlide(GameObject oject) {
		
	}
	void Update(){
		if(_isplay) {
			if(_emtyinsceen.Count < 4) {
				_timeforcreateemty += Time.deltaTime;
				// The timer runs only while fewer than 4 enemies exist. It resets after each tick,
				// even once _countemty has reached 0.
				if(_timeforcreateemty>=_delayforcreateemty){
					_timeforcreateemty = 0;
					if(_countemty >0){
						_countemty--;
						UImanager.Instance.Disnable(_countemty);
						StartCoroutine(CreateEmty());
					}
				}
			}
		}
	}
	void GetvalueRandumItem(){
		for(int k=0;k<26;k++){
			_lisposition.Add(valuecheck);
			valuecheck+=0.24f;
		}
	}
	public void GetRandumItem(){
			// Because the int upper bound is excluded, the x index is drawn from 0 to 24 and the y
			// index from 0 to 25.
			getcount = Random.Range(0,25);
			_xposition = _lisposition[getcount];
			getcount = Random.Range(0,26);
			_yposition = _lisposition[getcount];
			// Only one item is kept: the previous one is destroyed before a new random prefab is
			// placed.
			if(listgameitem.Count != 0) {
				Destroy(listgameitem[listgameitem.Count -1]);
				listgameitem.Clear();
			}
			int rdnumitem = Random.Range(0,allitem.Count);
			_bettent = allitem[rdnumitem];
			listgameitem.Add(Instantiate(_bettent, new Vector3(_xposition,0,_yposition), transform.rotation));
			// Each item is removed after 20 s unless it is replaced first.
			StartCoroutine(DelayDestroyitem(listgameitem[listgameitem.Count -1]));
	}

	IEnumerator DelayDestroyitem(GameObject _object){
		yield return new WaitForSeconds(20);
		listgameitem.Remove(_object);
		Destroy(_object);
	}
	public void PlayAgain(int lv){
		valueemty1 = valueemty2 = valueemty3 = valueemty4 = lvitem = 0;
		Destroy(_bosinsceen);
		for(int i=0;i<maplv.Count;i++){
			Destroy(maplv[i]);
		}
		maplv.Clear();
		// Each character of the map text is one 0.24-wide cell. 1, 2 and 3 place two stacked
		// blocks, 4 places one lowered block, any other character leaves a gap, and a newline
		// starts the next row.
		var text = Resources.Load("matrixmap"+ lv.ToString()) as TextAsset;
        char[] lines = text.ToString().ToCharArray();
		_xdetal=0;
        _ydetal=6;
		for(int i=0;i<lines.Length;i++){
			string words = lines[i].ToString();
			switch(words){
				case "1":
					create = _tille;
					break;
				case "2":
					create = iron;
					break;
				case "3":
					create = tree;
					break;
				case "4":
					create = water;
					break;
			}
			if(words == "1" || words == "2" || words == "3"  ) {
				maplv.Add(Instantiate(create, new Vector3(_xdetal, 0f, _ydetal), transform.rotation));
				maplv.Add(Instantiate(create, new Vector3(_xdetal, 0.24f, _ydetal), transform.rotation));
			}
			if(words == "4") {
				maplv.Add(Instantiate(create, new Vector3(_xdetal, -0.24f, _ydetal), transform.rotation));
			}
		    // x advances before the newline test, so a newline still ends with x at 0. For
		    // "12\n3", blocks sit at x 0 and 0.24 on row z 6, then at x 0 on row z 5.76.
		    _xdetal += 0.24f;
		    if (words == "\n"){
		        _xdetal = 0f;
		        _ydetal -= 0.24f;
		    }
		}

		_xdetal = 0;
		_ydetal = 0;

		_bosinsceen = Instantiate(Resources.Load("bos/Boss",typeof(GameObject))) as GameObject;
		_bosinsceen.transform.position = new Vector2(0,0);
		
		for(int i=0;i<_emtyinsceen.Count;i++){
			Destroy(_emtyinsceen[i]);
		}
		_emtyinsceen.Clear();
		_countemty = 20;
		Playermuving.Instance.PlayAgain();
		// A delay of 0 skips the wait loop and removes the current item at once.
		StartCoroutine(delaydestroiitem(0));
	}
	public IEnumerator delaydestroiitem(float delay){
		// Waits up to delay whole seconds and stops early once the item list is empty.
		for(int i=0;i<delay;i++){
			yield return new WaitForSeconds(1);
			if(listgameitem.Count == 0) {
				break;
			}
		}
		if(listgameitem.Count != 0) {
			Destroy(listgameitem[listgameitem.Count-1]);
			listgameitem.Clear();
		}
		
	}
	public void Itemdestroiallitem() {
		for( int i=0;i<_emtyinsceen.Count;i++) {
			GameObject effctdie = Instantiate(makeeffct,_emtyinsceen[i].gameObject.transform.position,transform.rotation);
			effctdie.transform.localScale += new Vector3(1,1,1);
			Destroy(_emtyinsceen[i]);

		}
		_emtyinsceen.Clear();
	}
	/// <summary>
	/// Flashes wall and iron in turn six times at 0.2 s intervals, then keeps iron shown for up to
	/// 60 s or until play stops. It then flashes again and replaces the boss with a fresh copy.
	/// bosst stays true throughout, and Showitemmanager checks it before starting the upbost item.
	/// </summary>
	public IEnumerator Delayshowboss() {
		
		_bosinsceen.transform.Find("iron").gameObject.SetActive(true);
		_bosinsceen.transform.Find("wall").gameObject.SetActive(true);
		bosst = true;
		for(int i=0;i<6;i++) {
			yield return new WaitForSeconds(0.2f);
			if(i%2 == 0) {
				_bosinsceen.transform.Find("wall").gameObject.SetActive(true);
				_bosinsceen.transform.Find("iron").gameObject.SetActive(false);
			}
			else {
				_bosinsceen.transform.Find("wall").gameObject.SetActive(false);
				_bosinsceen.transform.Find("iron").gameObject.SetActive(true);
			}
		}
		_bosinsceen.transform.Find("wall").gameObject.SetActive(false);
		_bosinsceen.transform.Find("iron").gameObject.SetActive(true);
		for(int i=0;i<60;i++) {
			yield return new WaitForSeconds(1);
			if(!_isplay) {
				break;
			}
		}
		for(int i=0;i<6;i++) {
			yield return new WaitForSeconds(0.2f);
			if(i%2 == 0) {
				_bosinsceen.transform.Find("wall").gameObject.SetActive(true);
				_bosinsceen.transform.Find("iron").gameObject.SetActive(false);
			}
			else {
				_bosinsceen.transform.Find("wall").gameObject.SetActive(false);
				_bosinsceen.transform.Find("iron").gameObject.SetActive(true);
			}
		}
		bosst = false;
		_bosinsceen.transform.Find("wall").gameObject.SetActive(false);
		_bosinsceen.transform.Find("iron").gameObject.SetActive(false);
		Destroy(_bosinsceen);
		_bosinsceen = Instantiate(Resources.Load("bos/Boss",typeof(GameObject))) as GameObject;
		_bosinsceen.transform.position = new Vector2(0,0);
	}
	public IEnumerator GetGunx2() {
		_gunx2 = true;
		// _isplay is checked once a second, so double gun ends within a second of play stopping,
		// or after 60 s.
		for(int i=0;i<60;i++) {
			yield return new WaitForSeconds(1);
			if(!_isplay) {
				break;
			}
		}
		_gunx2 = false;
	}

	public GameObject GetBulletPlayer() {
		_getcountbulletplayer++;
		// Cycles through the pool, so with 3 bullets successive calls return elements 0, 1, 2 and
		// then 0 again.
		if(_getcountbulletplayer == bulletplayer.Count) {
			_getcountbulletplayer = 0;
		}
		return bulletplayer[_getcountbulletplayer];
	}
	public GameObject GetBulletEmty() {
		_getcountbulleemty++;
		if(_getcountbulleemty == bulletemty.Count) {
			_getcountbulleemty = 0;
		}
		return bulletemty[_getcountbulleemty];
	}
	public void BackPosition(GameObject _object) {
	}

	public GameObject ShowEffctgun() {
		// The index is raised before it is used and starts at 0, so the first call returns element
		// 1 when the pool has more than one entry.
		checkguneffct++;
		if(checkguneffct == getlisteffctgun.Count) {
			checkguneffct = 0;
		}
		getlisteffctgun[checkguneffct].SetActive(true);
		return  getlisteffctgun[checkguneffct];
	}

	
}
