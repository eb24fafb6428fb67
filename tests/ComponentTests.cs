/*
 * Tests call Ticker, Tx, TxNew and Version the way a caller would, and check the results against
 * fixed rows in the loaded stocks database. Ticker lookups are checked by their return values and
 * by walking the returned recordsets. Orders placed through Tx are read back with Tx.GetByID via
 * AssertOrder, and TxNew.SetTxType is checked through that same read. Tests that add orders leave
 * their rows in place, so each test depends on the loaded data and not on the other tests.
 */
using System;
using FMStocks_DB;
using Xunit;

namespace FMStocks_DB.Tests
{
	/// <summary>
	/// Each test creates the components as a caller does and runs them against the stocks
	/// database that db/stocks.sql loads.
	/// </summary>
	public class ComponentTests
	{
		[Fact]
		public void VerifySymbol_ListedTicker_IsTrue()
		{
			Assert.True(new Ticker().VerifySymbol("MSFT"));
		}

		[Fact]
		public void GetPrice_KeepsCents()
		{
			Assert.Equal(27.50m, new Ticker().GetPrice("MSFT"));
		}

		[Fact]
		public void ListByTicker_GivesTheTickersThatStartWithTheText()
		{
			ADODB.Recordset rs = new Ticker().ListByTicker("MS");
			// A RecordCount of 2, plus EOF after two moves, means exactly MSCI and then MSFT match
			// the prefix "MS", in that order.
			Assert.Equal(2, rs.RecordCount);
			Assert.Equal("MSCI", rs.Fields["Ticker"].Value);
			rs.MoveNext();
			Assert.Equal("MSFT", rs.Fields["Ticker"].Value);
			rs.MoveNext();
			Assert.True(rs.EOF);
		}

		[Fact]
		public void ListByCompany_GivesTheCompaniesThatStartWithTheText()
		{
			ADODB.Recordset rs = new Ticker().ListByCompany("Intel");
			Assert.Equal(1, rs.RecordCount);
			Assert.Equal("INTC", rs.Fields["Ticker"].Value);
		}

		[Fact]
		public void GetFundamentals_GivesTheStocksRow()
		{
			ADODB.Recordset rs = new Ticker().GetFundamentals("ORCL");
			Assert.Equal(1, rs.RecordCount);
			Assert.Equal("Oracle Corporation", rs.Fields["Company"].Value);
			Assert.Equal(29.30m, rs.Fields["PERatio"].Value);
		}

		[Fact]
		public void AddBuyOrder_AddsAPendingBuyAtTheCurrentPrice()
		{
			int txID = new Tx().AddBuyOrder(12, "IBM", 100);
			// The test expects the stored price to be IBM's current price at the moment the order
			// is added.
			AssertOrder(txID, 12, "IBM", 100, 105.90m, FMStocks_TransactionType.Pending_Buy);
		}

		[Fact]
		public void AddSellOrder_AddsAPendingSell()
		{
			int txID = new Tx().AddSellOrder(12, "MSFT", 40);
			// A sell order also stores a price, and for MSFT it is the same 27.50 that
			// GetPrice_KeepsCents expects.
			AssertOrder(txID, 12, "MSFT", 40, 27.50m, FMStocks_TransactionType.Pending_Sell);
		}

		[Fact]
		public void GetByID_UnknownID_IsEmpty()
		{
			// No row has ID -1, so the lookup must return an empty recordset rather than null or
			// an exception.
			ADODB.Recordset rs = new Tx().GetByID(-1);
			Assert.True(rs.EOF);
			Assert.Equal(0, rs.RecordCount);
		}

		[Fact]
		public void SetTxType_ChangesTheTypeThatGetByIDShows()
		{
			int txID = new Tx().AddBuyOrder(7, "INTC", 5);
			// SetTxType takes the transaction type as a plain int, so the enum is cast both here
			// and in the check below.
			new TxNew().SetTxType(txID, (int)FMStocks_TransactionType.Bought);
			Assert.Equal((int)FMStocks_TransactionType.Bought, new Tx().GetByID(txID).Fields["TxTypeID"].Value);
		}

		[Fact]
		public void ConnectionString_IsTheOneInUse()
		{
			string expected = Environment.GetEnvironmentVariable("STOCKS_DB");
			// When STOCKS_DB is unset or empty, the component should fall back to its built-in
			// default string; otherwise it should use the variable's value.
			Assert.Equal(string.IsNullOrEmpty(expected) ? "Server=localhost;Database=stocks;User ID=stocks;Password=stocks" : expected, new FMStocks_DB.Version().ConnectionString());
		}

		[Fact]
		public void GetVersionNumber_IsTheAssemblysVersion()
		{
			Assert.Equal(typeof(Ticker).Assembly.GetName().Version.ToString(), new FMStocks_DB.Version().GetVersionNumber());
		}

		[Fact]
		public void ComputerName_IsThisMachinesName()
		{
			Assert.Equal(Environment.MachineName, new FMStocks_DB.Version().ComputerName());
		}

		[Fact]
		public void UnknownTicker_IsNotListedAndHasNoPrice()
		{
			Assert.False(new Ticker().VerifySymbol("NOSUCH"));
			// An unlisted symbol gives a price of 0 instead of raising an error.
			Assert.Equal(0m, new Ticker().GetPrice("NOSUCH"));
		}

		[Fact]
		public void FailedCall_RaisesAnErrorNamingTheComponentAndTheMethod()
		{
			// A fourteen-character ticker should make the call fail. The error's Source names the
			// component class, and its Message shows the method with its arguments joined by
			// commas, with no spaces or quotes.
			Exception order = Assert.ThrowsAny<Exception>(() => new Tx().AddSellOrder(12, "ABCDEFGHIJKLMN", 100));
			Assert.Equal("FMStocks_DB.Tx", order.Source);
			Assert.Contains("AddSellOrder(12,ABCDEFGHIJKLMN,100)", order.Message);
			Exception list = Assert.ThrowsAny<Exception>(() => new Ticker().ListByTicker("ABCDEFGHIJKLMN"));
			Assert.Equal("FMStocks_DB.Ticker", list.Source);
			Assert.Contains("ListByTicker(ABCDEFGHIJKLMN)", list.Message);
		}

		/// <summary>
		/// Reads the row back by ID, requires exactly one match, and compares each column, with
		/// TxTypeID checked against the enum's int value.
		/// </summary>
		private static void AssertOrder(int txID, int accountID, string ticker, int shares, decimal price, FMStocks_TransactionType type)
		{
			ADODB.Recordset rs = new Tx().GetByID(txID);
			Assert.Equal(1, rs.RecordCount);
			Assert.Equal(accountID, rs.Fields["AccountID"].Value);
			Assert.Equal(ticker, rs.Fields["Ticker"].Value);
			Assert.Equal(shares, rs.Fields["Shares"].Value);
			Assert.Equal(price, rs.Fields["Price"].Value);
			Assert.Equal((int)type, rs.Fields["TxTypeID"].Value);
		}
	}
}
