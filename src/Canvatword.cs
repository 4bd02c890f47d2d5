/*
 * Shows floating score popups from a fixed pool of text objects, reusing them in turn, and adds
 * every shown score to UImanager's running total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Canvatword : MonoBehaviour {
	public static Canvatword Instance;
	List<GameObject> showtext = new List<GameObject>();
	public float scoreitem;
	int next;
	void Start () {
		scoreitem = 0;
		next = 0;
		Instance = this;
		// The pool is every child of the first child, all hidden at start, so ShowGame must not
		// run before Start has filled it.
		foreach(Transform popup in transform.GetChild(0).gameObject.transform){  
			
			showtext.Add(popup.gameObject);
			popup.gameObject.SetActive(false);
		}
	}
  public void ShowGame(Transform position,float _score){
  		// Only a score of exactly 500 is added to scoreitem.
  		if(_score==500) {
  			scoreitem+=_score;
  		}
  		UImanager.Instance.GettxtNowScore((int)_score);
  		UImanager.score+=(int)_score;
  		showtext[next].transform.position = position.position;
  		showtext[next].GetComponent<Text>().text = _score.ToString();
  		StartCoroutine(DelayForHide(showtext[next]));
  		next++;
  		if(next >= showtext.Count){
  			next = 0;
  		}
  }
  /// <summary>
  /// Moves up 25 steps of 0.02 units, one step every 0.02 s, so the popup rises 0.5 units in about
  /// 0.5 s and then hides.
  /// </summary>
  IEnumerator DelayForHide(GameObject _object){
  		_object.SetActive(true);
    		for(int i=0;i<25;i++){
    			yield return new WaitForSeconds(0.02f);
    			_object.transform.Translate(0,0.02f,0);
    		}
    		_object.SetActive(false);
    }
}
