// Stand-in for the platform's component collections (Welririx.Core.Business), written for this project: the rows of a
// component's table that a condition selects, each filled into a component, in key order.
namespace Welririx.Core.Business
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Welririx.Core.Data;

    public class BusinessComponentCollection<T> : IEnumerable where T : BusinessComponent, new()
    {
        private readonly List<T> m_items = new List<T>();

        public int Count { get { return m_items.Count; } }
        public T this[int index] { get { return m_items[index]; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

        /// <summary>Loads the rows that the condition (values @p0, @p1, ...) selects; NoDataFound when there are none.</summary>
        protected Result LoadWhere(string condition, params object[] args)
        {
            m_items.Clear();
            ComponentMap map = ComponentMap.Of(typeof(T));
            foreach (DataRow row in Database.Query("SELECT * FROM " + map.Table + " WHERE " + condition + " ORDER BY " + map.KeyColumn, args).Rows)
            {
                T item = new T();
                item.Fill(row, 0);
                m_items.Add(item);
            }
            return m_items.Count == 0 ? Result.NoDataFound : Result.Success;
        }
    }
}
