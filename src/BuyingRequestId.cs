/// <summary>
/// Names five buying request kinds, numbered 0 to 4 in declared order.
/// </summary>
public enum BuyingRequestId
{
	mahou,
	coin,
	ruby,
	doubleUp,
	item,
}
