/*
 * Changes the type code of one stored transaction row by running a single stored procedure through
 * the DBHelper created at construction. Like Tx, it requires a new COM+ transaction for every
 * call, so the update commits or rolls back independently of the caller. It votes SetComplete on
 * success and SetAbort before reporting a failure through Helpers.RaiseError.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace FMStocks_DB
{
	[System.Runtime.InteropServices.ProgId("FMStocks_DB.TxNew")]
	[System.EnterpriseServices.Transaction(System.EnterpriseServices.TransactionOption.RequiresNew)]
	public class TxNew : System.EnterpriseServices.ServicedComponent
	{

		private const string m_modName = "FMStocks_DB.TxNew";

		private DBHelper m_dbh;

		public TxNew()
		{
			Class_Initialize_VB6();
		}

		static TxNew()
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

		public void SetTxType(int TxID, int TxTypeId)
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			try
			{
				// Both IDs go in as 4-byte integers; the type code is sent as given, with no check
				// against a fixed set of values.
				object p = CodeArchitects.VB6Library.VB6Methods.Array6(RuntimeHelpers.GetObjectValue(Helpers.mp("@TxID", ADODB.DataTypeEnum.adInteger, 4, TxID)), RuntimeHelpers.GetObjectValue(Helpers.mp("@TxTypeID", ADODB.DataTypeEnum.adInteger, 4, TxTypeId)));
				string p_message = "";
				// RunSP is used because nothing is read back; success shows only as the absence of
				// an exception.
				this.m_dbh.RunSP("Tx_SetTxType", ref p, ref p_message);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetComplete", new object[0], null, null, null, true);
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(CodeArchitects.VB6Library.VB6MtsMethods.GetObjectContext()), null, "SetAbort", new object[0], null, null, null, true);
				string p_source = m_modName;
				// For TxID 42 and type 3 the report reads "SetTxType(42,3)".
				string p_source_method = string.Concat(
					"SetTxType(",
					Conversions.ToString(TxID),
					",",
					Conversions.ToString(TxTypeId),
					")");
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
		}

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
