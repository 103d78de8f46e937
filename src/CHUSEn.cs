using UnityEngine;

public class CHUSEn : MonoBehaviour
{
	void Start () {
		int num = 0;
		int count = 0;

		while(true){
			// Integer Range excludes its maximum, so this draws 1 to 20.
			num = Random.Range (1, 21);
			if(num == 1) break;

			count++;
			// Caps the loop at 101 draws.
			if(count > 100) break;
		}
		
		Debug.Log ("num=" + num);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
