// The Prironor.Configuration XML config reader that CDongleManager uses.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Prironor.Configuration
{
	/// <summary>
	/// An XML configuration file read as tables: the file's root element holds one element per row,
	/// named after its table, whose child elements are the columns
	/// (e.g. the licence file: &lt;TWS_Key&gt;&lt;TWS_Security&gt;&lt;Type&gt;..&lt;/Type&gt;&lt;/TWS_Security&gt;&lt;TWS_Key&gt;&lt;Application&gt;..&lt;/Application&gt;..&lt;/TWS_Key&gt;&lt;/TWS_Key&gt;).
	/// The path names the file without its ".Config.xml" (ConfigPath/TWS_Key is TWS_Key.Config.xml, the
	/// file SaveLicenceFile writes).
	/// </summary>
	public class CXmlConfigBase
	{
		private readonly string _path;

		public CXmlConfigBase(string path)
		{
			_path = path;
		}

		private XElement Root(string configName)
		{
			string file = _path + ".Config.xml";
			if (!File.Exists(file))
				return null;
			XElement root = XDocument.Load(file).Root;
			if (root == null || root.Name.LocalName != configName)
				return null;
			return root;
		}

		/// <summary>
		/// The value of column key in the first row of table section, or defaultValue.
		/// </summary>
		public string XMLReadString(string configName, string section, string key, string defaultValue)
		{
			XElement root = Root(configName);
			XElement row = root?.Elements(section).FirstOrDefault();
			XElement value = row?.Element(key);
			return value != null ? value.Value : defaultValue;
		}

		/// <summary>
		/// The rows of table tableName, or null when the file or the table is missing.
		/// </summary>
		public DataRow[] XMLReadRows(string configName, string tableName)
		{
			XElement root = Root(configName);
			if (root == null)
				return null;
			XElement[] rows = root.Elements(tableName).ToArray();
			if (rows.Length == 0)
				return null;
			DataTable table = new DataTable(tableName);
			foreach (XElement row in rows)
				foreach (XElement cell in row.Elements())
					if (!table.Columns.Contains(cell.Name.LocalName))
						table.Columns.Add(cell.Name.LocalName, typeof(string));
			foreach (XElement row in rows)
			{
				DataRow dataRow = table.NewRow();
				foreach (XElement cell in row.Elements())
					dataRow[cell.Name.LocalName] = cell.Value;
				table.Rows.Add(dataRow);
			}
			return table.Select();
		}
	}
}
