/*
 * Handles UI button feedback. GetObject records the pressed object and plays a click sound with a
 * short shrink-and-grow pulse. GetStyle stores a value in _valuecheck, and OpenRating opens a URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UImanagerinput : MonoBehaviour
{

    GameObject instan;
    float child;
    bool allow;
    public int _valuecheck;
    float delta = .015f;
    void Start()
    {
        allow = true;
    }
    /// <summary>
    /// The pulse starts before instan is updated. A press during a running pulse still overwrites
    /// instan but gets no new pulse.
    /// </summary>
    public void GetObject(GameObject _object)
    {
        StartCoroutine(DelayObject(_object));
        instan = _object;
    }

    /// <summary>
    /// allow stops overlapping pulses; over 20 physics steps the scale shrinks by 0.015 for 10
    /// steps, skips step 10 and grows for 9, then the saved scale is restored exactly.
    /// </summary>
    IEnumerator DelayObject(GameObject target)
    {
        if (allow == true)
        {
            allow = false;
            if (Soundmanger._pnensound) {
                Camera.main.gameObject.transform.GetChild(11).gameObject.GetComponent<AudioSource>().Play();
            }
            // Saving the scale lets the end restore it exactly: ten shrinks of 0.015 and nine
            // growths leave a net change of -0.015, which the restore removes.
            Vector3 scale = target.transform.localScale;
            for (int i = 0; i < 20; i++)
            {
                yield return new WaitForFixedUpdate();
                if (i < 10)
                {
                    target.transform.localScale -= new Vector3(delta, delta, delta);
                }
                if (i > 10)
                {
                    target.transform.localScale += new Vector3(delta, delta, delta);

                }
            }
            target.transform.localScale = scale;
            allow = true;
        }
    }
    /// <summary>
    /// Only stores the value for other code to read.
    /// </summary>
    public void GetStyle(int style)
    {
        
        _valuecheck = style;
    }
    void OurtCheck() {
        _valuecheck = 0;
    }
   
    private void Update()
    {

        if (instan != null)
        {
        }
    }

    /// <summary>
    /// Passes the given string to the platform URL handler unchanged.
    /// </summary>
    public void OpenRating(string url)
    {
        Application.OpenURL(url);
    }
}
