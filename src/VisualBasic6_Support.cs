namespace FMStocks_DB
{
	internal static class VisualBasic6_Support
	{
		private static bool m_initialized;

		/// <summary>
		/// Hands this assembly to the VB6 library once, so that CreateObject6 finds the classes
		/// by their ProgIDs. Each component calls it from its static constructor.
		/// </summary>
		public static void EnsureVB6LibraryInitialization()
		{
			lock (typeof(VisualBasic6_Support))
			{
				if (!m_initialized)
				{
					CodeArchitects.VB6Library.VB6Methods.AddAssembly(typeof(VisualBasic6_Support).Assembly);
					m_initialized = true;
				}
			}
		}
	}
}
