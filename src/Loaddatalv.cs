using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads a stage's enemy list: four lines, one a kind, each the comma-separated star levels of
/// that kind's enemies in spawn order.
/// </summary>
public class Loaddatalv : MonoBehaviour {
	public static Loaddatalv Instance;
	public List<int> countemty1 = new List<int>();
	public List<int> countemty2 = new List<int>();
	public List<int> countemty3 = new List<int>();
	public List<int> countemty4 = new List<int>();

	void Awake () {
		Instance = this;
	}
	public void LaychuName(int lv){
		var text = Resources.Load("datalv"+ lv.ToString()) as TextAsset;
		string[] lines = text.ToString().Split('\n');
		List<int>[] kinds = {countemty1, countemty2, countemty3, countemty4};
		for(int i=0;i<kinds.Length;i++){
			kinds[i].Clear();
			foreach(string level in lines[i].Split(',')){
				if(level.Trim() != "") {
					kinds[i].Add(int.Parse(level));
				}
			}
		}
	}
}
