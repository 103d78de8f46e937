/// <summary>
/// Popup kinds passed to game.menu.ShowPopUp with an int id, for example after a tweet.
/// </summary>
public enum PopUpType
{
	chara_desc,
	tutor_1,
	tutor_Sub,
	info_noCoin,
	info_noRuby,
	info_errorLoadingData,
	info_tweeted,
	info_tweeted_fail,
	info_purchased,
	info_purchase_error,
}
