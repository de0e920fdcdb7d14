// Stand-in for the platform's business-component base, written for this project: components map to tables by
// attributes, and load, add, update, delete, clear and copy through them.
namespace Welririx.Core.Business
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using Welririx.Core.Data;

    /// <summary>The table a component is stored in, and the property that holds its key.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name, string key) { Name = name; Key = key; }
        public string Name { get; private set; }
        public string Key { get; private set; }
    }

    /// <summary>A property stored in a column of the same name, or of the name given.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public ColumnAttribute() { }
        public ColumnAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>
    /// A property that is another component: the column holds the value of the other component's
    /// Target property (its key or its code).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RelationAttribute : Attribute
    {
        public RelationAttribute(string column, string target) { Column = column; Target = target; }
        public string Column { get; private set; }
        public string Target { get; private set; }
    }

    public abstract class BusinessComponent : IComponent
    {
        [ThreadStatic] private static int t_depth;

        protected BusinessComponent()
        {
            // Text starts empty, not null; related components are always there, empty until loaded.
            foreach (var col in Map.Columns.Where(c => c.Property.PropertyType == typeof(string) && c.Property.CanWrite))
                if (col.Property.GetValue(this, null) == null) col.Property.SetValue(this, NullDefault.StringDefault, null);
            if (t_depth > 3) return;
            t_depth++;
            try
            {
                foreach (var rel in Map.Relations)
                    if (rel.Property.CanWrite && rel.Property.GetValue(this, null) == null)
                        rel.Property.SetValue(this, NewPart(rel.Property.PropertyType), null);
            }
            finally { t_depth--; }
        }

        /// <summary>The signed-in user the component was made for.</summary>
        public object CurrentUser { get; set; }

        protected object NewPart(Type type)
        {
            return ServerApplication.NewComponent(type.FullName, CurrentUser);
        }

        internal ComponentMap Map { get { return ComponentMap.Of(GetType()); } }

        /// <summary>Loads the row whose key is the key property's value.</summary>
        public virtual Result LoadByKey()
        {
            object key = Map.KeyProperty.GetValue(this, null);
            Result r = LoadBy(Map.KeyColumn, key);
            if (r.IsNoDataFound) Map.KeyProperty.SetValue(this, key, null);
            return r;
        }

        /// <summary>Loads the component; unless it says otherwise, by its key.</summary>
        public virtual Result Load() { return LoadByKey(); }

        /// <summary>Loads the first row whose column holds the value; an empty component and NoDataFound when none.</summary>
        protected Result LoadBy(string column, object value)
        {
            DataTable dt = Database.Query("SELECT * FROM " + Map.Table + " WHERE " + column + " = @p0", value);
            if (dt.Rows.Count == 0)
            {
                Clear();
                return Result.NoDataFound;
            }
            Fill(dt.Rows[0], 0);
            return Result.Success;
        }

        /// <summary>Sets the mapped properties from a row, and loads the related components.</summary>
        public virtual void Fill(DataRow row, int depth)
        {
            foreach (var col in Map.Columns)
                if (row.Table.Columns.Contains(col.Column) && col.Property.CanWrite)
                    col.Property.SetValue(this, Converter.ChangeType(row[col.Column], col.Property.PropertyType), null);
            foreach (var rel in Map.Relations)
            {
                if (!row.Table.Columns.Contains(rel.Column)) continue;
                BusinessComponent part = rel.Property.GetValue(this, null) as BusinessComponent;
                if (part == null && rel.Property.CanWrite)
                {
                    part = NewPart(rel.Property.PropertyType) as BusinessComponent;
                    rel.Property.SetValue(this, part, null);
                }
                if (part == null) continue;
                part.Clear();
                object v = row[rel.Column];
                if (v == null || v is DBNull || Converter.CastToString(v).Length == 0) continue;
                var target = part.Map.Property(rel.Target);
                target.SetValue(part, Converter.ChangeType(v, target.PropertyType), null);
                if (depth < 3)
                {
                    DataTable dt = Database.Query("SELECT * FROM " + part.Map.Table + " WHERE " + part.Map.ColumnOf(rel.Target) + " = @p0", v);
                    if (dt.Rows.Count > 0) part.Fill(dt.Rows[0], depth + 1);
                }
            }
        }

        private List<object> ColumnValues(out List<string> columns)
        {
            columns = new List<string>();
            var values = new List<object>();
            foreach (var col in Map.Columns.Where(c => c.Column != Map.KeyColumn))
            {
                columns.Add(col.Column);
                values.Add(col.Property.GetValue(this, null));
            }
            foreach (var rel in Map.Relations)
            {
                BusinessComponent part = rel.Property.GetValue(this, null) as BusinessComponent;
                object v = part == null ? null : part.Map.Property(rel.Target).GetValue(part, null);
                if (Converter.CastToString(v).Length == 0 || (v is int && (int)v == 0)) v = null;
                columns.Add(rel.Column);
                values.Add(v);
            }
            return values;
        }

        /// <summary>Inserts the component as a new row and takes the new key.</summary>
        public virtual Result Add()
        {
            List<string> columns;
            var values = ColumnValues(out columns);
            long key = Database.Insert("INSERT INTO " + Map.Table + " (" + string.Join(", ", columns) + ") VALUES ("
                + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")", values.ToArray());
            if (Map.KeyProperty.PropertyType == typeof(int)) Map.KeyProperty.SetValue(this, (int)key, null);
            return Result.Success;
        }

        /// <summary>Writes the component over its row.</summary>
        public virtual Result Update()
        {
            List<string> columns;
            var values = ColumnValues(out columns);
            values.Add(Map.KeyProperty.GetValue(this, null));
            int n = Database.Execute("UPDATE " + Map.Table + " SET " + string.Join(", ", columns.Select((c, i) => c + " = @p" + i))
                + " WHERE " + Map.KeyColumn + " = @p" + columns.Count, values.ToArray());
            return n == 1 ? Result.Success : new Result(this, 1, ResultSeverity.Error, Map.Table + " " + values.Last() + " was not found to update.");
        }

        public virtual Result Delete()
        {
            int n = Database.Execute("DELETE FROM " + Map.Table + " WHERE " + Map.KeyColumn + " = @p0", Map.KeyProperty.GetValue(this, null));
            return n == 1 ? Result.Success : new Result(this, 1, ResultSeverity.Error, Map.Table + " was not found to delete.");
        }

        /// <summary>Empties every mapped property, related components included.</summary>
        public virtual Result Clear()
        {
            foreach (var col in Map.Columns.Where(c => c.Property.CanWrite))
                col.Property.SetValue(this, Converter.ChangeType(null, col.Property.PropertyType), null);
            foreach (var rel in Map.Relations)
            {
                BusinessComponent part = rel.Property.GetValue(this, null) as BusinessComponent;
                if (part != null) part.Clear();
            }
            return Result.Success;
        }

        /// <summary>Copies the mapped properties of another component of the same kind.</summary>
        public virtual Result CopyFrom(object other)
        {
            BusinessComponent source = other as BusinessComponent;
            if (source == null) return new Result(this, 1, ResultSeverity.Error, "Nothing to copy from.");
            foreach (var col in Map.Columns)
            {
                PropertyInfo from = source.Map.Property(col.Property.Name);
                if (from != null && col.Property.CanWrite) col.Property.SetValue(this, from.GetValue(source, null), null);
            }
            foreach (var rel in Map.Relations)
            {
                PropertyInfo from = source.Map.Property(rel.Property.Name);
                BusinessComponent mine = rel.Property.GetValue(this, null) as BusinessComponent;
                if (from != null && mine != null) mine.CopyFrom(from.GetValue(source, null));
            }
            return Result.Success;
        }
    }

    /// <summary>The mapping of one component class, read once from its attributes.</summary>
    internal class ComponentMap
    {
        internal class Mapped
        {
            public PropertyInfo Property;
            public string Column;
            public string Target;
        }

        private static readonly Dictionary<Type, ComponentMap> s_maps = new Dictionary<Type, ComponentMap>();

        public string Table;
        public string KeyColumn;
        public PropertyInfo KeyProperty;
        public List<Mapped> Columns = new List<Mapped>();
        public List<Mapped> Relations = new List<Mapped>();
        private Type m_type;

        public static ComponentMap Of(Type type)
        {
            lock (s_maps)
            {
                ComponentMap map;
                if (s_maps.TryGetValue(type, out map)) return map;
                map = new ComponentMap { m_type = type };
                var table = (TableAttribute)type.GetCustomAttributes(typeof(TableAttribute), true).FirstOrDefault();
                map.Table = table != null ? table.Name : type.Name;
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var col = (ColumnAttribute)p.GetCustomAttributes(typeof(ColumnAttribute), true).FirstOrDefault();
                    if (col != null) map.Columns.Add(new Mapped { Property = p, Column = col.Name ?? p.Name });
                    var rel = (RelationAttribute)p.GetCustomAttributes(typeof(RelationAttribute), true).FirstOrDefault();
                    if (rel != null) map.Relations.Add(new Mapped { Property = p, Column = rel.Column, Target = rel.Target });
                }
                if (table != null)
                {
                    map.KeyProperty = type.GetProperty(table.Key);
                    map.KeyColumn = map.ColumnOf(table.Key);
                }
                s_maps[type] = map;
                return map;
            }
        }

        /// <summary>The mapping of the component whose table or class has that name.</summary>
        public static ComponentMap Named(string name)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
                .Where(c => c.IsClass && !c.IsAbstract && typeof(BusinessComponent).IsAssignableFrom(c))
                .FirstOrDefault(c => c.Name == name || Of(c).Table == name);
            return t == null ? null : Of(t);
        }

        /// <summary>The component class of a property type (an interface maps to its class).</summary>
        public static Type ClassOf(Type type)
        {
            return type.IsInterface ? ServerApplication.ImplementationOf(type) : type;
        }

        public PropertyInfo Property(string name)
        {
            return m_type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>Whether the property shows the component itself through another of its interfaces (Employee.Contact).</summary>
        public bool IsFacet(string property)
        {
            PropertyInfo p = Property(property);
            return p != null && p.PropertyType.IsAssignableFrom(m_type);
        }

        public string ColumnOf(string property)
        {
            var col = Columns.FirstOrDefault(c => c.Property.Name == property);
            return col != null ? col.Column : property;
        }
    }
}
