/*
 * Maps the Escape key onto a small menu state machine: each press acts on the current state and
 * moves to the next one, and SetStyle lets other code set the state by number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class EscapeEvent : MonoBehaviour {
	public AsyncOperation asynn;

	public int isMenu;
	public enum StyleStay{
		onmanmenu,
		onopenmenuexit,
		onselectlv,
		onplay,
		onopenhome
	}
	public StyleStay _onstyke;
	public GameObject panelshowexit;


	void Start () {
		isMenu = 0;
		_onstyke = StyleStay.onmanmenu;
	}
   void Update(){
   		if(Input.GetKeyDown(KeyCode.Escape)){
      		GetStyleAction(_onstyke);
   		}
   }
   /// <summary>
   /// In the main menu a press opens the exit panel and a second press closes it. In level select a
   /// press closes the list. The play and home states ignore Escape.
   /// </summary>
   public void GetStyleAction(StyleStay style) {
   	switch(style) {
   		case StyleStay.onmanmenu:
   			UImanager.Instance.GetComponent<Animator>().SetTrigger("exit");
   			panelshowexit.SetActive(true);
   			_onstyke = StyleStay.onopenmenuexit;
   			break;
   		case StyleStay.onopenmenuexit:
   			panelshowexit.SetActive(false);
   			UImanager.Instance.GetComponent<Animator>().SetTrigger("closeexit");
   			_onstyke = StyleStay.onmanmenu;
   			break;
   		case StyleStay.onselectlv:
   			UImanager.Instance.GetComponent<Animator>().SetTrigger("closelistmenu");
   			_onstyke = StyleStay.onmanmenu;
            break;
        case StyleStay.onplay: break;
        case StyleStay.onopenhome: break;
   	}

   }
   /// <summary>
   /// The numbers 0 to 4 select the enum values in order, and any other number leaves the state
   /// unchanged.
   /// </summary>
   public void SetStyle(int style) {
   	switch(style) {
   		case 0:
   			_onstyke = StyleStay.onmanmenu;
   			break;
   		case 1:
   			_onstyke = StyleStay.onopenmenuexit;
   			break;
   		case 2:
   			_onstyke = StyleStay.onselectlv;
   			break;
   		case 3:
   			_onstyke = StyleStay.onplay;
   			break;
   		case 4:
   			_onstyke = StyleStay.onopenhome;
   			break;
   	}
   }
}
