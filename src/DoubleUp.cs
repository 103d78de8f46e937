using UnityEngine;

/// <summary>
/// The double-up after a rare: two dice, an even total doubles the rare's coins, paid when the
/// reveal is tapped.
/// </summary>
public class DoubleUp : MonoBehaviour
{
	public GameManager game;
	public DiceManager dice;
	public ShowRareManager rare;

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(dice.gameObject, true);
		dice.StartDice();
	}

	public void OnEndDice(bool isWin)
	{
		rare.isDoubled = isWin;
		if (!isWin)
		{
			game.ShowMissed();
		}
	}

	public void OnTapped()
	{
		game.HideMissed();
		NGUITools.SetActive(dice.gameObject, false);
		NGUITools.SetActive(gameObject, false);
	}
}
