using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Canvatword : MonoBehaviour {
	public static Canvatword Instance;
	List<GameObject> showtext = new List<GameObject>();
	public float scoreitem;
	int value;
	void Start () {
		scoreitem = 0;
		value = 0;
		Instance = this;
		foreach(Transform varane in transform.GetChild(0).gameObject.transform){  
			
			showtext.Add(varane.gameObject);
			varane.gameObject.SetActive(false);
		}
	}
  public void ShowGame(Transform position,float _score){
  		if(_score==500) {
  			scoreitem+=_score;
  		}
  		UImanager.Instance.GettxtNowScore((int)_score);
  		UImanager.score+=(int)_score;
  		showtext[value].transform.position = position.position;
  		showtext[value].GetComponent<Text>().text = _score.ToString();
  		StartCoroutine(DelayForHiDe(showtext[value]));
  		value++;
  		if(value >= showtext.Count){
  			value = 0;
  		}
  }
  IEnumerator DelayForHiDe(GameObject _object){
  		_object.SetActive(true);
    		for(int i=0;i<25;i++){
    			yield return new WaitForSeconds(0.02f);
    			_object.transform.Translate(0,0.02f,0);
    		}
    		_object.SetActive(false);
    }
}
