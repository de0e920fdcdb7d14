// Stand-in for the platform's client commands (Welririx.UI.Web.Controls), written for this project: an applet queues
// them on its page, and the page applies them when it renders.
namespace Welririx.UI.Web.Controls
{
    using System;
    using System.Collections.Generic;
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
                MessageBoxButton b = Buttons;
                if (b == 0) b = Type == MessageBoxType.YesNo || Type == MessageBoxType.MsgYesNo || Type == MessageBoxType.Question
                    ? MessageBoxButton.Yes | MessageBoxButton.No : MessageBoxButton.OK;
                foreach (MessageBoxButton x in new[] { MessageBoxButton.Yes, MessageBoxButton.No, MessageBoxButton.OK, MessageBoxButton.Cancel })
                    if ((b & x) != 0) yield return x.ToString();
            }
        }
    }

    /// <summary>What a grid (or a lookup popup) hands back: the selected rows and the key of the first.</summary>
    public class GridState
    {
        public class GridCell
        {
            public object Value { get; set; }
        }

        public class GridRow
        {
            private readonly Dictionary<string, GridCell> m_cells = new Dictionary<string, GridCell>(StringComparer.OrdinalIgnoreCase);

            /// <summary>A cell by the CommonID of its column; an empty cell when the row has none.</summary>
            public Dictionary<string, GridCell> Cells { get { return m_cells; } }
            public object Key { get; set; }
        }

        private readonly List<GridRow> m_selected = new List<GridRow>();

        public List<GridRow> SelectedRows { get { return m_selected; } }
        public object SelectedKey { get { return m_selected.Count > 0 ? m_selected[0].Key : null; } }
    }
}
