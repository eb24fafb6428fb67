// Stand-in for COM ADO (the ADODB library), which exists only on Windows and which no package
// registry serves. It holds only the members that this project calls: a recordset keeps the rows
// read from the database provider, disconnected, and walks them forward.
namespace ADODB
{
	public enum DataTypeEnum
	{
		adInteger = 3,
		adVarChar = 200
	}

	public class Recordset
	{
		private readonly System.Data.DataTable m_rows = new System.Data.DataTable();
		private int m_position;

		/// <summary>
		/// Reads every row of the reader's current result, so the recordset needs no open
		/// connection afterwards.
		/// </summary>
		public void Open(System.Data.IDataReader reader)
		{
			m_rows.Load(reader);
			m_position = 0;
		}

		public bool EOF
		{
			get { return m_position >= m_rows.Rows.Count; }
		}

		public int RecordCount
		{
			get { return m_rows.Rows.Count; }
		}

		public void MoveNext()
		{
			m_position++;
		}

		public Fields Fields
		{
			get { return new Fields(m_rows, m_position); }
		}
	}

	public class Fields
	{
		private readonly System.Data.DataTable m_rows;
		private readonly int m_position;

		internal Fields(System.Data.DataTable rows, int position)
		{
			m_rows = rows;
			m_position = position;
		}

		public int Count
		{
			get { return m_rows.Columns.Count; }
		}

		/// <summary>
		/// Takes a field's name or its ordinal, as ADO does.
		/// </summary>
		public Field this[object index]
		{
			get
			{
				System.Data.DataColumn column = (index is string) ? m_rows.Columns[(string)index] : m_rows.Columns[System.Convert.ToInt32(index)];
				return new Field(column.ColumnName, m_rows.Rows[m_position][column]);
			}
		}
	}

	public class Field
	{
		public Field(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }

		public object Value { get; private set; }
	}
}
