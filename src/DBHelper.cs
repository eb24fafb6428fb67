using System;
using Microsoft.VisualBasic.CompilerServices;
using MySqlConnector;

namespace FMStocks_DB
{
	/// <summary>
	/// Runs the stored routines for the other components. Each call opens its own connection and
	/// closes it before it returns, so a recordset comes back disconnected.
	/// </summary>
	[System.EnterpriseServices.Transaction(System.EnterpriseServices.TransactionOption.Supported)]
	[System.Runtime.InteropServices.ProgId("FMStocks_DB.DBHelper")]
	public class DBHelper : System.EnterpriseServices.ServicedComponent
	{
		private const string m_defaultConnectionString = "Server=localhost;Database=stocks;User ID=stocks;Password=stocks";

		/// <summary>
		/// The STOCKS_DB environment variable, or the local stocks database when it is not set.
		/// </summary>
		public string GetConnectionString()
		{
			string connectionString = Environment.GetEnvironmentVariable("STOCKS_DB");
			return string.IsNullOrEmpty(connectionString) ? m_defaultConnectionString : connectionString;
		}

		public void RunSP(string strSP, ref object parameters, ref string message)
		{
			using (MySqlCommand command = CreateCommand(strSP, parameters))
			using (command.Connection)
			{
				command.ExecuteNonQuery();
			}
		}

		public ADODB.Recordset RunSPReturnRS(string strSP, ref object parameters, ref string message)
		{
			using (MySqlCommand command = CreateCommand(strSP, parameters))
			using (command.Connection)
			using (MySqlDataReader reader = command.ExecuteReader())
			{
				ADODB.Recordset rs = new ADODB.Recordset();
				rs.Open(reader);
				return rs;
			}
		}

		/// <summary>
		/// Calls a stored function and hands back its return value as it comes, so a NULL stays
		/// DBNull.
		/// </summary>
		public object RunSPReturnInteger(string strSP, ref object parameters, ref string message)
		{
			using (MySqlCommand command = CreateCommand(strSP, parameters))
			using (command.Connection)
			{
				MySqlParameter returnValue = new MySqlParameter { ParameterName = "@RETURN_VALUE", Direction = System.Data.ParameterDirection.ReturnValue };
				command.Parameters.Add(returnValue);
				command.ExecuteNonQuery();
				return returnValue.Value;
			}
		}

		/// <summary>
		/// Builds the call on an open connection, one parameter per array that Helpers.mp made:
		/// name, ADO type, size and value.
		/// </summary>
		private MySqlCommand CreateCommand(string strSP, object parameters)
		{
			MySqlCommand command = new MySqlCommand(strSP, new MySqlConnection(GetConnectionString()));
			command.CommandType = System.Data.CommandType.StoredProcedure;
			foreach (object[] parameter in (object[])parameters)
			{
				MySqlDbType type = (((ADODB.DataTypeEnum)parameter[1]) == ADODB.DataTypeEnum.adInteger) ? MySqlDbType.Int32 : MySqlDbType.VarChar;
				command.Parameters.Add(Conversions.ToString(parameter[0]), type, Conversions.ToInteger(parameter[2])).Value = parameter[3];
			}
			command.Connection.Open();
			return command;
		}
	}
}
