/*
 * Records buy and sell orders and reads transaction rows, each call running one stored procedure
 * on the DBHelper held in m_dbh. The RequiresNew attribute gives every call its own new COM+
 * transaction, separate from any transaction of the caller. As a result, the SetComplete or
 * SetAbort vote each method casts commits or rolls back only that call's work. The order methods
 * send account, ticker and share count as three typed parameters and return the procedure's
 * integer, or -1 when the call fails and Helpers.RaiseError returns. GetByID returns an ADO
 * recordset, or null on that same failure path.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace FMStocks_DB
{
	[System.EnterpriseServices.Transaction(System.EnterpriseServices.TransactionOption.RequiresNew)]
	[System.Runtime.InteropServices.ProgId("FMStocks_DB.Tx")]
	public class Tx : System.EnterpriseServices.ServicedComponent
	{

		private const string m_modName = "FMStocks_DB.Tx";

		/// <summary>
		/// Set in the constructor and cleared in Dispose; every public method calls through it.
		/// </summary>
		private DBHelper m_dbh;

		public Tx()
		{
			Class_Initialize_VB6();
		}

		static Tx()
		{
			VisualBasic6_Support.EnsureVB6LibraryInitialization();
		}

		private void Class_Initialize_VB6()
		{
			this.m_dbh = ((FMStocks_DB.DBHelper)CodeArchitects.VB6Library.VB6Methods.CreateObject6("FMStocks_DB.DBHelper", ""));
		}

		private void Class_Terminate_VB6()
		{
			this.m_dbh = null;
		}

		public ADODB.Recordset GetByID(int TxID)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			ADODB.Recordset recordset = null;
			try
			{
				// TxID is sent as a 4-byte integer; a failure for ID 42 is reported as
				// "GetByID(42)".
				object p = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@TxID", ADODB.DataTypeEnum.adInteger, 4, TxID)));
				string p_message = "";
				recordset = this.m_dbh.RunSPReturnRS("Tx_GetByID", ref p, ref p_message);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				string p_source_method = "GetByID(" + Conversions.ToString(TxID) + ")";
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return recordset;
		}

		public int AddSellOrder(int AccountID, string Ticker, int Shares)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			// -1 is what the caller sees when the stored procedure call or the conversion throws
			// and RaiseError returns; a value already assigned is kept if only SetComplete fails.
			int result = -1;
			try
			{
				// Parameters go in the order account, ticker, shares, each named for the stored
				// procedure: the integers as 4-byte values and the ticker as varchar of size 12.
				object param = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@AccountID", ADODB.DataTypeEnum.adInteger, 4, AccountID)), RuntimeHelpers.GetObjectValue(Helpers.mp("@Ticker", ADODB.DataTypeEnum.adVarChar, 12, Ticker)), RuntimeHelpers.GetObjectValue(Helpers.mp("@Shares", ADODB.DataTypeEnum.adInteger, 4, Shares)));
				string p_message = "";
				object p_return_value = this.m_dbh.RunSPReturnInteger("Tx_AddSellOrder", ref param, ref p_message);
				// The stored procedure's integer result is passed back unchanged; this code
				// attaches no meaning to particular values.
				result = Conversions.ToInteger(p_return_value);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				// For account 7, ticker "ABC" and 100 shares this builds "AddSellOrder(7,ABC,100)"
				// for the error report.
				string p_source_method = string.Concat(
					"AddSellOrder(",
					Conversions.ToString(AccountID),
					",",
					Ticker,
					",",
					Conversions.ToString(Shares),
					")");
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return result;
		}

		public int AddBuyOrder(int AccountID, string Ticker, int Shares)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			// Same -1 default and failure path as AddSellOrder; the two methods differ only in the
			// stored procedure name and the reported method name.
			int result = -1;
			try
			{
				object param = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@AccountID", ADODB.DataTypeEnum.adInteger, 4, AccountID)), RuntimeHelpers.GetObjectValue(Helpers.mp("@Ticker", ADODB.DataTypeEnum.adVarChar, 12, Ticker)), RuntimeHelpers.GetObjectValue(Helpers.mp("@Shares", ADODB.DataTypeEnum.adInteger, 4, Shares)));
				string p_message = "";
				object p_return_value = this.m_dbh.RunSPReturnInteger("Tx_AddBuyOrder", ref param, ref p_message);
				result = Conversions.ToInteger(p_return_value);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				string p_source_method = string.Concat(
					"AddBuyOrder(",
					Conversions.ToString(AccountID),
					",",
					Ticker,
					",",
					Conversions.ToString(Shares),
					")");
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// base.Dispose runs in finally, so it is reached even if releasing the helper throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				this.Class_Terminate_VB6();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
