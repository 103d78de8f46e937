/*
 * Plays a two-dice roll while the game is paused, then picks random faces and reports whether
 * their sum is even to DoubleUp. StartDice sets the time scale to zero, puts both dice at their
 * start positions and starts their spin tweens. It then launches two separate four-step iTween
 * move chains, where each step's oncomplete callback on this object starts the next step. Dice 2's
 * chain ends in OnFinish2_3, which stops all motion and rolls the result. Dice 1's chain has no
 * final callback.
 */
using UnityEngine;

public class DiceManager : MonoBehaviour 
{
	
	public iTween.EaseType type1;
	public iTween.EaseType type2;
	public iTween.EaseType type3;
	public iTween.EaseType type4;

	public Vector3 pos1_1;
	public Vector3 pos1_2;
	public Vector3 pos1_3;
	public Vector3 pos1_4;

	public Vector3 pos2_1;
	public Vector3 pos2_2;
	public Vector3 pos2_3;
	public Vector3 pos2_4;

	public Vector3 defaultPos;
	public Vector3 defaultPos2;

	public DoubleUp doubleUp;
	

	public UISpriteAnimation anim1;
	public UISpriteAnimation anim2;

	public TweenRotation rotation1;
	public TweenRotation rotation2;

	public UISprite dice1;
	public UISprite dice2;

	public void StartDice()
	{
		// With the time scale at zero, scaled-time motion stops, so every MoveTo here passes
		// ignoretimescale to keep the dice moving.
		Time.timeScale=0;

		dice1.gameObject.transform.localPosition=defaultPos;
		dice2.gameObject.transform.localPosition=defaultPos2;

		rotation1.enabled=true;
		rotation1.duration=2f;

		rotation2.enabled=true;
		rotation2.duration=2f;

		// iTween calls oncomplete by method name on the oncompletetarget object, so renaming
		// OnFinish1 or OnFinish2 would silently break the chain.
		iTween.MoveTo(dice1.gameObject, iTween.Hash("easetype",type1, "ignoretimescale",true,"position", pos1_1, "time",0.5f, "oncomplete", "OnFinish1",  "islocal",true,"oncompletetarget",gameObject));
		iTween.MoveTo(dice2.gameObject, iTween.Hash("easetype",type1, "ignoretimescale",true,"position", pos2_1, "time",0.5f, "oncomplete", "OnFinish2",  "islocal",true,"oncompletetarget",gameObject));

	}


	public void OnFinish2()
	{
		Debug.Log("OnEndTweenPotation1");
		iTween.MoveTo(dice2.gameObject, iTween.Hash("easetype",type2, "ignoretimescale",true,"position", pos2_2, "time",0.5f, "oncomplete", "OnFinish2_1",  "islocal",true,"oncompletetarget",gameObject));
	}

	public void OnFinish2_1()
	{
		Debug.Log("OnEndTweenPotation2");

		iTween.MoveTo(dice2.gameObject, iTween.Hash("easetype",type3, "ignoretimescale",true,"position", pos2_3, "time",0.2f, "oncomplete", "OnFinish2_2",  "islocal",true,"oncompletetarget",gameObject));
		// The sprite animations for both dice start here, inside dice 2's chain, and stop only in
		// OnFinish2_3.
		anim1.enabled=true;
		anim2.enabled=true;

		rotation2.duration=0.5f;
	}

	public void OnFinish2_2()
	{
		Debug.Log("OnEndTweenPotation2");
		iTween.MoveTo(dice2.gameObject, iTween.Hash("easetype",type4, "ignoretimescale",true,"position", pos2_4, "time",0.4f, "oncomplete", "OnFinish2_3",  "islocal",true,"oncompletetarget",gameObject));
		rotation2.duration=1f;

	}

	public void OnFinish2_3()
	{
		Debug.Log("OnEndTweenPotation2");

		rotation1.enabled=false;
		rotation2.enabled=false;

		dice1.gameObject.transform.localRotation=Quaternion.Euler(Vector3.zero);
		dice2.gameObject.transform.localRotation=Quaternion.Euler(Vector3.zero);

		anim1.enabled=false;
		anim2.enabled=false;

		// The integer overload of Random.Range excludes its upper bound, so each value is 1 to 6,
		// matching the sprite names dice1 to dice6.
		int rand1=Random.Range(1,7);
		int rand2=Random.Range(1,7);

		dice1.spriteName="dice"+rand1;
		dice2.spriteName="dice"+rand2;

		// An odd sum reports false and an even sum reports true; for example, 3+4=7 gives false
		// and 2+4=6 gives true.
		if((rand1+rand2)%2==1)
		{
			Debug.Log("kisuu");
			doubleUp.OnEndDice(false);
		}
		else
		{
			Debug.Log("gusuu");
				doubleUp.OnEndDice(true);
		}
	}
		


	public void OnFinish1()
	{
		Debug.Log("OnEndTweenPotation1");
		iTween.MoveTo(dice1.gameObject, iTween.Hash("easetype",type2, "ignoretimescale",true,"position", pos1_2, "time",0.5f, "oncomplete", "OnFinish1_1",  "islocal",true,"oncompletetarget",gameObject));

		rotation1.duration=1.5f;
	}

	public void OnFinish1_1()
	{
		Debug.Log("OnEndTweenPotation2");

		iTween.MoveTo(dice1.gameObject, iTween.Hash("easetype",type3, "ignoretimescale",true,"position", pos1_3, "time",0.2f, "oncomplete", "OnFinish1_2",  "islocal",true,"oncompletetarget",gameObject));

		rotation1.duration=0.5f;
	}

	public void OnFinish1_2()
	{
		Debug.Log("OnEndTweenPotation2");
		// Dice 1's chain stops without a callback here. Both chains total 0.5+0.5+0.2+0.4=1.6
		// seconds, so dice 1 lands about when dice 2 reports the result.
		iTween.MoveTo(dice1.gameObject, iTween.Hash("easetype",type4, "ignoretimescale",true,"position", pos1_4, "time",0.4f, "islocal",true,"oncompletetarget",gameObject));
		rotation1.duration=1f;

	}
	



}
