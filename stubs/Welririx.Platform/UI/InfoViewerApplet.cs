// Stand-in for the platform's info viewer base (Welririx.UI.Web.InfoViewerApplet), written for this project: a viewer
// of one component at a time, whose Next and Previous buttons walk that component's table in key order.
namespace Welririx.UI.Web
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Welririx.UI.Web.Controls;

    public abstract class InfoViewerApplet : VisualApplet
    {
        private string m_compListId;

        private BusinessComponent Viewed { get { return CompList.GetByID(m_compListId) as BusinessComponent; } }

        /// <summary>Starts the viewer on the component that CompList holds under that id.</summary>
        protected Result InitInfoViewer(object p_Key, string p_sCompListId)
        {
            m_compListId = p_sCompListId;
            return Viewed != null ? Result.Success : new Result(this, 1, ResultSeverity.Error, "No component " + p_sCompListId + " to view.");
        }

        /// <summary>Makes the key the viewed component's key; the viewer shows it next.</summary>
        public virtual Result InfoNextButtonClicked(object p_Key, bool p_bWindowClosed) { return SetKey(p_Key); }

        public virtual Result InfoPreviousButtonClicked(object p_Key, bool p_bWindowClosed) { return SetKey(p_Key); }

        /// <summary>The Next button: the component with the next higher key (null when there is none).</summary>
        public Result OnInfoNext() { return InfoNextButtonClicked(Neighbour(">", "MIN", "next"), false); }

        public Result OnInfoPrevious() { return InfoPreviousButtonClicked(Neighbour("<", "MAX", "previous"), false); }

        private object Neighbour(string op, string aggregate, string word)
        {
            BusinessComponent c = Viewed;
            if (c == null) return null;
            ComponentMap map = c.Map;
            object key = Database.Scalar("SELECT " + aggregate + "(" + map.KeyColumn + ") FROM " + map.Table + " WHERE " + map.KeyColumn + " " + op + " @p0",
                map.KeyProperty.GetValue(c, null));
            if (key != null && !(key is DBNull)) return key;
            if (Page != null) Page.AddCommand(new CmdShowPageMessage("There is no " + word + " one."));
            return null;
        }

        private Result SetKey(object key)
        {
            BusinessComponent c = Viewed;
            if (c != null && key != null) c.Map.KeyProperty.SetValue(c, Converter.ChangeType(key, c.Map.KeyProperty.PropertyType), null);
            return Result.Success;
        }
    }
}
