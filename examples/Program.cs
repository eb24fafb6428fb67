using System;

namespace FMStocks_DB.Example
{
	/// <summary>
	/// Does a caller's part: looks a stock up, places a buy and a sell order, marks the buy as
	/// bought, and shows what the library tells of itself.
	/// </summary>
	internal static class Program
	{
		private static void Main(string[] args)
		{
			if (args.Length < 4)
			{
				Console.WriteLine("usage: Example.exe TICKER COMPANY ACCOUNT_ID SHARES");
				return;
			}
			string ticker = args[0];
			int accountID = int.Parse(args[2]);
			int shares = int.Parse(args[3]);

			FMStocks_DB.Ticker stocks = new FMStocks_DB.Ticker();
			if (!stocks.VerifySymbol(ticker))
			{
				Console.WriteLine(ticker + " is not listed.");
				return;
			}
			Console.WriteLine("GetPrice(" + ticker + "): " + stocks.GetPrice(ticker));
			Print("ListByTicker(" + ticker + ")", stocks.ListByTicker(ticker));
			Print("ListByCompany(" + args[1] + ")", stocks.ListByCompany(args[1]));
			Print("GetFundamentals(" + ticker + ")", stocks.GetFundamentals(ticker));

			FMStocks_DB.Tx tx = new FMStocks_DB.Tx();
			int buyID = tx.AddBuyOrder(accountID, ticker, shares);
			Print("AddBuyOrder: TxID " + buyID, tx.GetByID(buyID));
			int sellID = tx.AddSellOrder(accountID, ticker, shares);
			Print("AddSellOrder: TxID " + sellID, tx.GetByID(sellID));
			new FMStocks_DB.TxNew().SetTxType(buyID, (int)FMStocks_DB.FMStocks_TransactionType.Bought);
			Print("SetTxType(" + buyID + ", Bought)", tx.GetByID(buyID));

			FMStocks_DB.Version version = new FMStocks_DB.Version();
			Console.WriteLine("GetVersionNumber: " + version.GetVersionNumber());
			Console.WriteLine("ComputerName: " + version.ComputerName());
			Console.WriteLine("ConnectionString: " + version.ConnectionString());
		}

		/// <summary>
		/// One line a row, each field as name=value.
		/// </summary>
		private static void Print(string title, ADODB.Recordset rs)
		{
			Console.WriteLine(title + ":");
			while (!rs.EOF)
			{
				for (int i = 0; i < rs.Fields.Count; i++)
				{
					Console.Write("  " + rs.Fields[i].Name + "=" + rs.Fields[i].Value);
				}
				Console.WriteLine();
				rs.MoveNext();
			}
		}
	}
}
