/*
 * Shows power-up timers as draining fill bars under getiyem. Its children are named after item
 * keys, each holds an Image bar as child 0, and star also holds a Text as child 1. Getitem starts
 * a coroutine that applies the item's effect and empties the bar in 100 steps over the given time.
 * For time, upbost and bv, a second pickup while the effect runs does not start a parallel loop.
 * Instead it flags the running loop through current, and that loop then ends and starts over at
 * full length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Showitemmanager : MonoBehaviour {
	public GameObject getiyem;
	public static Showitemmanager instance;
	/// <summary>
	/// These are restart flags per item. false means a new pickup arrived and the running loop must
	/// restart.
	/// </summary>
	Dictionary<string,bool> current = new Dictionary<string,bool>{{"time",true},{"upbost",true},{"bv",true}};
	void Start () {
		instance = this;
	}
   public void Getitem(string item,float time) {
   		StartCoroutine(Delay(item,time));
   }
   IEnumerator Delay(string item,float time) {
   		// The bar empties in 100 steps of 0.01 fill, so with time 20 each step waits 0.2 s.
   		int delayloop = 100;
   		if(time != 0) { // item will run
   			switch(item) {
   				case "time":
   					// _itemFreeze also serves as the "already running" test. A freeze started by
   					// ManaGer.DelayItem_itemFreeze therefore sends this pickup to the restart flag
   					// as well.
   					if(ManaGer._itemFreeze == false) {
   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
	   					for(int i=0;i<delayloop;i++) {
	   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
	   						ManaGer._itemFreeze = true;
	   						yield return new WaitForSeconds(time/delayloop);
	   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount -= 0.01f;
	   						if(current[item] == false) {
	    							current[item] = true;
	    							// The effect flag is cleared before the restart so that the
	    							// new run passes the check above instead of just setting the
	    							// flag again.
	    							ManaGer._itemFreeze = false;
	    							StartCoroutine(Delay(item,time));
	    							yield break;
	   						}
	   					}
	   					ManaGer._itemFreeze = false;
	   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = false;
	   				}
	   				else {
	   					current[item] = false;
	   				}
   					break;
   				// add, star and bom have no restart flag, so a second pickup starts another loop
   				// draining the same bar.
   				case "add":
   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
   					for(int i=0;i<delayloop;i++) {
   						yield return new WaitForSeconds(time/delayloop);
   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount -= 0.01f;
   					}
   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = false;
   					break;
   				case "star":
	   				getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
   					getiyem.transform.Find(item).GetChild(1).gameObject.GetComponent<Text>().text = Playermuving._star.ToString();
   					for(int i=0;i<delayloop;i++) {
   						yield return new WaitForSeconds(time/delayloop);
   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount -= 0.01f;
   					}
					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = false;
					break;
				case "upbost":
					// bosst is also true while ManaGer.Delayshowboss runs, so during that time an
					// upbost pickup is only flagged.
					if(!ManaGer.Instance.bosst) {// if true is no show
   						ManaGer.Instance.bosst = true;
						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
	   					for(int i=0;i<delayloop;i++) {
	   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
	   						yield return new WaitForSeconds(time/delayloop);
	   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount -= 0.01f;
	   						if(current[item] == false) {
	    							current[item] = true;
	    							ManaGer.Instance.bosst = false;
	    							StartCoroutine(Delay(item,time));
	    							yield break;
	   						}
	   					}
	   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = false;
	   				}
	   				else {
	   					current[item] = false;
	   				}
	   				break;
				case "bv":
					if(Playermuving.Instance._neverdie == false) {
						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
	   					for(int i=0;i<delayloop;i++) {
	   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
	   						// Invulnerability is set again on every step, which keeps it on even
	   						// if other code clears it during the run.
	   						Playermuving.Instance._neverdie = true;
	   						Playermuving.Instance.GetItemNevedie(true);
	   						yield return new WaitForSeconds(time/delayloop);
	   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount -= 0.01f;
	   						if(current[item] == false) {
	    							current[item] = true;
	    							Playermuving.Instance._neverdie = false;
	    							Playermuving.Instance.GetItemNevedie(false);
	    							StartCoroutine(Delay(item,time));
	    							yield break;
	   						}
	   					}
	   					Playermuving.Instance._neverdie = false;
	   					Playermuving.Instance.GetItemNevedie(false);
	   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = false;
	   				}
	   				else {
	   					current[item] = false;
	   				}
	   				break;
	   			case "bom":
	   				getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
   					for(int i=0;i<delayloop;i++) {
   						yield return new WaitForSeconds(time/delayloop);
   						getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().fillAmount -= 0.01f;
   					}
   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = false;
   					break;
   			}
   		}
   		else {//item unlimit
   			// With time 0 only gun is handled: its bar is shown with no countdown until
   			// Deleteallitem hides it.
   			switch(item) {
   				case "gun":
   					getiyem.transform.Find(item).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
   					break;
   			}
   		}
   		yield return 0;
   }
   /// <summary>
   /// Hides every bar and resets the star count text to 0. Every child of getiyem needs an Image at
   /// child 0.
   /// </summary>
   public void Deleteallitem() {
   	foreach(Transform child in getiyem.transform){
   		child.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
   		if(child.name == "star") {
   			child.GetChild(1).gameObject.GetComponent<Text>().text = "0";
   		}
   	}
   }
}
