/*
 * On Start, logs weighted averages that combine table entries with percentage weights for three
 * outcomes.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public EffectManager doneEffect;
	int[] heikinTmas = {20000,40000,57000,66600,100000};
	// Use this for initialization
	public void Start () {
		//67500
		//加重平均でいくつの塔の共通アイテムが得られる？
		int sumTma = 67500;
		Debug.Log("heikin= "  + sumTma);
		//アイテム使用率調整
		sumTma-=2430;
		Debug.Log("jissitu= "  + sumTma);

		int num777 = 0;
		//70%の確率でその塔の共通アイテム2個
		//25%
		//5%
		num777 = Mathf.FloorToInt((0 + 70*heikinTmas[2] + 25*heikinTmas[3] + 5*heikinTmas[4])/100);
		Debug.Log("777="+num777);


		int num444 = 0;
		num444 = Mathf.FloorToInt((0 + 60*heikinTmas[1] + 35*heikinTmas[2] + 4*heikinTmas[3] + 1*heikinTmas[4])/100);
		Debug.Log("444="+num444);

		int numOther = 0;
		//95%
		//4.5%
		//0.5
		//0.004
		//0.001
		numOther = Mathf.FloorToInt((95*heikinTmas[0] + 4.5f*heikinTmas[1] + 0.495f*heikinTmas[2] + 0.004f*heikinTmas[3] + 0.001f*heikinTmas[4])/100);
		Debug.Log("numOther="+numOther);

		//バランス調整
		Debug.Log("jissitu= "  + Mathf.FloorToInt(45169.066f));
	}

	// Update is called once per frame
	void Update () {
	
	}
}
