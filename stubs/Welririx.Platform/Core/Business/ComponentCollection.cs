// Stand-in for the platform's component interfaces and component collections (Welririx.Core.Business), written for
// this project: a collection loads the components of one kind whose rows a condition selects.
namespace Welririx.Core.Business
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Welririx.Core.Data;

    /// <summary>A business component as the platform handles it.</summary>
    public interface IComponent
    {
        Result Load();
        Result Add();
        Result Update();
        Result Delete();
    }

    /// <summary>Components of one kind, in the order they were loaded.</summary>
    public interface IComponentCollection : IEnumerable
    {
        int Count { get; }
    }

    public class ComponentCollection<T> : IComponentCollection, IComponent where T : BusinessComponent, new()
    {
        private readonly List<T> m_items = new List<T>();

        /// <summary>The signed-in user the components are made for.</summary>
        public object CurrentUser { get; set; }
        public int Count { get { return m_items.Count; } }
        public object this[int index] { get { return m_items[index]; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

        /// <summary>A collection of the components whose rows the condition selects (see LoadWhere).</summary>
        public static ComponentCollection<T> Where(object user, string condition, params object[] args)
        {
            var collection = new ComponentCollection<T> { CurrentUser = user };
            collection.LoadWhere(condition, args);
            return collection;
        }

        /// <summary>Loads the components whose rows the condition (and order) selects; its values are @p0, @p1, ...</summary>
        public Result LoadWhere(string condition, params object[] args)
        {
            m_items.Clear();
            foreach (DataRow row in Database.Query("SELECT * FROM " + ComponentMap.Of(typeof(T)).Table + " WHERE " + condition, args).Rows)
            {
                T item = new T { CurrentUser = CurrentUser };
                item.Fill(row, 0);
                m_items.Add(item);
            }
            return m_items.Count == 0 ? Result.NoDataFound : Result.Success;
        }

        /// <summary>Loads every component of the kind; a collection with a filter of its own loads by it.</summary>
        public virtual Result Load() { return LoadWhere("1 = 1"); }

        /// <summary>Adds, or writes over their rows, every loaded component.</summary>
        public virtual Result Add() { return Each(item => item.Add()); }
        public virtual Result Update() { return Each(item => item.Update()); }

        private Result Each(System.Func<T, Result> action)
        {
            Result result = Result.Success;
            foreach (T item in m_items) result += action(item);
            return result;
        }

        /// <summary>Deletes every loaded component.</summary>
        public virtual Result Delete()
        {
            Result result = Each(item => item.Delete());
            m_items.Clear();
            return result;
        }
    }
}
