// Stand-in for the platform's client commands (Welririx.UI.Web.Controls), written for this project: an applet queues
// them on its page, and the page applies them when it renders.
namespace Welririx.UI.Web.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welririx.Core;

    /// <summary>A handler that a control, a message box or a closing child calls with its values.</summary>
    public delegate Result EventDelegate(params object[] args);

    public abstract class Command
    {
    }

    /// <summary>Shows a message next to a control (by its id or decorated name).</summary>
    public class CmdSetValidationMsg : Command
    {
        public CmdSetValidationMsg(string controlId, string message) { ControlID = controlId; Message = message; }
        public string ControlID { get; private set; }
        public string Message { get; private set; }
    }

    /// <summary>Puts the cursor in a control.</summary>
    public class CmdSetFocus : Command
    {
        public CmdSetFocus(string controlId) { ControlID = controlId; }
        public string ControlID { get; private set; }
    }

    /// <summary>A message across the top of the page.</summary>
    public class CmdShowPageMessage : Command
    {
        public CmdShowPageMessage(string message) { Message = message; }
        public string Message { get; private set; }
    }

    /// <summary>A message across the top of the page (the id and the flag say where and how; here it is always on top).</summary>
    public class CmdSetPageLevelMsg : CmdShowPageMessage
    {
        public CmdSetPageLevelMsg(string id, string message, bool show) : base(message) { }
    }

    /// <summary>A message box over the page; its buttons hand their names to the callback.</summary>
    public class CmdShowMessageBox : Command
    {
        public enum MessageBoxType
        {
            Information, Exclamation, Error, Question, Stop, Warning, OK, YesNo, MsgOk, MsgYesNo,
            information = Information, exclamation = Exclamation
        }

        [Flags]
        public enum MessageBoxButton { OK = 1, Yes = 2, No = 4, Cancel = 8 }

        public CmdShowMessageBox(string text, MessageBoxType type, MessageBoxButton buttons)
        {
            Text = text;
            Type = type;
            Buttons = buttons;
        }

        public string Text { get; private set; }
        public MessageBoxType Type { get; private set; }
        public MessageBoxButton Buttons { get; private set; }
        public EventDelegate Callback { get; set; }

        /// <summary>The names of the buttons to show, in order.</summary>
        public IEnumerable<string> ButtonNames
        {
            get
            {
                // A yes/no box always has both buttons, and a box that asks nothing only its "Ok" (the button given is
                // then only the default one).
                bool question = Type == MessageBoxType.YesNo || Type == MessageBoxType.MsgYesNo || Type == MessageBoxType.Question;
                MessageBoxButton b = question ? MessageBoxButton.Yes | MessageBoxButton.No : MessageBoxButton.OK;
                foreach (MessageBoxButton x in new[] { MessageBoxButton.Yes, MessageBoxButton.No, MessageBoxButton.OK })
                    if ((b & x) != 0) yield return x == MessageBoxButton.OK ? "Ok" : x.ToString();
            }
        }
    }

    /// <summary>
    /// The state of a grid: its rows (Data) and the rows selected. A lookup popup hands one back to its opener. A row's
    /// cells are found by data column name, and by the id and the CommonID of the grid's columns.
    /// </summary>
    public class GridState
    {
        public class GridCell
        {
            public object Value { get; set; }
        }

        public class GridRow
        {
            private readonly Dictionary<string, GridCell> m_cells = new Dictionary<string, GridCell>(StringComparer.OrdinalIgnoreCase);

            public Dictionary<string, GridCell> Cells { get { return m_cells; } }
            public object Key { get; set; }
            /// <summary>The row's place in Data.</summary>
            public int Index { get; set; }
        }

        private readonly List<GridRow> m_selected = new List<GridRow>();
        private readonly List<object> m_deleted = new List<object>();
        private readonly List<int> m_selectedIndexes = new List<int>();
        private readonly Dictionary<string, string> m_aliases = new Dictionary<string, string>();
        private System.Data.DataView m_data = new System.Data.DataView(new System.Data.DataTable());
        private string m_keyColumn;

        public List<GridRow> SelectedRows { get { return m_selected; } }
        /// <summary>The key of the row whose delete link the user clicked, for the grid's OnDelete handler.</summary>
        public List<object> DeletedKeys { get { return m_deleted; } }
        public object SelectedKey { get { return m_selected.Count > 0 ? m_selected[0].Key : null; } }

        /// <summary>The rows of the grid.</summary>
        public System.Data.DataView Data { get { return m_data; } }

        /// <summary>Learns the grid's column ids and CommonIDs, so that cells can be found by either.</summary>
        internal void Attach(Grid grid)
        {
            m_keyColumn = grid.KeyColumn;
            foreach (GridColumn c in grid.Columns)
            {
                if (c.ID != null && c.CommonID != null) { m_aliases[c.ID] = c.CommonID; m_aliases[c.CommonID] = c.ID; }
            }
        }

        /// <summary>Whether the applet set the rows (AddData); a grid bound to a collection takes its rows from it only when not.</summary>
        internal bool RowsFromApplet { get; set; }

        /// <summary>Sets the rows (or adds them to the rows there are, when append); the selection is cleared.</summary>
        public Result AddData(System.Data.DataTable data, bool append)
        {
            RowsFromApplet = true;
            if (append && m_data.Table.Columns.Count > 0) m_data.Table.Merge(data);
            else m_data = new System.Data.DataView(data);
            Select(new int[0]);
            return Result.Success;
        }

        public Result AddData(System.Data.DataTable data) { return AddData(data, false); }

        /// <summary>Removes the rows (the columns stay).</summary>
        public Result ClearData()
        {
            m_data.Table.Clear();
            Select(new int[0]);
            return Result.Success;
        }

        /// <summary>Takes the rows again from Data (after its table changed).</summary>
        public Result Refresh(bool keepSelection)
        {
            Select(keepSelection ? m_selectedIndexes.ToArray() : new int[0]);
            return Result.Success;
        }

        public bool IsSelected(int index) { return m_selectedIndexes.Contains(index); }

        /// <summary>Selects the rows at these places in Data.</summary>
        public void Select(IEnumerable<int> indexes)
        {
            var keep = indexes.Where(i => i >= 0 && i < m_data.Count).Distinct().ToList();
            m_selectedIndexes.Clear();
            m_selectedIndexes.AddRange(keep);
            m_selected.Clear();
            foreach (int i in keep) m_selected.Add(Row(i));
        }

        /// <summary>The row at that place in Data, with its cells.</summary>
        public GridRow Row(int index)
        {
            System.Data.DataRowView view = m_data[index];
            var row = new GridRow { Index = index };
            foreach (System.Data.DataColumn col in m_data.Table.Columns)
            {
                var cell = new GridCell { Value = view[col.ColumnName] is DBNull ? null : view[col.ColumnName] };
                row.Cells[col.ColumnName] = cell;
                if (!row.Cells.ContainsKey(col.Caption)) row.Cells[col.Caption] = cell;
                string alias;
                if ((m_aliases.TryGetValue(col.ColumnName, out alias) || m_aliases.TryGetValue(col.Caption, out alias)) && !row.Cells.ContainsKey(alias)) row.Cells[alias] = cell;
            }
            string key = m_keyColumn;
            if (key != null && !row.Cells.ContainsKey(key)) m_aliases.TryGetValue(key, out key);
            row.Key = key != null && row.Cells.ContainsKey(key) ? row.Cells[key].Value : (row.Cells.Count > 0 ? row.Cells.Values.First().Value : null);
            return row;
        }
    }
}
