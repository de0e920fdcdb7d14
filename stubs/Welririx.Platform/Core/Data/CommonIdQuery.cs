// Stand-in for the platform's query layer, written for this project: WHERE operations on CommonID paths
// ("Payment.PaymentBatch.BatchStatus"), turned into parameterised SQL through the components' table mapping.
namespace Welririx.Core.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using Welririx.Core.Business;

    public enum ComparisonOperator { Equals, Equal = Equals, NotEquals, Like, GreaterThan, GreaterThanOrEquals, LessThan, LessThanOrEquals }

    public enum Concatinator { And, Or }

    /// <summary>WHERE operations, joined with AND (a nested group joins with its own outer concatinator).</summary>
    public class DBOperativeCollection : List<object>
    {
    }

    /// <summary>One condition on a CommonID path.</summary>
    public class IDOperativeByCommonID
    {
        public IDOperativeByCommonID(string productFamily, string commonId, ComparisonOperator op, object value)
        {
            ProductFamily = productFamily;
            CommonID = commonId;
            Operator = op;
            Value = value;
        }

        public string ProductFamily { get; private set; }
        public string CommonID { get; private set; }
        public ComparisonOperator Operator { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>A parenthesised group: Inner joins its members, Outer joins the group to what comes before it.</summary>
    public class IDOpNestCollection
    {
        public IDOpNestCollection(DBOperativeCollection members, Concatinator inner, Concatinator outer)
        {
            Members = members;
            Inner = inner;
            Outer = outer;
        }

        public DBOperativeCollection Members { get; private set; }
        public Concatinator Inner { get; private set; }
        public Concatinator Outer { get; private set; }
    }

    /// <summary>A SELECT over a root component's table, joining related tables as the CommonID paths need them.</summary>
    public class CommonIdQuery
    {
        private readonly ComponentMap m_root;
        private readonly string m_rootName;
        private readonly StringBuilder m_from = new StringBuilder();
        private readonly Dictionary<string, string> m_aliases = new Dictionary<string, string>();
        private readonly List<object> m_args = new List<object>();

        public CommonIdQuery(string rootComponent)
        {
            m_rootName = rootComponent;
            m_root = ComponentMap.Named(rootComponent);
            if (m_root == null) throw new ArgumentException("No component is named " + rootComponent);
            m_from.Append(m_root.Table + " t0");
            m_aliases[rootComponent] = "t0";
        }

        /// <summary>The SQL column of a CommonID path, joining the tables on the way.</summary>
        public string Column(string commonId)
        {
            Type type;
            return Column(commonId, out type);
        }

        private string Column(string commonId, out Type type)
        {
            string[] parts = commonId.Split('.');
            if (parts[0] != m_rootName) throw new ArgumentException(commonId + " does not start at " + m_rootName);
            ComponentMap map = m_root;
            string alias = "t0", path = parts[0];
            for (int i = 1; i < parts.Length - 1; i++)
            {
                var rel = map.Relations.FirstOrDefault(r => r.Property.Name == parts[i]);
                if (rel == null && map.IsFacet(parts[i])) continue;
                if (rel == null) throw new ArgumentException(commonId + ": " + parts[i] + " is no related component");
                ComponentMap next = ComponentMap.Of(ComponentMap.ClassOf(rel.Property.PropertyType));
                path += "." + parts[i];
                string nextAlias;
                if (!m_aliases.TryGetValue(path, out nextAlias))
                {
                    nextAlias = "t" + m_aliases.Count;
                    m_aliases[path] = nextAlias;
                    m_from.Append(" LEFT JOIN " + next.Table + " " + nextAlias + " ON " + alias + "." + rel.Column + " = " + nextAlias + "." + next.ColumnOf(rel.Target));
                }
                map = next;
                alias = nextAlias;
            }
            string last = parts[parts.Length - 1];
            var col = map.Columns.FirstOrDefault(c => c.Property.Name == last) ?? map.Columns.FirstOrDefault(c => c.Column == last);
            var fk = map.Relations.FirstOrDefault(r => r.Column == last || r.Property.Name == last);
            if (col == null && fk == null) throw new ArgumentException(commonId + ": " + last + " is not stored");
            type = col != null ? col.Property.PropertyType : null;
            return alias + "." + (col != null ? col.Column : fk.Column);
        }

        /// <summary>The condition of the operations, with their values as parameters.</summary>
        public string Where(IEnumerable<object> ops, Concatinator join = Concatinator.And)
        {
            var sb = new StringBuilder();
            foreach (object op in ops)
            {
                string part;
                Concatinator with = join;
                var nest = op as IDOpNestCollection;
                if (nest != null)
                {
                    part = Where(nest.Members, nest.Inner);
                    with = nest.Outer;
                }
                else part = Condition((IDOperativeByCommonID)op);
                if (part.Length == 0) continue;
                if (sb.Length > 0) sb.Append(with == Concatinator.Or ? " OR " : " AND ");
                sb.Append("(" + part + ")");
            }
            return sb.ToString();
        }

        private string Condition(IDOperativeByCommonID op)
        {
            Type type;
            string column = Column(op.CommonID, out type);
            object v = op.Value is char ? op.Value.ToString() : op.Value;
            // A letter equal to an enum stored by its name (a pending state) matches the names it begins.
            bool letter = op.Value is char && type != null && type.IsEnum && op.Operator == ComparisonOperator.Equals;
            m_args.Add(letter ? v + "%" : v);
            string p = "@p" + (m_args.Count - 1);
            if (letter) return column + " LIKE " + p;
            switch (op.Operator)
            {
                case ComparisonOperator.Like: return column + " LIKE " + p;
                case ComparisonOperator.NotEquals: return column + " <> " + p;
                case ComparisonOperator.GreaterThan: return column + " > " + p;
                case ComparisonOperator.GreaterThanOrEquals: return column + " >= " + p;
                case ComparisonOperator.LessThan: return column + " < " + p;
                case ComparisonOperator.LessThanOrEquals: return column + " <= " + p;
                default: return column + " = " + p;
            }
        }

        /// <summary>
        /// The rows whose CommonID paths meet the operations. A column is named as its table column (the CommonID when
        /// two would share a name), and its Caption is the CommonID.
        /// </summary>
        public DataTable Select(IEnumerable<string> commonIds, IEnumerable<object> ops)
        {
            var ids = commonIds.Distinct().ToList();
            var columns = ids.Select(Column).ToList();
            string where = Where(ops);
            var names = new List<string>();
            for (int i = 0; i < ids.Count; i++)
            {
                string name = columns[i].Substring(columns[i].IndexOf('.') + 1);
                names.Add(names.Contains(name, StringComparer.OrdinalIgnoreCase) ? ids[i] : name);
            }
            string sql = "SELECT " + string.Join(", ", columns.Select((c, i) => c + " AS \"" + names[i] + "\"")) + " FROM " + m_from
                + (where.Length > 0 ? " WHERE " + where : "") + " ORDER BY t0." + m_root.KeyColumn;
            DataTable data = Database.Query(sql, m_args.ToArray());
            for (int i = 0; i < ids.Count; i++) data.Columns[names[i]].Caption = ids[i];
            return data;
        }
    }
}
