/*
 * Looks up stock symbols for callers through COM+. Each public method wraps its one argument in a
 * parameter array and runs one named stored procedure through the DBHelper held in m_dbh. It then
 * converts the result to a bool, a decimal or an ADO recordset. Each method votes on the
 * surrounding transaction through the object context: SetComplete after the database work
 * succeeds, SetAbort in the catch block before handing a source and method signature to
 * Helpers.RaiseError. The class joins a caller's transaction when one exists and otherwise runs
 * without one.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace FMStocks_DB
{
	[System.EnterpriseServices.Transaction(System.EnterpriseServices.TransactionOption.Supported)]
	[System.Runtime.InteropServices.ProgId("FMStocks_DB.Ticker")]
	public class Ticker : System.EnterpriseServices.ServicedComponent
	{

		/// <summary>
		/// Reported as the error source by every catch block, paired with a signature string built
		/// from the method name and its argument.
		/// </summary>
		private const string m_modName = "FMStocks_DB.Ticker";

		/// <summary>
		/// Created by ProgID in Class_Initialize_VB6 and cleared in Class_Terminate_VB6; all five
		/// query methods call through it, so the constructor must have run before any of them.
		/// </summary>
		private DBHelper m_dbh;

		public Ticker()
		{
			Class_Initialize_VB6();
		}

		/// <summary>
		/// Runs once per type before first use, so the VB6 support library is ready before the
		/// instance constructor calls CreateObject6.
		/// </summary>
		static Ticker()
		{
			VisualBasic6_Support.EnsureVB6LibraryInitialization();
		}

		private void Class_Initialize_VB6()
		{
			// The component is resolved by its ProgID and then cast; if the ProgID yields anything
			// other than a DBHelper, the cast throws and construction fails.
			this.m_dbh = ((FMStocks_DB.DBHelper)CodeArchitects.VB6Library.VB6Methods.CreateObject6("FMStocks_DB.DBHelper", ""));
		}

		private void Class_Terminate_VB6()
		{
			this.m_dbh = null;
		}

		public bool VerifySymbol(string Ticker)
		{
			// Resets the VB-style error state so an error left from an earlier call is not seen
			// during this one.
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();

			bool f_returnvalue = false;
			try
			{
				
				// The ticker goes in as a varchar parameter of size 12, wrapped in an array
				// because the DBHelper calls take the whole parameter list by reference as one
				// object.
				object p = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@Ticker", ADODB.DataTypeEnum.adVarChar, 12, Ticker)));
				string p_message = "";
				object p_return_value = this.m_dbh.RunSPReturnInteger("Ticker_VerifySymbol", ref p, ref p_message);
				// Any nonzero integer counts as a known symbol: a result of 1 gives true, 0 gives
				// false.
				f_returnvalue = (Conversions.ToInteger(p_return_value) != 0);
				
				// Votes to commit only after the conversion succeeds, so a failed conversion lands
				// in the catch block and votes to abort instead.
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				// Records the exception in the VB error state before reporting, so code reading
				// that state sees this failure.
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				// For an input of "ABC" the failure is reported as "VerifySymbol(ABC)".
				string p_source_method = "VerifySymbol(" + Ticker + ")";
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				// If RaiseError returns rather than throwing, the method falls through and returns
				// false.
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return f_returnvalue;
		}

		public decimal GetPrice(string Ticker)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();

			decimal f_returnvalue = 0m;
			try
			{
				
				object p = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@Ticker", ADODB.DataTypeEnum.adVarChar, 12, Ticker)));
				string p_message = "";
				// The price is read through the integer-returning call, then passed through
				// Helpers.NullsToZero before conversion to decimal.
				object p_return_value = this.m_dbh.RunSPReturnInteger("Ticker_GetPrice", ref p, ref p_message);
				f_returnvalue = Conversions.ToDecimal(Helpers.NullsToZero(ref p_return_value));
				
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				// Reset because SetComplete can throw after the price was already assigned;
				// without this, a price could be returned from a call that voted to abort.
				f_returnvalue = 0m;
				
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				string p_source_method = "GetPrice(" + Ticker + ")";
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return f_returnvalue;
		}

		public ADODB.Recordset ListByTicker(string Ticker)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();

			ADODB.Recordset f_returnvalue = null;
			try
			{
				object p = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@Ticker", ADODB.DataTypeEnum.adVarChar, 12, Ticker)));
				string p_message = "";
				// The recordset goes to the caller as returned; the catch block does not clear it,
				// so if only SetComplete throws and RaiseError returns, it is still handed back.
				f_returnvalue = this.m_dbh.RunSPReturnRS("Ticker_ListByTicker", ref p, ref p_message);

				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				string p_source_method = "ListByTicker(" + Ticker + ")";
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return f_returnvalue;
		}

		public ADODB.Recordset ListByCompany(string Company)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();

			ADODB.Recordset f_returnvalue = null;
			try
			{
				// Company names go in as varchar of size 60, wider than the size 12 used for
				// tickers.
				object p = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@Company", ADODB.DataTypeEnum.adVarChar, 60, Company)));
				string p_message = "";
				f_returnvalue = this.m_dbh.RunSPReturnRS("Ticker_ListByCompany", ref p, ref p_message);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				string p_source_method = "ListByCompany(" + Company + ")";
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return f_returnvalue;
		}

		public ADODB.Recordset GetFundamentals(string Ticker)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			ADODB.Recordset f_returnvalue = null;
			try
			{
				object p = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@Ticker", ADODB.DataTypeEnum.adVarChar, 12, Ticker)));
				string p_message = "";
				f_returnvalue = this.m_dbh.RunSPReturnRS("Ticker_Fundamentals", ref p, ref p_message);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				string p_source_method = "GetFundamentals(" + Ticker + ")";
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			return f_returnvalue;
		}

		/// <summary>
		/// The helper reference is released in try and base.Dispose runs in finally, so the
		/// serviced component's own cleanup happens even if the termination step throws.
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
