// Stand-in for the VB6 support library (CodeArchitects.VB6Library), which no package registry
// serves. It holds only the members that this project calls. There is no COM here, so
// CreateObject6 finds a ProgId among the classes of the assemblies handed to it, and
// GetObjectContext hands back a plain object context that records a vote and nothing more,
// since no COM+ host is here to act on it.
namespace CodeArchitects.VB6Library
{
	public static class VB6Methods
	{
		private static readonly System.Collections.Generic.List<System.Reflection.Assembly> m_assemblies = new System.Collections.Generic.List<System.Reflection.Assembly>();

		/// <summary>
		/// Makes the ProgId classes of the assembly known to CreateObject6.
		/// </summary>
		public static void AddAssembly(System.Reflection.Assembly assembly)
		{
			m_assemblies.Add(assembly);
		}

		/// <summary>
		/// Creates the class whose ProgId matches, ignoring case as COM does. The server name is
		/// not used, since every class is local.
		/// </summary>
		public static object CreateObject6(string progId, string serverName)
		{
			foreach (System.Reflection.Assembly assembly in m_assemblies)
			{
				foreach (System.Type type in assembly.GetTypes())
				{
					System.Runtime.InteropServices.ProgIdAttribute attribute = (System.Runtime.InteropServices.ProgIdAttribute)System.Attribute.GetCustomAttribute(type, typeof(System.Runtime.InteropServices.ProgIdAttribute));
					if (attribute != null && string.Equals(attribute.Value, progId, System.StringComparison.OrdinalIgnoreCase))
					{
						return System.Activator.CreateInstance(type);
					}
				}
			}
			throw new System.Exception("ActiveX component can't create object: " + progId);
		}

		public static object Array6(params object[] values)
		{
			return values;
		}
	}

	public static class VB6MtsMethods
	{
		private static readonly ObjectContext m_context = new ObjectContext();

		public static object GetObjectContext()
		{
			return m_context;
		}
	}

	/// <summary>
	/// The object context that GetObjectContext hands back. Vote holds the last vote cast.
	/// </summary>
	public class ObjectContext
	{
		public string Vote { get; private set; }

		public void SetComplete()
		{
			Vote = "SetComplete";
		}

		public void SetAbort()
		{
			Vote = "SetAbort";
		}
	}
}
