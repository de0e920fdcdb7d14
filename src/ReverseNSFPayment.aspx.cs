using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>
	/// Reverse NSF Payment page
	/// </summary>
	public partial class ReverseNSFPayment : Welririx.UI.Web.Controls.Page
	{
    #region Event Handlers

		/// <summary>
		/// Event-handler for the PageLoad event.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Arguments for the event.</param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
		
    #endregion
  }
}
