// Stand-in for the platform's search applet (Welririx.Search), written for this project. Its page (Search.aspx) holds
// the applet's criteria user control in "uccSearch" and the navigation bar "SearchDefaultNavBar"; the criteria
// controls name the CommonID they filter on (SearchID), and the grid "grdSearch" names the columns to show.
namespace Welririx.Core.Data.Paging
{
    /// <summary>A page of search results.</summary>
    public class DataTablePager : System.Data.DataTable
    {
    }
}

namespace Welririx.Search
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.Core.Data.Paging;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;

    public abstract class SearchApplet : VisualApplet
    {
        public const string SearchContainer = "uccSearch";
        public const string SearchGrid = "grdSearch";

        /// <summary>Shows the search page with the criteria user control (p_sPageUrl, an .ascx) in it.</summary>
        public override Result InitView(bool p_bModal, string p_sPageUrl)
        {
            SwapView(SearchContainer, p_sPageUrl);
            return base.InitView(p_bModal, PagePath + "/Search.aspx");
        }

        protected Grid SearchResults { get { return FindControl(SearchGrid) as Grid; } }

        public virtual Result PerformSearch()
        {
            return PerformSearchAddingWhereOps(new DBOperativeCollection());
        }

        /// <summary>Searches on the criteria controls' values and the given operations, and shows the rows in the grid.</summary>
        public Result PerformSearchAddingWhereOps(DBOperativeCollection p_Ops)
        {
            Grid grid = SearchResults;
            if (grid == null) return new Result(this, 1, ResultSeverity.Error, "The search page has no grid " + SearchGrid + ".");
            var ops = new DBOperativeCollection();
            foreach (FieldControl c in Page.Fields.Where(f => !string.IsNullOrEmpty(f.SearchID)))
            {
                // A criterion that the applet hid can be neither seen nor cleared: it does not filter, and its value goes.
                if (!c.Visible) SetControlValue(c.DecoratedName, null);
                else AddCriterion(ops, c, VContext.ControlValues[c.DecoratedName]);
            }
            ops.AddRange(p_Ops);
            var ids = grid.Columns.Select(c => c.CommonID).Where(id => !string.IsNullOrEmpty(id)).ToList();
            DataTable rows = new CommonIdQuery(ids[0].Split('.')[0]).Select(ids, ops);
            var pager = new DataTablePager();
            pager.Merge(rows);
            return LoadGridData(pager, grid.State);
        }

        private static void AddCriterion(DBOperativeCollection ops, FieldControl c, object value)
        {
            string[] range = value as string[];
            if (range != null)
            {
                bool dates = ((SearchRange)c).TextFormat == EditBox.TextFormats.Date;
                if (range[0].Trim().Length > 0)
                    ops.Add(new IDOperativeByCommonID("", c.SearchID, ComparisonOperator.GreaterThanOrEquals, Bound(range[0], dates, false)));
                if (range[1].Trim().Length > 0)
                    ops.Add(new IDOperativeByCommonID("", c.SearchID, ComparisonOperator.LessThanOrEquals, Bound(range[1], dates, true)));
                return;
            }
            string text = Converter.CastToString(value).Trim();
            if (c is CheckBox)
            {
                if ((bool)value) ops.Add(new IDOperativeByCommonID("", c.SearchID, ComparisonOperator.Equals, 1));
            }
            else if (c is DropDownBox)
            {
                if (text.Length > 0 && text != "None" && text != "ALL") ops.Add(new IDOperativeByCommonID("", c.SearchID, ComparisonOperator.Equals, text));
            }
            else if (text.Length > 0) ops.Add(new IDOperativeByCommonID("", c.SearchID, ComparisonOperator.Like, text + "%"));
        }

        /// <summary>A range bound: a date as the stored text of its first (or last) moment, a number as a number.</summary>
        private static object Bound(string text, bool date, bool upper)
        {
            if (!date) return Converter.CastToDouble(text);
            DateTime d = Converter.CastToDateTime(text);
            return (upper ? d.Date.AddDays(1).AddSeconds(-1) : d.Date).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>Puts the rows in the grid.</summary>
        protected virtual Result LoadGridData(DataTablePager p_dtData, GridState p_gsGrid)
        {
            return p_gsGrid.AddData(p_dtData);
        }

        /// <summary>Empties the criteria and the results.</summary>
        public virtual Result ClearForm()
        {
            foreach (FieldControl c in Page.Fields)
            {
                if (c is Grid) ((Grid)c).State.AddData(new DataTable());
                else if (!string.IsNullOrEmpty(c.SearchID) || !c.IsBound) SetControlValue(c.DecoratedName, c is CheckBox ? (object)false : null);
            }
            return Result.Success;
        }

        /// <summary>Hands the selected row back to the opener.</summary>
        public virtual Result OnSearchSelect()
        {
            Grid grid = SearchResults;
            if (grid == null || grid.State.SelectedRows.Count == 0)
            {
                Page.AddCommand(new CmdShowPageMessage("Select a row first."));
                return Result.Success;
            }
            return CloseView(grid.State);
        }
    }
}
