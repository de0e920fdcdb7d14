// Stand-in for the platform's label that shows markup and can be a link (Welririx.UI.Web.Controls), written for this
// project: a click runs the applet method that OnClick names.
namespace Welririx.UI.Web.Controls
{
    using System.Web;
    using System.Web.UI;

    public class LinkLabel : Label
    {
        public string OnClick { get; set; }
        /// <summary>The text is markup (&amp;nbsp;, &lt;b&gt;), not plain text.</summary>
        public bool Html { get; set; }
        public bool AlignRight { get; set; }
        /// <summary>The label takes a line of its own.</summary>
        public bool NewLine { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            string text = Html ? Text : HttpUtility.HtmlEncode(Text);
            string style = (AlignRight ? "float:right;clear:right;" : "") + (NewLine ? "display:block;" : "");
            string attrs = " id=\"" + DecoratedName + "\"" + (style.Length > 0 ? " style=\"" + style + "\"" : "")
                + (string.IsNullOrEmpty(ToolTip) ? "" : " title=\"" + HttpUtility.HtmlAttributeEncode(ToolTip) + "\"");
            if (string.IsNullOrEmpty(OnClick)) w.Write("<span" + attrs + ">" + text + "</span>");
            else w.Write("<a href=\"#\"" + attrs + " onclick=\"wx.raise('" + OnClick + "','" + ID + "');return false;\">" + text + "</a>");
        }
    }
}
