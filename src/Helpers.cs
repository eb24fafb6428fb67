using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FMStocks_DB
{
	[StandardModule]
	internal sealed class Helpers
	{
		/// <summary>
		/// Packs one stored-procedure parameter as the array that DBHelper reads.
		/// </summary>
		public static object mp(string PName, ADODB.DataTypeEnum PType, int PSize, object PValue)
		{
			return CodeArchitects.VB6Library.VB6Methods.Array6(PName, PType, PSize, PValue);
		}

		public static object NullsToZero(ref object value)
		{
			return Information.IsDBNull(value) ? 0 : value;
		}

		/// <summary>
		/// Raises the error again with the component and the method text. A number of 0 or an
		/// empty message takes the ones of the error that the caller's catch is handling.
		/// </summary>
		public static void RaiseError(string source, string sourceMethod, string message, int errorNumber, ref bool logError)
		{
			if (errorNumber == 0)
			{
				errorNumber = Information.Err().Number;
			}
			if (message == "")
			{
				message = Information.Err().Description;
			}
			if (logError)
			{
				System.Diagnostics.Trace.WriteLine(source + "." + sourceMethod + ": " + message);
			}
			Information.Err().Raise(errorNumber, source, sourceMethod + ": " + message);
		}

		public static string GetVersionNumber()
		{
			return typeof(Helpers).Assembly.GetName().Version.ToString();
		}

		public static string GetComputerName()
		{
			return Environment.MachineName;
		}
	}
}
