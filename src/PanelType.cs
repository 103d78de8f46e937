/// <summary>
/// The four machines, in the order of ShuturyokuPanel's contentId: Oven 0, Sekigaisen 1,
/// Shuturyoku 2, Ondo 3.
/// </summary>
public enum PanelType
{
	Oven,
	Sekigaisen,
	Shuturyoku,
	Ondo,
}
