/// <summary>
/// Kinds of YesNo dialog, numbered in declaration order from buyCoin 0 to button 10.
/// </summary>
public enum YesNoType
{
	buyCoin,
	buyRuby,
	buyMachine,
	buyItem,
	tweet,
	doubleCoin,
	mahou,
	start,
	title,
	stamp,
	button,
}
