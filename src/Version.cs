/*
 * Reports environment details through COM+: the database connection string from a short-lived
 * DBHelper, plus the version number and computer name from Helpers. Transactions are disabled for
 * the class, and none of its methods casts a SetComplete or SetAbort vote.
 */
using System;

namespace FMStocks_DB
{
	[System.Runtime.InteropServices.ProgId("FMStocks_DB.Version")]
	[System.EnterpriseServices.Transaction(System.EnterpriseServices.TransactionOption.Disabled)]
	public class Version : System.EnterpriseServices.ServicedComponent
	{
		private const string m_modName = "FMStocks_DB.Version";

		public Version()
		{
		}

		static Version()
		{
			VisualBasic6_Support.EnsureVB6LibraryInitialization();
		}

		public string ConnectionString()
		{
			Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			string connectionString = "";
			try
			{
				// A helper is created just for this call, not kept in a field, and released once
				// the string is read.
				FMStocks_DB.DBHelper dbh = ((FMStocks_DB.DBHelper)CodeArchitects.VB6Library.VB6Methods.CreateObject6("FMStocks_DB.DBHelper", ""));
				connectionString = dbh.GetConnectionString();
				dbh = null;
			}
			catch (Exception ex)
			{
				Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
				string p_source = m_modName;
				string p_source_method = "ConnectionString()";
				string p_message = "";
				int p_error_number = 0;
				bool p_log_error = false;
				Helpers.RaiseError(p_source, p_source_method, p_message, p_error_number, ref p_log_error);
				Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
			}
			// Stays empty if creating the helper or reading the string fails and RaiseError
			// returns.
			return connectionString;
		}

		public string GetVersionNumber()
		{
			// No error handling here or in ComputerName; any exception from Helpers reaches the
			// caller directly.
			return Helpers.GetVersionNumber();
		}

		public string ComputerName()
		{
			return Helpers.GetComputerName();
		}
	}
}
