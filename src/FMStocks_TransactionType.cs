/*
 * Integer codes for stock transaction states: pending orders, completed trades and rejections.
 */
namespace FMStocks_DB
{
	public enum FMStocks_TransactionType : int
	{
		Pending_Buy = 1,
		Pending_Sell = 2,
		Bought = 3,
		Sold = 4,
		Insufficient_Funds = 5,
		Not_Enough_Shares = 6
	}
}
