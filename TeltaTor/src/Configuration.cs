using System.Data;

namespace TeltaTor
{
	/// <summary>
	/// The dialing-plan rules file written by ExportDialingPlanRules: a data set with the
	/// TWS_Rules_In and TWS_Rules_Out tables, one row per rule, whose columns are the elements
	/// that ImportDialingPlanRules reads back (IdRule, Name, Priority, Pattern, Value).
	/// </summary>
	public class Configuration : DataSet
	{
		public Configuration() : base("Configuration")
		{
			TWS_Rules_In = new TWS_Rules_InDataTable();
			TWS_Rules_Out = new TWS_Rules_OutDataTable();
			Tables.Add(TWS_Rules_In);
			Tables.Add(TWS_Rules_Out);
		}

		public TWS_Rules_InDataTable TWS_Rules_In { get; }

		public TWS_Rules_OutDataTable TWS_Rules_Out { get; }

		public abstract class RulesDataTable : DataTable
		{
			protected RulesDataTable(string tableName) : base(tableName)
			{
				Columns.Add("IdRule", typeof(string));
				Columns.Add("Name", typeof(string));
				Columns.Add("Priority", typeof(int));
				Columns.Add("Pattern", typeof(string));
				Columns.Add("Value", typeof(string));
			}

			protected DataRow AddRulesRow(string idRule, string name, int priority, string pattern, string value)
			{
				return Rows.Add(idRule, name, priority, pattern, value);
			}
		}

		public class TWS_Rules_InDataTable : RulesDataTable
		{
			public TWS_Rules_InDataTable() : base("TWS_Rules_In")
			{
			}

			public DataRow AddTWS_Rules_InRow(string idRule, string name, int priority, string pattern, string value)
			{
				return AddRulesRow(idRule, name, priority, pattern, value);
			}
		}

		public class TWS_Rules_OutDataTable : RulesDataTable
		{
			public TWS_Rules_OutDataTable() : base("TWS_Rules_Out")
			{
			}

			public DataRow AddTWS_Rules_OutRow(string idRule, string name, int priority, string pattern, string value)
			{
				return AddRulesRow(idRule, name, priority, pattern, value);
			}
		}
	}
}
