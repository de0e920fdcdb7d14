// Stand-in for the platform's server controls (Welririx.UI.Web.Controls), written for this project: plain HTML,
// each control bound by CommonID ("Payment.Resolution.Code": CompList id, then a property path) or holding its
// value in the applet's VContext.ControlValues under its decorated name (its ClientID).
namespace Welririx.UI.Web.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Welririx.Core;

    /// <summary>Base of the input controls.</summary>
    public abstract class FieldControl : WebControl
    {
        protected FieldControl() : base(HtmlTextWriterTag.Span) { }

        /// <summary>The component property the control shows and edits: CompList id, then the property path.</summary>
        public string CommonID { get; set; }
        /// <summary>The CommonID that a search page filters on with the control's value.</summary>
        public string SearchID { get; set; }
        /// <summary>The CompList id, when it is not the first part of CommonID.</summary>
        public string Bind { get; set; }
        public string LabelText { get { return ViewState["LabelText"] as string; } set { ViewState["LabelText"] = value; } }
        public bool LabelAboveEditArea { get; set; }
        public bool Required { get { return ViewState["Required"] is bool ? (bool)ViewState["Required"] : false; } set { ViewState["Required"] = value; } }
        public bool ReadOnly { get { return ViewState["ReadOnly"] is bool ? (bool)ViewState["ReadOnly"] : false; } set { ViewState["ReadOnly"] = value; } }
        /// <summary>Kept in the view state, so that what the applet sets stays for the view's later requests.</summary>
        public override bool Enabled { get { return ViewState["Enabled"] is bool ? (bool)ViewState["Enabled"] : true; } set { ViewState["Enabled"] = value; } }
        /// <summary>Applet method run when the value changes.</summary>
        public string OnChange { get; set; }
        public string ValidationMessage { get; set; }
        /// <summary>The value shown, set by the page before it renders.</summary>
        public object Value { get; set; }

        public string DecoratedName { get { return ClientID; } }
        public bool IsBound { get { return !string.IsNullOrEmpty(CommonID); } }

        /// <summary>The control's value object (a grid's or a tree's state), kept among the applet's control values.</summary>
        protected T KeptValue<T>() where T : class, new()
        {
            T state = Value as T;
            Page page = base.Page as Page;
            if (state == null && page != null && page.Applet != null) state = page.Applet.VContext.ControlValues[DecoratedName] as T;
            if (state == null) state = new T();
            Value = state;
            if (page != null && page.Applet != null) page.Applet.VContext.ControlValues[DecoratedName] = state;
            return state;
        }

        /// <summary>The value the browser posted for the control, or null when the form had none.</summary>
        public virtual object ReadPosted(HttpRequest request)
        {
            return request.Form[DecoratedName];
        }

        public virtual string Display(object value)
        {
            return Converter.CastToString(value);
        }

        protected void RenderLabel(HtmlTextWriter w)
        {
            if (string.IsNullOrEmpty(LabelText)) return;
            w.Write("<label for=\"" + DecoratedName + "\">" + HttpUtility.HtmlEncode(LabelText) + "</label>");
            w.Write(LabelAboveEditArea ? "<br/>" : " ");
        }

        protected string ChangeScript
        {
            get { return string.IsNullOrEmpty(OnChange) ? "" : " onchange=\"wx.raise('" + OnChange + "','" + ID + "')\""; }
        }

        protected void RenderValidation(HtmlTextWriter w)
        {
            if (!string.IsNullOrEmpty(ValidationMessage))
                w.Write(" <span class=\"wx-validation\" id=\"" + DecoratedName + "_msg\">! " + HttpUtility.HtmlEncode(ValidationMessage) + "</span>");
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "wx-field");
        }
    }

    public class EditBox : FieldControl
    {
        public enum TextFormats { Text, Money, Number, Date, DateTime }

        public string Text { get { return Converter.CastToString(Value); } set { Value = value; } }
        public bool MultiLine { get { return ViewState["MultiLine"] is bool ? (bool)ViewState["MultiLine"] : false; } set { ViewState["MultiLine"] = value; } }
        public TextFormats TextFormat { get; set; }
        /// <summary>Applet method run by the "..." button beside the box (a lookup popup).</summary>
        public string OnPopup { get { return ViewState["OnPopup"] as string; } set { ViewState["OnPopup"] = value; } }
        public int MaxLength { get; set; }

        public override string Display(object value)
        {
            if (value is decimal || value is double)
            {
                decimal d = Converter.CastToDecimal(value);
                return TextFormat == TextFormats.Money || value is decimal ? d.ToString("0.00", CultureInfo.InvariantCulture) : d.ToString(CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                if (d == NullDefault.DateTimeDefault) return NullDefault.StringDefault;
                return TextFormat == TextFormats.Date || d.TimeOfDay == TimeSpan.Zero
                    ? d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) : d.ToString("MM/dd/yyyy hh:mm tt", CultureInfo.InvariantCulture);
            }
            return base.Display(value);
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            RenderLabel(w);
            string common = " name=\"" + DecoratedName + "\" id=\"" + DecoratedName + "\"" + (ReadOnly ? " readonly=\"readonly\"" : "")
                + (Enabled ? "" : " disabled=\"disabled\"") + ChangeScript;
            string text = HttpUtility.HtmlEncode(Display(Value));
            if (MultiLine) w.Write("<textarea rows=\"3\"" + common + ">" + text + "</textarea>");
            else w.Write("<input type=\"text\"" + common + " value=\"" + text + "\"" + (MaxLength > 0 ? " maxlength=\"" + MaxLength + "\"" : "") + "/>");
            if (!string.IsNullOrEmpty(OnPopup) && Enabled)
                w.Write("<button type=\"button\" class=\"wx-popup\" id=\"" + DecoratedName + "_popup\" onclick=\"wx.raise('" + OnPopup + "','" + ID + "')\">...</button>");
            RenderValidation(w);
        }
    }

    public class Label : FieldControl
    {
        public string Text { get { return Converter.CastToString(Value); } set { Value = value; } }
        /// <summary>Applet method that a click on the label runs (the label shows as a link).</summary>
        public string InfoViewer { get; set; }

        public override object ReadPosted(HttpRequest request) { return null; }

        protected override void RenderContents(HtmlTextWriter w)
        {
            RenderLabel(w);
            string text = HttpUtility.HtmlEncode(Display(Value));
            if (string.IsNullOrEmpty(InfoViewer)) w.Write("<span id=\"" + DecoratedName + "\">" + text + "</span>");
            else w.Write("<a href=\"#\" id=\"" + DecoratedName + "\" onclick=\"wx.raise('" + InfoViewer + "','" + ID + "');return false;\">" + text + "</a>");
        }
    }

    public class CheckBox : FieldControl
    {
        public bool Checked { get { return Converter.CastToBool(Value); } set { Value = value; } }
        public string Text { get; set; }

        public override object ReadPosted(HttpRequest request)
        {
            return Converter.StringToBoolean(request.Form[DecoratedName]);
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            w.Write("<input type=\"checkbox\" name=\"" + DecoratedName + "\" id=\"" + DecoratedName + "\" value=\"true\""
                + (Converter.CastToBool(Value) ? " checked=\"checked\"" : "") + (Enabled && !ReadOnly ? "" : " disabled=\"disabled\"") + ChangeScript + "/>");
            w.Write(" <label for=\"" + DecoratedName + "\">" + HttpUtility.HtmlEncode(Text ?? LabelText) + "</label>");
            RenderValidation(w);
        }
    }

    public class DropDownItem
    {
        public DropDownItem(string text, string value, string description)
        {
            Text = text;
            Value = value;
            Description = description;
        }

        public string Text { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }

    public class DropDownBox : FieldControl
    {
        /// <summary>The items; kept in view state, so items the applet adds stay for the view's later requests.</summary>
        public List<DropDownItem> Items
        {
            get
            {
                var items = ViewState["Items"] as List<DropDownItem>;
                if (items == null) ViewState["Items"] = items = new List<DropDownItem>();
                ViewState.SetItemDirty("Items", true);
                return items;
            }
        }

        public string SelectedValue { get { return Converter.CastToString(Value); } set { Value = value; } }

        protected override void RenderContents(HtmlTextWriter w)
        {
            RenderLabel(w);
            w.Write("<select name=\"" + DecoratedName + "\" id=\"" + DecoratedName + "\"" + (Enabled && !ReadOnly ? "" : " disabled=\"disabled\"") + ChangeScript + ">");
            string selected = Display(Value);
            foreach (DropDownItem item in Items)
                w.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(item.Value) + "\"" + (item.Value == selected ? " selected=\"selected\"" : "") + ">"
                    + HttpUtility.HtmlEncode(item.Text) + "</option>");
            w.Write("</select>");
            RenderValidation(w);
        }
    }

    /// <summary>A button that runs an applet method (OnClick), or the page's own Close, Clear or Print.</summary>
    public class Button : WebControl
    {
        public Button() : base(HtmlTextWriterTag.Button) { }

        public string Text { get { return ViewState["Text"] as string; } set { ViewState["Text"] = value; } }
        public string OnClick { get { return ViewState["OnClick"] as string; } set { ViewState["OnClick"] = value; } }
        public bool ValidatesPageControls { get { return ViewState["ValidatesPageControls"] is bool ? (bool)ViewState["ValidatesPageControls"] : false; } set { ViewState["ValidatesPageControls"] = value; } }

        protected override void AddAttributesToRender(HtmlTextWriter w)
        {
            w.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            w.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (!Enabled) w.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            if (OnClick == "Print") w.AddAttribute(HtmlTextWriterAttribute.Onclick, "window.print()");
            else if (!string.IsNullOrEmpty(OnClick)) w.AddAttribute(HtmlTextWriterAttribute.Onclick, "wx.raise('" + OnClick + "','" + ID + "')");
            if (string.IsNullOrEmpty(Text)) w.AddStyleAttribute("visibility", "hidden");
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            w.Write(HttpUtility.HtmlEncode(Text ?? ""));
        }
    }

    /// <summary>A titled frame around other controls.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class GroupArea : WebControl
    {
        private PositionedControlCollection m_positioned;

        public GroupArea() : base(HtmlTextWriterTag.Fieldset) { }

        public string Title { get { return ViewState["Title"] as string; } set { ViewState["Title"] = value; } }
        public bool FollowsRightEdge { get; set; }
        public bool FollowsBottomEdge { get; set; }

        /// <summary>Children placed by column and row.</summary>
        public PositionedControlCollection PositionedControls { get { return m_positioned ?? (m_positioned = new PositionedControlCollection(this)); } }

        protected override void RenderContents(HtmlTextWriter w)
        {
            if (!string.IsNullOrEmpty(Title)) w.Write("<legend>" + HttpUtility.HtmlEncode(Title) + "</legend>");
            base.RenderContents(w);
        }
    }

    public class PositionedControlCollection
    {
        private readonly Control m_owner;
        private int m_rows;

        public PositionedControlCollection(Control owner) { m_owner = owner; }

        public int RowCount { get { return m_rows; } }

        public void AddAtPosition(Control control, int column, int row)
        {
            m_owner.Controls.Add(control);
            m_rows = Math.Max(m_rows, row + 1);
        }
    }

    /// <summary>A row of buttons.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class NavigationBar : WebControl
    {
        public NavigationBar() : base(HtmlTextWriterTag.Div) { }

        protected override void AddAttributesToRender(HtmlTextWriter w)
        {
            w.AddAttribute(HtmlTextWriterAttribute.Class, "wx-nav");
        }

        protected override void AddParsedSubObject(object obj)
        {
            // Only the buttons count; the white space between them in the markup is dropped.
            if (obj is Control && !(obj is LiteralControl)) base.AddParsedSubObject(obj);
        }
    }

    /// <summary>A place in the page into which the applet swaps a user control (.ascx).</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class UserControlContainer : WebControl
    {
        public UserControlContainer() : base(HtmlTextWriterTag.Div) { }

        /// <summary>The user control shown now.</summary>
        public string Url { get; internal set; }
    }

    /// <summary>A line of text whose {0}, {1}, ... are filled by its child labels.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class TextTemplate : WebControl
    {
        public TextTemplate() : base(HtmlTextWriterTag.Div) { }

        public string Format { get; set; }
        public bool ShowBullet { get; set; }

        protected override void RenderContents(HtmlTextWriter w)
        {
            var parts = Controls.Cast<Control>().Select(c =>
            {
                var sw = new System.IO.StringWriter();
                c.RenderControl(new HtmlTextWriter(sw));
                return (object)sw.ToString();
            }).ToArray();
            if (ShowBullet) w.Write("&bull; ");
            try { w.Write(string.Format(Format ?? "", parts)); }
            catch (FormatException) { w.Write(string.Join(" ", parts)); }
        }
    }

    public class RadioButton : FieldControl
    {
        public string Text { get; set; }
        public string GroupName { get; set; }
        /// <summary>What the button posts when it is chosen; its id when not given.</summary>
        public string ItemValue { get; set; }
        public bool Checked { get { return Converter.CastToBool(Value); } set { Value = value; } }

        public override object ReadPosted(HttpRequest request)
        {
            return request.Form[GroupName ?? DecoratedName] == (ItemValue ?? ID);
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            w.Write("<input type=\"radio\" name=\"" + (GroupName ?? DecoratedName) + "\" id=\"" + DecoratedName + "\" value=\"" + HttpUtility.HtmlAttributeEncode(ItemValue ?? ID) + "\""
                + (Checked ? " checked=\"checked\"" : "") + ChangeScript + "/> <label for=\"" + DecoratedName + "\">" + HttpUtility.HtmlEncode(Text) + "</label>");
        }
    }

    /// <summary>A set of radio buttons (its items, and the RadioButtons inside it) that posts the value of the chosen one.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class RadioButtonArray : FieldControl
    {
        private readonly List<DropDownItem> m_items = new List<DropDownItem>();
        public List<DropDownItem> Items { get { return m_items; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            foreach (RadioButton b in Controls.OfType<RadioButton>()) b.GroupName = DecoratedName;
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            RenderLabel(w);
            string selected = Display(Value);
            foreach (DropDownItem item in m_items)
                w.Write("<label><input type=\"radio\" name=\"" + DecoratedName + "\" value=\"" + HttpUtility.HtmlAttributeEncode(item.Value) + "\""
                    + (item.Value == selected ? " checked=\"checked\"" : "") + ChangeScript + "/> " + HttpUtility.HtmlEncode(item.Text) + "</label> ");
            base.RenderContents(w);
        }
    }

    /// <summary>A from/to pair of boxes for a search on one CommonID.</summary>
    public class SearchRange : FieldControl
    {
        public EditBox.TextFormats TextFormat { get; set; }

        public override object ReadPosted(HttpRequest request)
        {
            string from = request.Form[DecoratedName + "_from"], to = request.Form[DecoratedName + "_to"];
            return from == null && to == null ? null : new[] { from ?? "", to ?? "" };
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            string[] v = Value as string[] ?? new[] { "", "" };
            RenderLabel(w);
            w.Write("<input type=\"text\" name=\"" + DecoratedName + "_from\" id=\"" + DecoratedName + "_from\" value=\"" + HttpUtility.HtmlAttributeEncode(v[0]) + "\"/> to ");
            w.Write("<input type=\"text\" name=\"" + DecoratedName + "_to\" id=\"" + DecoratedName + "_to\" value=\"" + HttpUtility.HtmlAttributeEncode(v[1]) + "\"/>");
        }
    }

    /// <summary>A column of a Grid: a cell of each row, found in the data by the column's id or its CommonID.</summary>
    public class GridColumn : WebControl
    {
        public string Header { get { return ViewState["Header"] as string; } set { ViewState["Header"] = value; } }
        public string CommonID { get; set; }
        public bool HideAlways { get { return ViewState["HideAlways"] is bool ? (bool)ViewState["HideAlways"] : false; } set { ViewState["HideAlways"] = value; } }
        public EditBox.TextFormats TextFormat { get; set; }
        public int Decimals { get; set; }
        /// <summary>Applet method that a click on the cell runs, with the cell of ZoomValueColumn (or its own) as argument.</summary>
        public string ZoomHandler { get; set; }
        public string ZoomValueColumn { get; set; }
        public string ZoomApplet { get; set; }
        public string Description { get; set; }

        /// <summary>The data column that holds this column's cells.</summary>
        public string DataColumn(System.Data.DataTable table)
        {
            if (table == null) return null;
            if (ID != null && table.Columns.Contains(ID)) return ID;
            if (CommonID != null && table.Columns.Contains(CommonID)) return CommonID;
            var byCaption = table.Columns.Cast<System.Data.DataColumn>().FirstOrDefault(c => c.Caption == CommonID);
            return byCaption == null ? null : byCaption.ColumnName;
        }

        public string Display(object value)
        {
            if (value is DBNull || value == null) return "";
            if (TextFormat == EditBox.TextFormats.Money) return Converter.CastToDecimal(value).ToString("0.00", CultureInfo.InvariantCulture);
            return new EditBox { TextFormat = TextFormat }.Display(value);
        }
    }

    /// <summary>The columns of a Grid by id.</summary>
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly Control m_grid;
        internal GridColumnCollection(Control grid) { m_grid = grid; }

        public GridColumn this[string id] { get { return this.FirstOrDefault(c => c.ID == id); } }

        public IEnumerator<GridColumn> GetEnumerator() { return m_grid.Controls.OfType<GridColumn>().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A table of rows. Its value is a GridState: the rows (AddData) and the rows the user selected (a radio button,
    /// or check boxes when MultiSelect). The state stays in the applet between requests.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public class Grid : FieldControl
    {
        public string Title { get { return ViewState["Title"] as string; } set { ViewState["Title"] = value; } }
        public string KeyColumn { get; set; }
        public bool CanAdd { get; set; }
        public bool CanEdit { get; set; }
        public bool CanDelete { get; set; }
        public bool MultiSelect { get; set; }
        public bool FollowsRightEdge { get; set; }
        public bool FollowsBottomEdge { get; set; }
        /// <summary>Applet method that a double click on a row runs.</summary>
        public string OnSelect { get; set; }
        /// <summary>Applet method that a row's delete link runs (CanDelete), with the row's key in GridState.DeletedKeys.</summary>
        public string OnDelete { get; set; }

        public GridColumnCollection Columns { get { return new GridColumnCollection(this); } }

        /// <summary>The grid's state, kept among the applet's control values.</summary>
        public GridState State
        {
            get
            {
                GridState state = KeptValue<GridState>();
                state.Attach(this);
                return state;
            }
        }

        public Result AddData(System.Data.DataTable data, bool append)
        {
            return State.AddData(data, append);
        }

        public Result AddData(System.Data.DataTable data)
        {
            return AddData(data, false);
        }

        public override object ReadPosted(HttpRequest request)
        {
            string[] picked = request.Form.GetValues(DecoratedName) ?? new string[0];
            GridState state = State;
            state.Select(picked.Select(Converter.CastToInt));
            state.DeletedKeys.Clear();
            if (CanDelete && request.Form["__wxHandler"] == OnDelete && request.Form["__wxSource"] == ID) state.DeletedKeys.Add(request.Form["__wxArg"]);
            return state;
        }

        /// <summary>
        /// A grid that names a collection of its applet (Bind, with no CommonID of its own) shows its components: a
        /// row each, a cell each for the columns, by the path of the column's CommonID after its first part; rows that
        /// the applet added (AddData) are shown instead.
        /// </summary>
        private void TakeRowsFromCollection(GridState state)
        {
            Page page = base.Page as Page;
            var items = page == null || IsBound || string.IsNullOrEmpty(Bind) || state.RowsFromApplet ? null : page.Applet.CompList.GetByID(Bind) as System.Collections.IEnumerable;
            if (items == null) return;
            var columns = Columns.Where(c => c.ID != null && c.CommonID != null).ToList();
            var table = new System.Data.DataTable();
            foreach (GridColumn c in columns) table.Columns.Add(c.ID, typeof(object));
            foreach (object item in items)
                table.Rows.Add(columns.Select(c => PathValue(item, c.CommonID)).ToArray());
            state.AddData(table);
            state.RowsFromApplet = false;
        }

        private static object PathValue(object o, string commonId)
        {
            foreach (string name in commonId.Split('.').Skip(1))
            {
                System.Reflection.PropertyInfo p = o == null ? null : o.GetType().GetProperty(name);
                o = p == null ? null : p.GetValue(o, null);
            }
            return o;
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            GridState state = State;
            TakeRowsFromCollection(state);
            bool deletable = CanDelete && !string.IsNullOrEmpty(OnDelete);
            var columns = Columns.Where(c => !c.HideAlways && c.Visible).ToList();
            if (!string.IsNullOrEmpty(Title)) w.Write("<div class=\"wx-grid-title\">" + HttpUtility.HtmlEncode(Title) + "</div>");
            w.Write("<table class=\"wx-grid\" id=\"" + DecoratedName + "\" border=\"1\" cellspacing=\"0\"><tr><th></th>");
            foreach (GridColumn c in columns) w.Write("<th>" + HttpUtility.HtmlEncode(c.Header) + "</th>");
            w.Write(deletable ? "<th></th></tr>" : "</tr>");
            System.Data.DataTable table = state.Data.Table;
            for (int i = 0; i < state.Data.Count; i++)
            {
                System.Data.DataRowView row = state.Data[i];
                bool selected = state.IsSelected(i);
                // A double click or a zoom acts on its own row, so it selects that row first.
                string pick = "document.getElementById('" + DecoratedName + "_" + i + "').checked=true;";
                w.Write("<tr" + (string.IsNullOrEmpty(OnSelect) ? "" : " ondblclick=\"" + pick + "wx.raise('" + OnSelect + "','" + ID + "','" + i + "')\"") + "><td>");
                w.Write("<input type=\"" + (MultiSelect ? "checkbox" : "radio") + "\" name=\"" + DecoratedName + "\" id=\"" + DecoratedName + "_" + i + "\" value=\"" + i + "\""
                    + (selected ? " checked=\"checked\"" : "") + "/></td>");
                foreach (GridColumn c in columns)
                {
                    string col = c.DataColumn(table);
                    string text = HttpUtility.HtmlEncode(col == null ? "" : c.Display(row[col]));
                    if (!string.IsNullOrEmpty(c.ZoomHandler) && text.Length > 0)
                    {
                        GridColumn valueColumn = Columns[c.ZoomValueColumn] ?? c;
                        string vcol = valueColumn.DataColumn(table);
                        string arg = vcol == null ? "" : Converter.CastToString(row[vcol]);
                        text = "<a href=\"#\" class=\"wx-zoom\" onclick=\"" + pick + "wx.raise('" + c.ZoomHandler + "','" + ID + "','" + HttpUtility.JavaScriptStringEncode(arg) + "');return false;\">" + text + "</a>";
                    }
                    w.Write("<td>" + text + "</td>");
                }
                if (deletable)
                    w.Write("<td><a href=\"#\" class=\"wx-delete\" onclick=\"wx.raise('" + OnDelete + "','" + ID + "','"
                        + HttpUtility.JavaScriptStringEncode(Converter.CastToString(state.Row(i).Key)) + "');return false;\">Delete</a></td>");
                w.Write("</tr>");
            }
            w.Write("</table>");
            RenderValidation(w);
        }
    }
}
