// Stand-in for the platform's runtime control builder (DynamicGUI), written for this project: it adds group areas,
// text templates, labels and links, edit boxes and grids with their columns to a group area of the page, each one
// under the current parent.
namespace Welririx.Billing.UI.Controls
{
    using System.Web.UI;
    using Welririx.Core;
    using Welririx.UI.Web.Controls;

    public class DynamicGUI
    {
        public enum ControlAlignment { Left, Right }
        public enum ControlIndentation { x1 = 1, x2 = 2 }

        private readonly GroupArea m_main;
        private Control m_parent;

        public DynamicGUI(GroupArea p_gaMain)
        {
            m_main = p_gaMain;
            m_parent = p_gaMain;
        }

        public void SetToDefaultParent() { m_parent = m_main; }

        /// <summary>The control of that id under the main area becomes the parent; an id not there leaves the parent as it is.</summary>
        public void SetParent(string p_sID)
        {
            Control c = Find(m_main, p_sID);
            if (c != null) m_parent = c;
        }

        private static Control Find(Control root, string id)
        {
            foreach (Control c in root.Controls)
            {
                if (c.ID == id) return c;
                Control d = Find(c, id);
                if (d != null) return d;
            }
            return null;
        }

        private Result Add(Control c)
        {
            m_parent.Controls.Add(c);
            return Result.Success;
        }

        public Result AddGroupArea(GroupArea p_ga) { return Add(p_ga); }

        public Result AddGroupArea(string p_sID, string p_sTitle, string p_sIcon) { return Add(new GroupArea { ID = p_sID, Title = p_sTitle }); }

        /// <summary>A line whose {0}, {1}, ... are filled by the labels added under it, in order.</summary>
        public Result AddTextTemplate(string p_sID, string p_sFormat, int p_nWidth, bool p_bShowBullet, string p_sBulletImage)
        {
            return Add(new TextTemplate { ID = p_sID, Format = p_sFormat, ShowBullet = p_bShowBullet });
        }

        public Result AddTextTemplate(string p_sID, string p_sFormat, int p_nWidth, bool p_bShowBullet)
        {
            return AddTextTemplate(p_sID, p_sFormat, p_nWidth, p_bShowBullet, NullDefault.StringDefault);
        }

        /// <summary>A line of one plain-text label, indented; the parent stays as it is.</summary>
        public Result AddTextTemplateAndLabel(string p_sTemplateID, string p_sLabelID, string p_sText, int p_nWidth, ControlIndentation p_eIndent)
        {
            var tt = new TextTemplate { ID = p_sTemplateID, Format = "{0}", ShowBullet = true };
            tt.Style["margin-left"] = (int)p_eIndent * 1.5 + "em";
            tt.Controls.Add(new LinkLabel { ID = p_sLabelID, Text = p_sText });
            return Add(tt);
        }

        public Result AddTextTemplateAndLabel(string p_sTemplateID, string p_sLabelID, string p_sText, int p_nWidth)
        {
            return AddTextTemplateAndLabel(p_sTemplateID, p_sLabelID, p_sText, p_nWidth, ControlIndentation.x1);
        }

        public Result AddLabel(string p_sID, string p_sText) { return AddLabel(p_sID, p_sText, NullDefault.StringDefault, false); }

        /// <summary>A label (p_bHtml: its text is markup); with a handler it is a link that runs that applet method.</summary>
        public Result AddLabel(string p_sID, string p_sText, string p_sHandler, bool p_bHtml)
        {
            return AddLabel(p_sID, p_sText, p_sHandler, p_bHtml, ControlAlignment.Left, false, 0, NullDefault.StringDefault);
        }

        public Result AddLabel(string p_sID, string p_sText, string p_sHandler, bool p_bHtml, ControlAlignment p_eAlign, bool p_bNewLine)
        {
            return AddLabel(p_sID, p_sText, p_sHandler, p_bHtml, p_eAlign, p_bNewLine, 0, NullDefault.StringDefault);
        }

        public Result AddLabel(string p_sID, string p_sText, string p_sHandler, bool p_bHtml, ControlAlignment p_eAlign, bool p_bNewLine, int p_nWidth, string p_sToolTip)
        {
            return Add(new LinkLabel
            {
                ID = p_sID, Text = p_sText, OnClick = p_sHandler, Html = p_bHtml, AlignRight = p_eAlign == ControlAlignment.Right,
                NewLine = p_bNewLine, ToolTip = p_sToolTip
            });
        }

        public Result AddEditBox(EditBox p_eb) { return Add(p_eb); }

        public Result AddGrid(Grid p_grid) { return Add(p_grid); }

        private Result Column(string gridId, string colId, out GridColumn column)
        {
            Grid grid = Find(m_main, gridId) as Grid;
            column = grid == null ? null : grid.Columns[colId];
            return column != null ? Result.Success : new Result(this, 1, ResultSeverity.Error, "No column " + colId + " in grid " + gridId + ".");
        }

        /// <summary>A column whose cells are the data column of the same id (or of the CommonID).</summary>
        public Result AddGridColumn(string p_sGridID, string p_sColumnID, string p_sHeader, bool p_bHidden, bool p_bEditable, string p_sCommonID,
            string p_sMoniker, string p_sDescription, int p_nWidth)
        {
            Grid grid = Find(m_main, p_sGridID) as Grid;
            if (grid == null) return new Result(this, 1, ResultSeverity.Error, "No grid " + p_sGridID + ".");
            grid.Controls.Add(new GridColumn { ID = p_sColumnID, Header = p_sHeader, HideAlways = p_bHidden, CommonID = p_sCommonID, Description = p_sDescription });
            return Result.Success;
        }

        /// <summary>A click on a cell of the column runs the handler with the cell of the value column.</summary>
        public Result SetGridColumnZoom(string p_sGridID, string p_sColumnID, string p_sApplet, string p_sValueColumnID, string p_sIcon, string p_sHandler)
        {
            GridColumn column;
            Result result = Column(p_sGridID, p_sColumnID, out column);
            if (result.IsSuccess)
            {
                column.ZoomApplet = p_sApplet;
                column.ZoomValueColumn = p_sValueColumnID;
                column.ZoomHandler = p_sHandler;
            }
            return result;
        }

        public Result SetGridColumnFormat(string p_sGridID, string p_sColumnID, EditBox.TextFormats p_eFormat, int p_nDecimals)
        {
            GridColumn column;
            Result result = Column(p_sGridID, p_sColumnID, out column);
            if (result.IsSuccess)
            {
                column.TextFormat = p_eFormat;
                column.Decimals = p_nDecimals;
            }
            return result;
        }
    }
}
