using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UImanagerinput : MonoBehaviour
{

    GameObject instan;
    float child;
    bool alow;
    public int _valuecheck;
    float deta = .015f;
    void Start()
    {
        alow = true;
    }
    public void GetObject(GameObject _object)
    {
        StartCoroutine(DelayObject(_object));
        instan = _object;
    }

    /// <summary>
    /// alow stops overlapping pulses; over 20 physics steps the scale shrinks by 0.015 for 10
    /// steps, skips step 10 and grows for 9, then the saved scale is restored exactly.
    /// </summary>
    IEnumerator DelayObject(GameObject make)
    {
        if (alow == true)
        {
            alow = false;
            if (Soundmanger._pnensound) {
                Camera.main.gameObject.transform.GetChild(11).gameObject.GetComponent<AudioSource>().Play();
            }
            Vector3 data = make.transform.localScale;
            for (int i = 0; i < 20; i++)
            {
                yield return new WaitForFixedUpdate();
                if (i < 10)
                {
                    make.transform.localScale -= new Vector3(deta, deta, deta);
                }
                if (i > 10)
                {
                    make.transform.localScale += new Vector3(deta, deta, deta);

                }
            }
            make.transform.localScale = data;
            alow = true;
        }
    }
    /// <summary>
    /// Stores the chosen style; OurtCheck clears it to 0.
    /// </summary>
    public void GetStyle(int _valuecchecksryle)
    {
        
        _valuecheck = _valuecchecksryle;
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
    /// Opens the given address with the platform's default handler.
    /// </summary>
    public void OpenRating(string ulr)
    {
        Application.OpenURL(ulr);
    }
}
