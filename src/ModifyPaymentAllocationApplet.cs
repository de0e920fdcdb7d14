/*
 * Runs a tree of an account's debits where a user picks which charges a payment covers and edits
 * the amount each one gets. InitView loads qualifying billed line items and un-billed charges into
 * one DataTable. Rows already in a caller-supplied pay-specific table start checked. The table is
 * saved in state with the payment amount and a pending-state filter. Page events redraw branches
 * from that table, write checkbox and amount edits back into it, then copy the checked rows into a
 * second table for a child applet and the parent. Node IDs join bill key, type indicator and row
 * search key with underscores.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;

using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Search;
using Welririx.UI.Web.Server;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Every handler works against the one DataTable stored under m_SVALLOCATEDPAYMENTSDATATABLE.
	/// Rendering reads it, and checkbox and amount edits are written into it and saved back. Its
	/// gcPaySpecificSearchKey primary key is the last segment of child and sub-child node IDs. Tree
	/// changes are queued as commands on this.Page (add, delete, reset, replace node), so what a
	/// handler produces on screen is the set of commands it adds.
	/// </summary>
	public class ModifyPaymentAllocationApplet : ChildVisualApplet
	{
		#region "Public Enums"

		/// <summary>
		/// Codes attached to the error Results this class builds. NULLComponent covers missing
		/// components, state values or node IDs. FAILEDOperation and FAILEDLoad cover caught
		/// exceptions. NOTFOUNDControl covers page controls that return no value.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NULLComponent					=	0;
			public const long FAILEDOperation				=	1;
			public const long FAILEDLoad					=	2;
			public const long NOTFOUNDControl				=	3;
		}

		#endregion

		#region "Enum"

		/// <summary>
		/// The numeric values double as bill counts. LoadLineItems stops once the number of
		/// distinct bill keys equals the chosen value. AllBills (4) acts as no limit, because the
		/// stop test also requires the count to be below it.
		/// </summary>
		private enum BillSelectionType
		{
			LastOneBill					=	1,
			LastTwoBills				=	2,
			LastThreeBills				=	3,
			AllBills					=	4
		}
		#endregion


		#region "Constants"

		/// <summary>
		/// Monikers resolved through NewComponent and CallChildApplet; the NewComponent callers
		/// turn a failed cast to the expected interface into a NULLComponent error.
		/// </summary>
		private const string m_ACCOUNTTRANSACTIONSMoniker					=	"Welririx.Billing.AccountTransactionCollection";
		private const string m_PAYMENTMoniker								=   "Welririx.Billing.Payment";
		private const string m_BILLSMoniker									=   "Welririx.Billing.BillCollection";
		private const string m_PAYMENTALLOCATIONApplet						=	"Welririx.Billing.PaymentAllocationApplet";
		private const string m_PAYMENTTOSPECIFICBILLApplet					=	"Welririx.Billing.PaymentToSpecificBillApplet";
		/// <summary>
		/// Keys of the five state entries this applet owns. CleanUpStateSettings clears each of
		/// them, and the readers in this class report an error when an entry they need is missing.
		/// </summary>
		private const string m_SVRENDERTREE									=	"RenderTree";
		private const string m_SVALLOCATEDPAYMENTSDATATABLE					=	"AllocatedPayment";
		private const string m_SVPAYMENTAMOUNT								=	"PaymentAmount";
		private const string m_SVPAYMENTALLOCATIONDATATABLE					=	"PaymentAllocation";
		private const string m_SVLINEITEMPENDINGSTATE						=	"LineItemPendingStateValue";
		/// <summary>
		/// Resource IDs loaded through ServerApplication.Strings.LoadLocalString in DisplayMessage.
		/// For the over-allocation text, string.Format fills the allocated amount into placeholder
		/// 0 and the payment amount into placeholder 1.
		/// </summary>
		private const string m_INVALIDALLOCATEDAMOUNT						=	"INVALIDAllocatedAmount";
		private const string m_INVALIDSELECTION								=	"InValidSelection";
		/// <summary>
		/// Node ID pieces. Root parents the two static nodes, and a bill node is BILLNODE_billKey.
		/// A child is BILLCHILDNODE_billKey_indicator_serviceType_surCharge_serviceBased_searchKey,
		/// and a sub-child has the same seven segments under BILLSUBCHILDNODE. Handlers read
		/// segment 1 as the bill key, segment 2 as the indicator and the last segment as the
		/// gcPaySpecificSearchKey, so changing the layout means changing every Split in this class.
		/// </summary>
		private const string m_ROOT											=   "Root";
		private const string m_BILLEDSTATICNODE								=	"BILLEDDEBITS";
		private const string m_UNBILLEDSTATICNODE							=	"UNBILLEDDEBITS";
		private const string m_BILLNODE										=	"BILLNODE";
		private const string m_BILLCHILDNODE								=	"BILLCHILDNODE";
		private const string m_BillSUBCHILDNODE								=	"BILLSUBCHILDNODE";
		/// <summary>
		/// Control names. The tree is reached through GetControlValueContaining and FindControl.
		/// The radio buttons and the paid-debits checkbox are read through GetDecoratedName in
		/// GetDisplayOption and GetPaidDebits.
		/// </summary>
		private const string m_PAYSPECIFICBILLTree							=	"trPayToSpecificBill";
		private const string m_ALLBILLSRadioButton							=	"radAllBills";
		private const string m_LASTONEBILLRadioButton						=	"radLastOneBill";
		private const string m_LASTTWOBILLSRadioButton						=	"radLastTwoBills";
		private const string m_LASTTHREEBILLSRadioButton					=	"radLastThreeBills";
		private const string m_PAIDDEBITSCheckBox							=	"chkPaidDebits";
		private const string m_PAGEURL										=	"ModifyPaymentAllocation.aspx";
		private const string m_MODIFYPAYMENTSPECIFICBILLTitle				=	"Manage Payment To Specific Bills";
		/// <summary>
		/// Size passed to OpenModalWindow in InitView.
		/// </summary>
		private const int	 m_Height										=	715;
		private const int	 m_Width										=	715;
	
		#endregion


		#region "Public Properties"

		/// <summary>
		/// Builds the page address from PagePath, a slash and the page file name; InitView opens
		/// the modal window at this URL.
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				return this.PagePath + @"/" + m_PAGEURL;
			}
		}

		#endregion
		#region "Constructors"

		public ModifyPaymentAllocationApplet() : base()
		{
		}

		#endregion


		#region "Clear Session values"
		/// <summary>
		/// Runs the base clean-up first, then removes each state entry this applet writes, so a
		/// later InitView starts without leftover tables, amounts or flags.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_SVALLOCATEDPAYMENTSDATATABLE);
			ClearStateValue(m_SVRENDERTREE);
			ClearStateValue(m_SVPAYMENTAMOUNT);
			ClearStateValue(m_SVPAYMENTALLOCATIONDATATABLE);
			ClearStateValue(m_SVLINEITEMPENDINGSTATE);

		}

		#endregion


		#region "initview()"
		/// <summary>
		/// Initial view of the applet.
		/// </summary>
		/// <param name="p_iAccountKey"></param>
		/// <param name="p_dPaymentAmount"></param>
		/// <param name="p_dtPaySpecificBill"></param>
		/// <param name="p_eLineItemPendingStateValue"></param>
		/// <returns></returns>
		public Result InitView(int p_iAccountKey,decimal p_dPaymentAmount, DataTable p_dtPaySpecificBill, PaymentPendingState p_eLineItemPendingStateValue)
		{
			// Each step adds to result, and later steps run only while it is still a success. A
			// failed account load therefore stops the table build, and the table and payment
			// amount are not saved. The pending-state value is saved before anything else because
			// the billed load calls CheckForLineItemPendingState for every line item, and that
			// method reports an error when the entry is absent.
			Result result = Result.Success;

			// Initial Setup.
			SaveStateValue(m_SVLINEITEMPENDINGSTATE, p_eLineItemPendingStateValue);

			// Open the modal window to build the Tree.
			result += OpenModalWindow(this.PageUrl, m_Width, m_Height, m_MODIFYPAYMENTSPECIFICBILLTitle);

			// The account component is loaded by key, and ApplyDiscountLineItemsForAccount runs on
			// its bills before the line items are read below. A null component becomes a
			// NULLComponent error, which skips the whole table build.
			IAccount objAccount = ServerApplication.NewComponent<IAccount>();
			if (objAccount != null)
			{
				objAccount.AccountKey = p_iAccountKey;
				result += objAccount.LoadByKey();
				result += objAccount.Bills.ApplyDiscountLineItemsForAccount();
			}
			else
			{
				result += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Account component in InitView().");
			}

			if (result.IsSuccess)
			{
				// Create DataTable to hold all UnBilled and Billed Payments.
				DataTable dtAllocatedPayment = new DataTable();
				// Defines the column layout that every other method indexes by name and that
				// FillAllocatedPayment(DataRow, DataTable) fills by position.
				result += CreateAllocatedPaymentDataColumns(dtAllocatedPayment);

				// Load the Billed payments.
				if (result.IsSuccess)
				{
					// Billed line items are added first and un-billed charges after them. The
					// stored table's row order, which LoadLineItems walks when limiting the number
					// of bills, therefore puts billed rows ahead of un-billed ones. Both loads
					// check the rows that also appear in p_dtPaySpecificBill.
					result += LoadBilledLineItems (p_iAccountKey,p_dtPaySpecificBill, dtAllocatedPayment);
				}

                // Load the Un-Billed payments.
            
				if (result.IsSuccess)
				{
					result += LoadUnBilledCharges (p_iAccountKey, p_dtPaySpecificBill, dtAllocatedPayment);
				}
				if (result.IsSuccess)
				{
					// Only a fully successful load is stored. GetAllocatePayment and
					// OnSavePaymentToSpecificBill later report NULLComponent errors if these
					// entries are missing.
					SaveStateValue(m_SVALLOCATEDPAYMENTSDATATABLE, dtAllocatedPayment);
					SaveStateValue(m_SVPAYMENTAMOUNT, p_dPaymentAmount);
				}
			}
			return result;
		}

		/// <summary>
		/// Passes PaymentPendingState.None as the pending-state filter that
		/// CheckForLineItemPendingState later reads from state for each billed line item.
		/// </summary>
		public Result InitView(int p_iAccountKey, decimal p_dPaymentAmount, DataTable p_dtPaySpecificBill)
		{
			Result result = Result.Success;
			result +=InitView(p_iAccountKey, p_dPaymentAmount, p_dtPaySpecificBill,PaymentPendingState.None);
			return result;
		}

		#endregion


		#region "InitialLoad()"

		/// <summary>
		/// Runs once when the page first loads. It saves the render flag false, so that the first
		/// choice of bills in OnClickDisplayBills redraws the tree as well.
		/// </summary>
		protected override Result InitialLoad()
		{
			// RenderTree reads the table InitView stored, so InitView must have succeeded before
			// the page's first load. The flag saved after it gives OnClickDisplayBills a value to
			// read instead of failing with NULLComponent.
			Result result = Result.Success;
			result += base.InitialLoad();
			if (result.IsSuccess)
			{
				result += RenderTree();
				SaveStateValue(m_SVRENDERTREE, false);
			}
			return result;
		}

		#endregion


		#region "OnChangePaidDebit()"
		
		/// <summary>
		/// OnChangePaidDebit() will display or redisplay the Tree codes
		/// when checkbox is checked/unchecked.
		/// </summary>
		/// <returns></returns>
		public Result OnChangePaidDebit()
		{
			// REMOVESelection goes through DisplayMessage with NullDefault.DecimalDefault as the
			// payment. That fails the greater-than test there, so a plain OK box opens rather than
			// the Yes/No prompt. The whole tree is then rebuilt so the new paid-debits setting
			// applies to every branch.
			Result result = Result.Success;
			result += DisplayMessage("REMOVESelection", NullDefault.DecimalDefault, NullDefault.DecimalDefault);
			if (result.IsSuccess)
			{
				result += ReRenderTree();
			}
			return result;
		}

		#endregion


		#region "OnClickAllocatedAmount()"
		/// <summary>
		/// This method is called when selecting Edit
		/// Allocated Amount option on the popup menu
		/// </summary>
		/// <returns></returns>
		public Result OnClickAllocatedAmount()
		{
			// Runs from the Edit Allocated Amount context menu that AddContextMenuAndEventName
			// puts on billed child and sub-child nodes; the clicked node's ID ends in the row's
			// gcPaySpecificSearchKey.
			Result result = Result.Success;

			string sActionNodeId			= NullDefault.StringDefault;
			result += GetActionNodeId(out sActionNodeId);

			if (result.IsSuccess)
			{
				int iPaySpecificBillKey		= NullDefault.IntDefault;
				DataTable dtAllocatePayment	= null;
				string[] sPays = null;
				if (sActionNodeId.Length > NullDefault.IntDefault)
				{
					sPays = sActionNodeId.Split('_');
				}

				// An ID without an underscore leaves the key at NullDefault.IntDefault. For
				// BILLSUBCHILDNODE_57_3_0_False_0_1004 the split has seven pieces, and the last
				// one, 1004, becomes the key.
				if (sPays != null && sPays.Length > 1)
				{
					iPaySpecificBillKey = Converter.CastToInt(sPays[sPays.Length-1]);
				}
				if (result.IsSuccess)
				{
					result += GetAllocatePayment(out dtAllocatePayment);
				}
				if (result.IsSuccess)
				{
					// gcPaySpecificSearchKey is the primary key, so the filter matches at most one
					// row and the sort has no effect; when nothing matches, no popup opens and
					// success is returned.
					DataRow[] drPayments = dtAllocatePayment.Select("gcPaySpecificSearchKey = " + iPaySpecificBillKey,"gcDueDate DESC");
					if (drPayments.Length > NullDefault.IntDefault)
					{
						result += RenderPaymentAllocation(drPayments[0]);
					}
				}
			}

			return result;
		}
		#endregion


		#region "OnClickDisplayBills(): Refine of the UI"
		
		/// <summary>
		/// Redisplay the Tree if the user change the radio button.
		/// </summary>
		/// <returns></returns>
		public Result OnClickDisplayBills()
		{
			Result result = Result.Success;

			// Read Session value.
			// if RenderTree is false.....
			//		Clear the Tree and Redisplay.
			// else
			//		do nothing.

			bool blRenderTree				 = NullDefault.BoolDefault;
			// A missing flag is reported as an error, which also skips both the redraw and the
			// final save below.
			object oRenderTree				 = this.GetStateValue(m_SVRENDERTREE);
		
			#region "GetStateValue(m_SVRENDERTREE): Validation"
			
			if (oRenderTree != null)
			{
				blRenderTree				 = (bool)oRenderTree;
			}
			else
			{
				result						+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Render Tree object in OnClickDisplayBills().");
			}

			#endregion

			#region "Clear the Tree and redisplay"

			// Within this class the flag is only ever saved as false. Each successful call
			// therefore clears the selection message and redraws the tree with the newly chosen
			// radio button.
			if (result.IsSuccess && blRenderTree == false)
			{
				result += DisplayMessage("REMOVESelection", NullDefault.DecimalDefault, NullDefault.DecimalDefault);
				if (result.IsSuccess)
				{
					result += ReRenderTree();
				}
			}
			#endregion

			if (result.IsSuccess)
			{
				SaveStateValue(m_SVRENDERTREE, false);
			}

			return result;
		}
		#endregion


		#region "OnClickStaticNodes():"

		/// <summary>
		/// This events fires when a user clicks Billed Debits and Un-Billed Debits
		/// node.
		/// </summary>
		/// <returns></returns>
		public Result OnClickStaticNodes()
		{
			Result result = Result.Success;
			string sActionNodeId = NullDefault.StringDefault;
			result += GetActionNodeId(out sActionNodeId);
			if (result.IsSuccess)
			{
				// Static node IDs are matched exactly. Bill and child node IDs are matched on the
				// text before their first underscore, upper-cased and trimmed. Billed Debits lists
				// bill nodes, Un-Billed Debits and bill nodes list child nodes, and a child node
				// lists its sub-child rows. A sub-child ID matches no branch, so clicking it adds
				// nothing.
				if (sActionNodeId.Equals(m_BILLEDSTATICNODE) )
				{
					result += RenderBilledLineItems(sActionNodeId);
				}
				else if (sActionNodeId.Equals(m_UNBILLEDSTATICNODE) )
				{
					result += RenderChildNode(sActionNodeId);
				}
				else if(sActionNodeId.Split('_')[0].ToUpper().Trim().Equals(m_BILLNODE))
				{
					if (result.IsSuccess)
					{
						result += RenderChildNode(sActionNodeId);
					}
				}
				else if(sActionNodeId.Split('_')[0].ToUpper().Trim().Equals(m_BILLCHILDNODE))
				{
					if (result.IsSuccess)
					{
						result += RenderSubChildNodes(sActionNodeId);
					}
				}
			}
			return result;
		}

		#endregion


		#region "OnCloseAllocatedAmount(): "
		/// <summary>
		/// This event fires when the Payment Allocation popup closes.
		/// </summary>
		/// <returns></returns>
		public Result OnCloseAllocatedAmount(params object[] p_objAllocatedAmount)
		{
			// The action node is the one whose context menu opened the allocation popup, read
			// again from the tree state when the popup closes; its last segment is the search key
			// of the row being edited.
			Result result = Result.Success;
			DataTable dtAllocatedPayment	= null;
			string actionNodeId				= NullDefault.StringDefault;
			int paySpecificBillKey			= NullDefault.IntDefault;

			result += GetAllocatePayment(out dtAllocatedPayment);
			if (result.IsSuccess)
			{
				result += GetActionNodeId(out actionNodeId);
			}

			if (result.IsSuccess)
			{
				// An empty action ID is an error, because without it there is no row to update.
				if (actionNodeId.Length > NullDefault.IntDefault)
				{
					string[] actionNodeIds = actionNodeId.Split('_');
					paySpecificBillKey			= Converter.CastToInt(actionNodeIds[actionNodeIds.Length-1]);
				}
				else
				{
					result += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Action Node object in OnCloseAllocatedAmount().");
				}
			}

			if (result.IsSuccess)
			{
				// An empty argument array leaves the table untouched and the method returns the
				// result unchanged.
				if (p_objAllocatedAmount.Length > NullDefault.IntDefault)
				{
					// The amount is written through dAmount.ToString("N2") into a decimal column,
					// so 45.5 is stored from the text 45.50. The same edit marks the row checked,
					// so changing an amount also selects that debit.
					double dAmount = Converter.CastToDouble(p_objAllocatedAmount[0]);
					try
					{
                        // Rows.Find searches the primary key. Any exception from here to the node
                        // reset is caught and becomes a FAILEDOperation error.
                        DataRow drAllocatePaymentRow = dtAllocatedPayment.Rows.Find(paySpecificBillKey);
                        drAllocatePaymentRow.BeginEdit();
                        drAllocatePaymentRow["gcAllocatedAmount"] = dAmount.ToString("N2");
                        drAllocatePaymentRow["gcLineItemCheckedState"]=true;
                        dtAllocatedPayment.AcceptChanges();
                        SaveStateValue(m_SVALLOCATEDPAYMENTSDATATABLE, dtAllocatedPayment);
                        // Segment 1 is the bill key. A bill key other than NullDefault.IntDefault
                        // means a billed child node, which is replaced in place. Otherwise the
                        // edited row is an un-billed sub-child, and its parent group is reset and
                        // refilled.
                        string sBillKey			    = actionNodeId.Split('_')[1];
                        if (Converter.CastToInt(sBillKey) != NullDefault.IntDefault)
                        {
                            result += ResetBilledAllocatedAmountNode(drAllocatePaymentRow, actionNodeId);
                        }
                        else
                        {
                            result += ResetUnBilledAllocatedAmountNode(drAllocatePaymentRow, actionNodeId);
                        }
					}
					catch (Exception e)
					{
						result += new Result (this,ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Fail Load Allocate Payment Tree View in OnCloseAllocatedAmount().", e);
					}
				}
			}
			return result;
		}
		#endregion


		#region "OnClosePaymentToSpecificBill():"
		
		/// <summary>
		/// This event fires when the Payment To Specific Bill applet closes
		/// and dispatches OnCloseManagePaymentToSpecificBill() to the parent.
		/// </summary>
		/// <param name="p_objAllocatedAmount"></param>
		/// <returns></returns>
		public Result OnClosePaymentToSpecificBill(params object[] p_objAllocatedAmount)
		{
			// A null argument array does nothing and returns success.
			Result result		= Result.Success;

			if (p_objAllocatedAmount != null)
			{
				// A DataTable as first argument is the confirmed allocation from the
				// PaymentToSpecificBill applet. It is forwarded to the parent applet's
				// OnCloseManagePaymentToSpecificBill event through a context built from the parent
				// delegate's applet ID and moniker. Any other argument closes this modal view
				// without notifying the parent.
				if (p_objAllocatedAmount.Length > 0 && p_objAllocatedAmount[0] is DataTable)
				{
					result += CallEventProc(new VisualContext(this.VContext.InstanceId, this.VContext.Page, null, ParentDelegate.AppletID, ParentDelegate.Moniker, null, null), "OnCloseManagePaymentToSpecificBill", null, p_objAllocatedAmount[0]);
				}
				else
				{
					result += base.CloseModalView();
				}	
			}
			
			return result;
		}
		#endregion


		#region "OnSavePaymentToSpecificBill():"
		
		/// <summary>
		/// OnSavePaymentToSpecificBill() creates the DataTable of the 
		/// Specific Payments.
		/// </summary>
		/// <returns></returns>
		public Result OnSavePaymentToSpecificBill()
		{
			Result result						= Result.Success;
			decimal dPaymentAmount				= NullDefault.DecimalDefault;
			DataTable dtAllocatePayment			= null;
			
	
	
			// The tree state must be readable before anything else happens;
			// UpdateTreeNodeSelections reads it again below.
			object oTreeState					= this.GetControlValueContaining(m_PAYSPECIFICBILLTree);
			if (oTreeState != null)
			{
				TreeSelectionState tssTreeState = (TreeSelectionState)oTreeState;
			}
			else
			{
				result							+= new Result(this,ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Tree State object in OnSavePaymentToSpecificBill().");
			}

			if (result.IsSuccess)
			{
				result += GetAllocatePayment(out dtAllocatePayment);
			}

			#region "Get Payment Amount"

			if (result.IsSuccess)
			{
				// The payment amount InitView saved is the limit that the checked allocations are
				// compared against.
				object oPaymentAmount							= this.GetStateValue(m_SVPAYMENTAMOUNT);
				if (oPaymentAmount != null)
				{
					dPaymentAmount								= (decimal)oPaymentAmount;
				}
				else
				{
					result										+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment Amount in OnSavePaymentToSpecificBill().");
				}
			}

			#endregion


			if (result.IsSuccess)
			{
				try
				{
					// Checkbox states from the page are written into the stored table first, so
					// ExtractAllocatedPaySpecificItems filters on what the user sees. An exception
					// in either step becomes a FAILEDOperation error.
					result += UpdateTreeNodeSelections(dtAllocatePayment);
					if (result.IsSuccess)
					{
						result += ExtractAllocatedPaySpecificItems(dtAllocatePayment,dPaymentAmount);
					}
				}
				catch (Exception e)
				{
					result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Failed during saving Allocate Payment in OnSavePaymentToSpecificBill().",e);
				}
			}
			return result;
		}
		#endregion


		#region "ExtractAllocatedPaySpecificItems(): Save button"
		/// <summary>
		/// Totals the allocated amounts of the checked rows and copies those rows into a new
		/// pay-specific table. The total decides the next step. Within the payment, the
		/// PaymentToSpecificBill child applet opens at once with the table. Above it, the table is
		/// parked in state and a Yes/No prompt lets OnSavePaymentAllocation open the same applet on
		/// Yes. No checked row brings up the InValidSelection message instead.
		/// </summary>
		private Result ExtractAllocatedPaySpecificItems(DataTable p_dtAllocatePayment, decimal p_dPaymentAmount)
		{
			Result result					= Result.Success;

			bool blPaidDebits				= NullDefault.BoolDefault;
			
			string sSearch					= "gcLineItemCheckedState = TRUE";
		
			#region "Add status of the paid and unpaid"
			
			// While the paid-debits checkbox is cleared, checked rows of paid debits are left out,
			// which matches what the tree shows.
			result							+= GetPaidDebits(out blPaidDebits);
			if (result.IsSuccess && blPaidDebits == false)
			{
				sSearch						+= "  AND gcPaidStatus = FALSE";
			}

			#endregion

			if (result.IsSuccess)
			{
				DataRow[] drAllocatePayment = p_dtAllocatePayment.Select(sSearch); 

				#region "Filter out unChecked Accounts and their Payments" 

				if (drAllocatePayment.Length > 0)
				{
					decimal dAllocatedAmount	= NullDefault.DecimalDefault;

                    #region "Prepare DataTable that Has Allocated Pay Specific"

                    DataTable dtPaySpecificBill = new DataTable();
                    result += CreatePaySpecificDataColumns(dtPaySpecificBill);
                    if (result.IsSuccess)
                    {
                        foreach (DataRow drAllocatedPayment in drAllocatePayment)
                        {
                            // Example: a payment of 100.00 with checked rows allocated 60.00 and
                            // 50.00 gives 110.00, which exceeds the payment and leads to the
                            // prompt. With 60.00 and 40.00 the total equals the payment, and the
                            // child applet opens directly. A failing row copy stops the loop.
                            dAllocatedAmount += (decimal)drAllocatedPayment["gcAllocatedAmount"];
                            result += FillPaySpecificDataTable(drAllocatedPayment, dtPaySpecificBill);
                            if (!result.IsSuccess)
                            {
                                break;
                            }
                        }
                    }
                    #region "Allocated Amount Validation"
                    if (result.IsSuccess)
                    {
                        if (dAllocatedAmount > p_dPaymentAmount)
                        {
                            SaveStateValue(m_SVPAYMENTALLOCATIONDATATABLE,dtPaySpecificBill);
                            result += DisplayMessage(m_INVALIDALLOCATEDAMOUNT, dAllocatedAmount, p_dPaymentAmount);
                        }
                        else
                        {
                            // The child applet receives the pay-specific table, and its close
                            // event is routed to OnClosePaymentToSpecificBill.
                            result += CallChildApplet(m_PAYMENTTOSPECIFICBILLApplet, new EventDelegate(OnClosePaymentToSpecificBill), new object[] { dtPaySpecificBill });
                        }
                    }
                    #endregion
                    #endregion
				}
                else
                {
                    // Called with default amounts, so DisplayMessage shows a plain OK box.
                    result += DisplayMessage(m_INVALIDSELECTION, NullDefault.DecimalDefault, NullDefault.DecimalDefault);
                }
				#endregion
			}
			return result;
		}
		#endregion


		#region "UpdateTreeNodeSelections(): Update unchecked nodes"
		
		/// <summary>
		/// Update the DataTable with the Checked and Unchecked nodes, so it will 
		/// retain all checked and unchecked state when closing the Allocated
		/// Amount popup.
		/// </summary>
		/// <param name="p_dtAllocatePayment"></param>
		/// <returns></returns>
		private Result UpdateTreeNodeSelections(DataTable p_dtAllocatePayment)
		{
			// Copies the tree's checked and unchecked node lists onto gcLineItemCheckedState. IDs
			// are routed by substring, and each Update method re-checks the exact prefix before
			// changing rows. Checked IDs are applied before unchecked ones, so a row reached
			// through both lists ends up unchecked. For example, a row whose bill node is checked
			// but whose child node is unchecked ends up unchecked.
			Result result			= Result.Success;
			TreeSelectionState treeState			= this.GetControlValueContaining(m_PAYSPECIFICBILLTree) as TreeSelectionState;
			

			#region "GetTreeStates()"

			if (treeState == null)
			{
				result			+= new Result(this,ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Tree State object in UpdateTreeNodeSelections().");
			}

			#endregion

			#region "Checked State Nodes"

			if (result.IsSuccess)
			{
				foreach(string checkNodes in treeState.CheckedNodeIds)
				{
					if(checkNodes.Contains(m_BILLNODE))
					{
						result				+= UpdateBillNode(p_dtAllocatePayment, checkNodes, true);
					}
					else if (checkNodes.Contains(m_BILLCHILDNODE))
					{
						result				+= UpdateBillChildNode(p_dtAllocatePayment, checkNodes, true);
					}
					else if (checkNodes.Contains(m_BillSUBCHILDNODE))
					{
						result				+= UpdateBillSubChildNode(p_dtAllocatePayment, checkNodes,  true);
					}
				}
			}
			#endregion

			#region "Un-Checked State Nodes"

			if (result.IsSuccess)
			{
				foreach(string unCheckNodes in treeState.UncheckedNodeIds)
				{
					if(unCheckNodes.Contains(m_BILLNODE))
					{
						result				+= UpdateBillNode(p_dtAllocatePayment, unCheckNodes, false);
					}
					else if (unCheckNodes.Contains(m_BILLCHILDNODE))
					{
						result				+= UpdateBillChildNode(p_dtAllocatePayment, unCheckNodes, false);
					}
					else if (unCheckNodes.Contains(m_BillSUBCHILDNODE))
					{
						result				+= UpdateBillSubChildNode(p_dtAllocatePayment, unCheckNodes, false);
					}
				}	
			}
			#endregion
			return result;
		}

		/// <summary>
		/// A sub-child ID stands for one row: its last segment is looked up as the primary key, and
		/// an ID with no matching row is ignored.
		/// </summary>
		private Result UpdateBillSubChildNode(DataTable p_dtAllocatePayment, string p_sAllocatedNodeId, bool p_bCheckedNode)
		{
			Result result = Result.Success;
			if(p_sAllocatedNodeId.Split('_')[0].ToUpper().Equals(m_BillSUBCHILDNODE))
			{
				DataRow drAllocatedPayment	= p_dtAllocatePayment.Rows.Find(p_sAllocatedNodeId.Split('_')[p_sAllocatedNodeId.Split('_').Length-1]);
				if (drAllocatedPayment != null)
				{
					drAllocatedPayment["gcLineItemCheckedState"] = p_bCheckedNode;
				}
			}
			return result;
		}

		/// <summary>
		/// A child node's rows are found in two ways. A bill key (segment 1) other than 0 means the
		/// last segment picks the one row of that billed child. A bill key of 0 means an un-billed
		/// group, and every un-billed row with the same indicator (segment 2) and surcharge flag
		/// (segment 4) changes. Example: BILLCHILDNODE_0_3_0_False_0_1010 gives gcBillKey IS NULL
		/// AND gcLineItemIndicator = 3 AND gcSURCHARGE = False.
		/// </summary>
		private Result UpdateBillChildNode(DataTable p_dtAllocatePayment, string p_sAllocatedNodeId, bool p_bCheckedNode)
		{
			Result result							= Result.Success;
			if(p_sAllocatedNodeId.Split('_')[0].ToUpper().Equals(m_BILLCHILDNODE))
			{
				string sSearch = NullDefault.StringDefault;
				if (Converter.CastToInt(p_sAllocatedNodeId.Split('_')[1]) != 0)
				{
					sSearch			= "gcPaySpecificSearchKey = " + Converter.CastToInt(p_sAllocatedNodeId.Split('_')[p_sAllocatedNodeId.Split('_').Length-1]);
				}
				else
				{
					sSearch			= "gcBillKey IS NULL AND gcLineItemIndicator = " + p_sAllocatedNodeId.Split('_')[2] +
						" AND gcSURCHARGE = " + p_sAllocatedNodeId.Split('_')[4];
				}
				DataRow [] drAllocatedPayment = p_dtAllocatePayment.Select(sSearch);
				foreach (DataRow drRow in drAllocatedPayment)
				{
					drRow["gcLineItemCheckedState"] = p_bCheckedNode;
				}
			}
			return result;
		}

		/// <summary>
		/// A bill node checks or unchecks every row of that bill, whatever its paid status.
		/// Example: BILLNODE_57 gives gcBillKey = 57.
		/// </summary>
		private Result UpdateBillNode(DataTable p_dtAllocatePayment, string p_sAllocatedNodeId, bool p_bCheckedNode)
		{
			Result result		= Result.Success;
			if(p_sAllocatedNodeId.Split('_')[0].ToUpper().Equals(m_BILLNODE))
			{
				string sSearch	= "gcBillKey = " + p_sAllocatedNodeId.Split('_')[1];
				DataRow [] drAllocatedPayment = p_dtAllocatePayment.Select(sSearch);
				foreach (DataRow drRow in drAllocatedPayment)
				{
					drRow["gcLineItemCheckedState"] = p_bCheckedNode;
				}
			}
			return result;
		}

		#endregion


		#region "OnSavePaymentAllocation()"
		/// <summary>
		/// This event fires when user clicks Yes from the dialogbox
		/// </summary>
		/// <param name="p_parameters"></param>
		/// <returns></returns>
		public Result OnSavePaymentAllocation(params object[] p_parameters)
		{
			// Callback of the Yes/No prompt opened by DisplayMessage. Only a first argument equal
			// to "Yes" acts, so any other answer leaves the parked table unused.
			// ExtractAllocatedPaySpecificItems saved that table to state just before the prompt.
			Result result = Result.Success;
            if (p_parameters != null && p_parameters.Length > 0 && p_parameters[0].Equals("Yes"))
            {
                object paymentAllocation = this.GetStateValue(m_SVPAYMENTALLOCATIONDATATABLE);
                if (paymentAllocation != null)
                {
                    result += CallChildApplet(m_PAYMENTTOSPECIFICBILLApplet, new EventDelegate(OnClosePaymentToSpecificBill), new object[] { (DataTable)paymentAllocation });
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Allocated Payment DataTable in OnSavePaymentAllocation().");
                }

            }
			return result;
		}
		#endregion


		#region "AddAllocatedPaymentParentNode():"
		
		/// <summary>
		/// Builds the checkbox node for one bill under Billed Debits. Its label shows the bill key,
		/// bill amount and due date from the row. Its ID is BILLNODE_billKey, which
		/// OnClickStaticNodes and RenderChildNode split to get the key back. For any other parent
		/// ID no label or ID is built and no command is added.
		/// </summary>
		private Result AddAllocatedPaymentParentNode(string p_sParentNodeId,DataRow p_drBill)
		{
			Result result						= Result.Success;
			string sBillTypeText				= NullDefault.StringDefault;
			string sParentNodeId				= NullDefault.StringDefault;
			bool blPartialCheckedStatus					= NullDefault.BoolDefault;
			bool blFullyCheckedStatus			= NullDefault.BoolDefault;
			if (p_drBill != null)
			{
				#region "create Bill debits Node"
				if (p_sParentNodeId.ToUpper().Trim().Equals(m_BILLEDSTATICNODE))
				{
					sBillTypeText				= "Bill#" + Converter.CastToString(p_drBill["gcBillKey"]) + 
													" ( Bill Amount: " + Converter.CastToString(p_drBill["gcBillAmount"]) +
													"; Due Date: " + Converter.CastToString(p_drBill["gcDueDate"]) + " )";
					sParentNodeId				= m_BILLNODE + "_" + Converter.CastToString(p_drBill["gcBillKey"]);
				}
				#endregion

				TreeNodeWeb tnwParentNode		= new TreeNodeWeb(sParentNodeId, sBillTypeText);
				tnwParentNode.HasCheckBox		= true;
				// A node is Checked when every row of the bill that passes the paid-debits filter
				// is checked. It is Partial when at least one is, and otherwise it keeps its
				// default state. Example: rows True, False, True give Partial; rows True, True
				// give Checked.
				result							+= GetCheckedStatusforParentNode(Converter.CastToInt(p_drBill["gcBillKey"]), out blPartialCheckedStatus, out blFullyCheckedStatus);
				if (result.IsSuccess)
				{
					if (blFullyCheckedStatus)
					{
						tnwParentNode.CheckedState= TreeCheckedState.Checked;
					}
					else if (blPartialCheckedStatus)
					{
						tnwParentNode.CheckedState= TreeCheckedState.Partial;
					}
				}
				if (p_sParentNodeId.ToUpper().Trim().Equals(m_BILLEDSTATICNODE))
				{
					result						+= this.Page.AddCommand(new CmdAddTreeNode(m_PAYSPECIFICBILLTree,p_sParentNodeId,tnwParentNode));
				}
			}
			else
			{
				result += new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Failed during Creating object for static node in AddLineItemsParentNode().");
			}
			return result;
		}
		#endregion


		#region "AddBillTypeStaticNode():"
		
		/// <summary>
		/// This method creates the billed and un-billed
		/// node in the tree and adds
		/// </summary>
		/// <param name="p_sNodeId">node id</param>
		/// <param name="p_sNodeName">node text</param>
		/// <returns></returns>
		private Result AddBillTypeStaticNode(string p_sNodeId, string p_sNodeName, DataTable p_dtAllocatePayment)
		{
			// Adds Billed Debits or Un-Billed Debits under Root. The node is marked expandable
			// only when GetAllBillDebits finds rows under the current radio and paid-debits
			// choices, so an empty branch shows no expander.
			Result result				= Result.Success;

            DataRow[] drCollection = null;
			TreeNodeWeb tnwStaticNode	= new TreeNodeWeb(p_sNodeId,p_sNodeName);

			if (p_sNodeId.Equals(m_BILLEDSTATICNODE))
			{
				result					+= GetAllBillDebits(true, p_dtAllocatePayment, out drCollection);
			}
			else if (p_sNodeId.Equals(m_UNBILLEDSTATICNODE))
			{
				result					+= GetAllBillDebits(false, p_dtAllocatePayment, out drCollection);
			}

			if (result.IsSuccess)
			{
				if (drCollection.Length > NullDefault.IntDefault)
				{
					tnwStaticNode.MightHaveChildren	= true;
				}
				else
				{
					tnwStaticNode.MightHaveChildren	= false;
				}
				result						+= this.Page.AddCommand(new CmdAddTreeNode(m_PAYSPECIFICBILLTree,m_ROOT,tnwStaticNode));
			}
			return result;
		}
		#endregion


		#region "AddContextMenuAndEventName():"

		/// <summary>
		/// The menu command names OnClickAllocatedAmount as a string, so that handler's name must
		/// stay in step with it. A null node is ignored.
		/// </summary>
		private Result AddContextMenuAndEventName(TreeNodeWeb p_tnwEditAllocationNode)
		{
			Result result = Result.Success;
			if (p_tnwEditAllocationNode != null)
			{
				MenuCommand mcEditMenu	 = new MenuCommand("Edit Allocated Amount","OnClickAllocatedAmount");
				p_tnwEditAllocationNode.ContextMenu.Add(mcEditMenu);
			}
			return result;
		}
		#endregion


		#region "CreateAllocatedPaymentDataColumns():"
		/// <summary>
		/// This method creates the columns for the allocated payments
		/// </summary>
		/// <returns></returns>
		private Result CreateAllocatedPaymentDataColumns(DataTable p_dtAllocatePayment)
		{
			// Defines the allocated-payment table. gcPaySpecificSearchKey counts up from 1000 in
			// steps of 1 and is the primary key that Rows.Find and every child and sub-child node
			// ID rely on. A row added with an explicit key, as FillAllocatedPayment(DataRow,
			// DataTable) does, keeps that key. Column order is fixed because that overload fills
			// rows by position.
			Result result	= Result.Success;
			try
			{
				DataColumn dcolIdentityColumn									= new DataColumn("gcPaySpecificSearchKey",typeof(int));
				p_dtAllocatePayment.Columns.Add(dcolIdentityColumn);
				p_dtAllocatePayment.Columns["gcPaySpecificSearchKey"].AutoIncrement = true;
				p_dtAllocatePayment.Columns["gcPaySpecificSearchKey"].AutoIncrementSeed = 1000;
				p_dtAllocatePayment.Columns["gcPaySpecificSearchKey"].AutoIncrementStep = 1;

				DataColumn [] colKey = new DataColumn[1];
				colKey[0] = p_dtAllocatePayment.Columns["gcPaySpecificSearchKey"];

				p_dtAllocatePayment.PrimaryKey												= colKey;
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcBillKey"					,typeof(int)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcBillAmount"				,typeof(decimal)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcDueDate"					,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcPaidStatus"				,typeof(bool)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcLineItemIndicator"		,typeof(int)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcUnPaidAmount"				,typeof(decimal)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcAllocatedAmount"			,typeof(decimal)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcKeyValue"					,typeof(int)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcServiceType"				,typeof(int)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcLineItemKey"				,typeof(Int64)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcLineItemCheckedState"		,typeof(bool)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcPaySpecificBill"			,typeof(int)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcAccountKey"				,typeof(int)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcSurCharge"				,typeof(bool)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcServiceBasedTypeIndicator",typeof(int)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcLineItemCode"				,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcLineItemSetup"			,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcAdjustment"				,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcOneoffCharge"				,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcDepositCharge"			,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcDepositAdjustment"		,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcApplicationFee"			,typeof(string)));
				p_dtAllocatePayment.Columns.Add(new DataColumn("gcLineItemSetupDesc"	    ,typeof(string)));

				// These defaults are applied by NewRow. Rows built from line items or un-billed
				// charges therefore start unpaid, without surcharge and with default service
				// values, which the filters and node IDs in this class compare against.
				p_dtAllocatePayment.Columns["gcPaidStatus"].DefaultValue					= false;
				p_dtAllocatePayment.Columns["gcLineItemSetupDesc"].DefaultValue		        = NullDefault.StringDefault;			
				p_dtAllocatePayment.Columns["gcServiceBasedTypeIndicator"].DefaultValue		= NullDefault.IntDefault;			
				p_dtAllocatePayment.Columns["gcServiceType"].DefaultValue					= NullDefault.IntDefault;			
				p_dtAllocatePayment.Columns["gcSurCharge"].DefaultValue						= false;
						
				p_dtAllocatePayment.AcceptChanges();
			}
			catch(Exception ex)
			{
				result += new Result (this,ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to create Allocate Payment DataTable Column in CreateAllocatedPaymentDataColumns().", ex);
			}
			return result;
		}
		#endregion

		
		#region "CreateBillLineItem(): "
		
		private Result CreateBillLineItem(LineItemSetupTypeIndicator p_eLineItemIndicator,decimal p_dLineItemTotalAmount,decimal p_dLineItemTotalAllocatedAmount, long p_iLineItemkey,int p_iServiceType,bool p_bSurCharge,LineItemSetupSrvBasedOption p_eLineItemSetupSrvBasedOption, out string p_sBillLineItem)
		{
			Result result			= Result.Success;
			string sLineItemNode	= NullDefault.StringDefault;
			// Picks the label for a billed child node. Service uses the ServiceDefinitionAssetType
			// name parsed from the service type, plus a reading-based or fixed-charges suffix. A
			// type not listed keeps the default text. Example: a plain one-off charge with key
			// 881, unpaid 120 and allocated 80 reads One-Off Charges #881 ( UnPaid Amount: 120.00;
			// Allocated Amount: 80.00 ).
			switch(p_eLineItemIndicator)
			{
				case LineItemSetupTypeIndicator.Adjustment:
					sLineItemNode	= "Debit Adjustments";
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
					sLineItemNode	= "CDR Application Fees At Cost";
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
					sLineItemNode	= "CDR Application Fees Standard";
					break;
				case LineItemSetupTypeIndicator.CDRDeposit:
					sLineItemNode	= "CDR Deposits";
					break;
				case LineItemSetupTypeIndicator.DepositAdjustment:
					sLineItemNode	= "Deposit Adjustments";
					break;
				case LineItemSetupTypeIndicator.DepositCharge:
					sLineItemNode	= "Deposit Charges";
					break;
				case LineItemSetupTypeIndicator.OneOffCharge:
				{
					string sOneOffCharges		= NullDefault.StringDefault;
					if (p_bSurCharge)
					{
						sOneOffCharges			= "SurCharge";
					}
					else
					{
						sOneOffCharges			= "One-Off Charges";
					}
					sLineItemNode			= sOneOffCharges;
				}
					break;
				case LineItemSetupTypeIndicator.Service:
				{
					// Enum.Parse throws for a service type with no matching
					// ServiceDefinitionAssetType value. RenderChildNode and
					// ResetBilledAllocatedAmountNode call this method inside their own try blocks.
					string sAssetTypeLineItemNode		= (Converter.CastToString((ServiceDefinitionAssetType)Enum.Parse(typeof(ServiceDefinitionAssetType),Converter.CastToString(p_iServiceType))));
					if (p_eLineItemSetupSrvBasedOption	== LineItemSetupSrvBasedOption.ReadingBased)
					{
						sAssetTypeLineItemNode		+= " Reading Based";
					}
					else if (p_eLineItemSetupSrvBasedOption	== LineItemSetupSrvBasedOption.FixedCharges)
					{
						sAssetTypeLineItemNode		+= " Fixed Charges ";
					}
					sLineItemNode			= sAssetTypeLineItemNode;
				}
					break;
				case LineItemSetupTypeIndicator.NSFFee:
					sLineItemNode	= "NSF Fees";
					break;
			}

			// Create Billed Node.
			p_sBillLineItem					= sLineItemNode + " #" + p_iLineItemkey + " ( UnPaid Amount: " + p_dLineItemTotalAmount.ToString("N2")  
												+ "; Allocated Amount: " + p_dLineItemTotalAllocatedAmount.ToString("N2") + " )";
			return result;
		}
		#endregion


		#region "CreateBilledAllocatedPaymentText(): "
		
		/// <summary>
		/// Builds the heading passed to the PaymentAllocation popup for a billed row: the type
		/// label, then # and the line item key. No amounts are included, because
		/// RenderPaymentAllocation passes them to the popup as separate arguments.
		/// </summary>
		private Result CreateBilledAllocatedPaymentText(LineItemSetupTypeIndicator p_eTypeIndicator,DataRow p_drBillItem,int p_iServiceType,LineItemSetupSrvBasedOption p_eLineItemSetupSrvBasedOption ,out string p_sLineItemNodeText)
		{
			Result result		= Result.Success;
			p_sLineItemNodeText = NullDefault.StringDefault;
			switch(p_eTypeIndicator)
			{
				case LineItemSetupTypeIndicator.Adjustment:
					p_sLineItemNodeText		= "Debit Adjustments";
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
					p_sLineItemNodeText		= "CDR Application Fees At Cost";
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
					p_sLineItemNodeText		= "CDR Application Fees Standard";
					break;
				case LineItemSetupTypeIndicator.CDRDeposit:
					p_sLineItemNodeText		= "CDR Deposits";
					break;
				case LineItemSetupTypeIndicator.DepositAdjustment:
					p_sLineItemNodeText		= "Deposit Adjustment";
					break;
				case LineItemSetupTypeIndicator.DepositCharge:
					p_sLineItemNodeText		= "Deposit Charges";
					break;
				case LineItemSetupTypeIndicator.OneOffCharge:
					// The surcharge flag splits one-off charges into two labels, in step with the
					// surcharge segment of the node ID.
					if ((bool)p_drBillItem["gcSurCharge"])
					{
						p_sLineItemNodeText	= "SurCharge";
					}
					else
					{
						p_sLineItemNodeText	= "One-Off Charges";
					}
					break;
				case LineItemSetupTypeIndicator.Service:
				{
					string	sAssetTypeLineItemNode = (Converter.CastToString((ServiceDefinitionAssetType)Enum.Parse(typeof(ServiceDefinitionAssetType),Converter.CastToString(p_iServiceType))));
					if (p_eLineItemSetupSrvBasedOption == LineItemSetupSrvBasedOption.ReadingBased)
					{
						p_sLineItemNodeText	= sAssetTypeLineItemNode + " Reading Based";
					}
					else if (p_eLineItemSetupSrvBasedOption == LineItemSetupSrvBasedOption.FixedCharges)
					{
						p_sLineItemNodeText	= sAssetTypeLineItemNode + " Fixed Charged";
					}
				}
					break;
				case LineItemSetupTypeIndicator.NSFFee:
					p_sLineItemNodeText		= "NSF Fees";
					break;

			}
			p_sLineItemNodeText				+= " #" + Converter.CastToString(p_drBillItem["gcLineItemKey"]);
			return result;
		}
		#endregion


		#region "CreatePaySpecificDataColumns():"

		/// <summary>
		/// Defines the table handed to the PaymentToSpecificBill applet. gcPayOrder counts up from
		/// 1, so rows are numbered in the order FillPaySpecificDataTable adds them, which is the
		/// order of the checked rows ExtractAllocatedPaySpecificItems selects.
		/// </summary>
		private Result CreatePaySpecificDataColumns(DataTable p_dtPaySpecificBill)
		{
			Result result	= Result.Success;
			try
			{
				DataColumn dcolIdentityColumn									= new DataColumn("gcPayOrder",typeof(int));
				p_dtPaySpecificBill.Columns.Add(dcolIdentityColumn);
				p_dtPaySpecificBill.Columns["gcPayOrder"].AutoIncrement			= true;
				p_dtPaySpecificBill.Columns["gcPayOrder"].AutoIncrementSeed		= 1;
				p_dtPaySpecificBill.Columns["gcPayOrder"].AutoIncrementStep		= 1;

				DataColumn [] colKey											= new DataColumn[1];
				colKey[0]														= p_dtPaySpecificBill.Columns["gcPayOrder"];


				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcBillKey",typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAllocatedAmount",typeof(decimal)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAdjustmentKey",typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcOneoffChargeKey",typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositChargeKey",typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositAdjustmentKey",typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcApplicationFeeKey",typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemKey",typeof(Int64)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcPaySpecificBill",typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemSetup",typeof(string)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAdjustment",typeof(string)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcOneoffCharge",typeof(string)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositCharge",typeof(string)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositAdjustment",typeof(string)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcApplicationFee",typeof(string)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemCode",typeof(string)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAccountKey",typeof(int)));
				p_dtPaySpecificBill.AcceptChanges();
			}
			catch(Exception ex)
			{
				result += new Result (this,ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to create Allocate Payment DataTable Column in CreateAllocatedPaymentDataColumns().", ex);
			}
			return result;
		}
		#endregion


		#region "CreateUnBilledAllocatedPaymentText():"
		
		/// <summary>
		/// Popup heading for an un-billed row. It uses the charge's own description when it has
		/// one, otherwise a fixed type label, then # and the charge's key value. Service is not
		/// listed, so it reaches default and only the default text precedes the key.
		/// </summary>
		private Result CreateUnBilledAllocatedPaymentText(LineItemSetupTypeIndicator p_eTypeIndicator, DataRow p_drAllocatedPayment, out string p_sAllocatedPaymentNodeText)
		{
			Result result		= Result.Success;
			p_sAllocatedPaymentNodeText		= NullDefault.StringDefault;

			switch(p_eTypeIndicator)
			{
				case LineItemSetupTypeIndicator.Adjustment:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "Debit Adjustments";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "CDR Application  Fees At Cost";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "CDR Application  Fees Standard";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				case LineItemSetupTypeIndicator.CDRDeposit:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "CDR Deposits";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				case LineItemSetupTypeIndicator.DepositAdjustment:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "Deposit Adjustment";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				case LineItemSetupTypeIndicator.DepositCharge:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "Deposit Charges";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				case LineItemSetupTypeIndicator.OneOffCharge:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "One-Off Charges";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				case LineItemSetupTypeIndicator.NSFFee:
					if (Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						p_sAllocatedPaymentNodeText		= "NSF Fees";
					}
					else
					{
						p_sAllocatedPaymentNodeText		= Converter.CastToString(p_drAllocatedPayment["gcLineItemSetupDesc"]);
					}
					break;
				default:
					break;
			}
			// Un-billed rows are identified by gcKeyValue, the charge key from the un-billed data
			// set, rather than a line item key.
			p_sAllocatedPaymentNodeText		            += " #" + Converter.CastToString(p_drAllocatedPayment["gcKeyValue"]);
			return result;
		}
		#endregion


		#region "CreateUnBilledCharges():"
		
		/// <summary>
		/// CreateUnBilledCharges(): This method create the Child
		/// node text for all Un-billed charges.
		/// </summary>
		/// <param name="p_eLineItemIndicator"></param>
		/// <param name="p_dUnBilledTotalAmount"></param>
		/// <param name="p_sAllocatedPayment"></param> 
		/// <returns></returns>
		private Result CreateUnBilledCharges(LineItemSetupTypeIndicator p_eLineItemIndicator, decimal p_dUnBilledTotalAmount, out string p_sAllocatedPayment)
		{
			// Label of an un-billed group node: the type label plus the summed unpaid amount of
			// the group. Example: deposit charges totalling 75 read Deposit Charges ( Amount:
			// 75.00 ).
			Result result					= Result.Success;
			string sAllocatedPaymentNode	= NullDefault.StringDefault;
			switch(p_eLineItemIndicator)
			{
				case LineItemSetupTypeIndicator.Adjustment:
					sAllocatedPaymentNode	                     = "Debit Adjustments";
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
					sAllocatedPaymentNode	                     = "CDR Application Fees At Cost";
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
					sAllocatedPaymentNode	                    = "CDR Application Fees Standard";
					break;
				case LineItemSetupTypeIndicator.CDRDeposit:
					sAllocatedPaymentNode	                    = "CDR Deposits";
					break;
				case LineItemSetupTypeIndicator.DepositAdjustment:
					sAllocatedPaymentNode	                    = "Deposit Adjustments";
					break;
				case LineItemSetupTypeIndicator.DepositCharge:
					sAllocatedPaymentNode	                    = "Deposit Charges";
					break;
				case LineItemSetupTypeIndicator.OneOffCharge:
					sAllocatedPaymentNode	                    = "One-Off Charges";
					break;
				case LineItemSetupTypeIndicator.NSFFee:
					sAllocatedPaymentNode	                    = "NSF Fees";
					break;
			}
			p_sAllocatedPayment	                            = sAllocatedPaymentNode + " ( Amount: " + p_dUnBilledTotalAmount.ToString("N2") + " )";
			return result;
		}
		#endregion


		#region "CreateUnBillSubChildCharges():"
		
		/// <summary>
		/// Label of one un-billed sub-child. It starts with the description or type label, then #
		/// and the key value, then the row's unpaid and allocated amounts. The indicator column
		/// holds the enum's number, and Enum.Parse turns its string form back into the enum.
		/// </summary>
		private Result CreateUnBillSubChildCharges(DataRow p_drSubChildBillItem, out string p_sUnBilledItem)
		{
			Result result			= Result.Success;
			p_sUnBilledItem			= NullDefault.StringDefault;
			string sBillItemTypeText= NullDefault.StringDefault;
			LineItemSetupTypeIndicator eLineItemIndicator = (LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator),Converter.CastToString(p_drSubChildBillItem["gcLineItemIndicator"]));
			switch (eLineItemIndicator)
			{
				case LineItemSetupTypeIndicator.Adjustment:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "Debit Adjustments";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText	    += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "CDR Application Fees At Cost";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "CDR Application Fees Standard";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				case LineItemSetupTypeIndicator.DepositAdjustment:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "Deposit Adjustments";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				case LineItemSetupTypeIndicator.DepositCharge:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "Deposit Charges";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				case LineItemSetupTypeIndicator.OneOffCharge:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "One-Off Charges";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				case LineItemSetupTypeIndicator.CDRDeposit:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "CDR Deposits";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				case LineItemSetupTypeIndicator.NSFFee:
					if (Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]) == NullDefault.StringDefault)
					{
						sBillItemTypeText	= "NSF Fees";
					}
					else
					{
						sBillItemTypeText	= Converter.CastToString(p_drSubChildBillItem["gcLineItemSetupDesc"]);
					}
					sBillItemTypeText += " #" + Converter.CastToString(p_drSubChildBillItem["gcKeyValue"]);
					break;
				default:
					break;
			}
			// Both amounts come from the row. FillsUnBilledCharges seeds them from UNPAIDAMT
			// before any saved or edited allocation replaces the allocated one.
			p_sUnBilledItem						= sBillItemTypeText + " ( UnPaid Amount: " + ((decimal)p_drSubChildBillItem["gcUnPaidAmount"]).ToString("N2")  
												+ " ; Allocated Amount: " + ((decimal)p_drSubChildBillItem["gcAllocatedAmount"]).ToString("N2")  + " )";
			return result;
		}
		#endregion


		#region "DisplayMessage():"
		/// <summary>
		/// Opens Message Box.
		/// </summary>
		/// <returns></returns>
		private Result DisplayMessage (string p_sMessageID, decimal p_dAllocatedAmount, decimal p_dPaymentAmount)
		{
			Result result					= Result.Success;
			string sMessageText				= NullDefault.StringDefault;
		
			if (p_sMessageID.Length > NullDefault.IntDefault)
			{
				result						+= ServerApplication.Strings.LoadLocalString(ref sMessageText, this, p_sMessageID);
			}

			if (result.IsSuccess)
			{
				// A payment amount above NullDefault.DecimalDefault marks the over-allocation
				// case. Both amounts are formatted into the text, and a Yes/No box opens with No
				// preselected, answering to OnSavePaymentAllocation. Callers passing the default
				// amount get a plain OK box with the text unformatted.
				if (p_dPaymentAmount	> NullDefault.DecimalDefault)
				{
					sMessageText			= string.Format(sMessageText, p_dAllocatedAmount.ToString("N2"), p_dPaymentAmount.ToString("N2"));
					result					+= OpenMessageBox(sMessageText, CmdShowMessageBox.MessageBoxType.YesNo , OnSavePaymentAllocation, CmdShowMessageBox.MessageBoxButton.No);
				}
				else
				{
					result					+= OpenMessageBox(sMessageText, CmdShowMessageBox.MessageBoxType.OK);
				}
			}
			return result;
		}

		#endregion


		#region "ExpandsBilledNodes():"
		/// <summary>
		/// This method expands the all debit child nodes
		/// </summary>
		/// <param name="p_drAllocatePayment"></param>
		/// <param name="p_dtAllocatePayment"></param>
		/// <param name="p_arrBillKeys"></param>
		/// <returns></returns>
		private Result ExpandsBilledNodes(DataRow p_drAllocatePayment, DataTable p_dtAllocatePayment, ref ArrayList p_arrBillKeys)
		{
			// Opens one bill node while saved selections are restored, but only for a bill that is
			// partly selected. Each bill key above 1 is handled once, tracked in p_arrBillKeys.
			// The bill needs at least one unchecked row (unpaid only while paid debits are hidden)
			// and at least one checked row. RenderChildNode then adds its children under
			// BILLNODE_billKey. A bill with no unchecked rows stays collapsed.
			Result result			= Result.Success;
			try
			{
				bool blPaidDebit		= NullDefault.BoolDefault;
				result				+= GetPaidDebits(out blPaidDebit);
				if (result.IsSuccess && Converter.CastToInt(p_drAllocatePayment["gcBillkey"]) > 1 && !p_arrBillKeys.Contains(Converter.CastToInt(p_drAllocatePayment["gcBillkey"])))
				{
					p_arrBillKeys.Add(Converter.CastToInt(p_drAllocatePayment["gcBillkey"]));
					DataRow[] drBillKeys    = null;

					string	sFilter		= "gcBillKey = " + Converter.CastToInt(p_drAllocatePayment["gcBillkey"]) + " AND gcLineItemCheckedState = FALSE ";
					if (blPaidDebit == false)
					{
						sFilter				+= " AND gcPaidStatus = FALSE";
					}
					drBillKeys				= p_dtAllocatePayment.Select(sFilter,"gcDueDate");
					if (drBillKeys.Length > NullDefault.IntDefault)
					{

						// Expands all checked nodes.
						DataRow[] drCheckedBillKeys    = p_dtAllocatePayment.Select("gcBillKey = " + Converter.CastToInt(p_drAllocatePayment["gcBillkey"]) + " AND gcLineItemCheckedState = TRUE","gcDueDate");

						if (drCheckedBillKeys.Length > NullDefault.IntDefault)
						{
							bool blIsExists				= NullDefault.BoolDefault;
							foreach(DataRow drBilledPayment in drCheckedBillKeys)
							{
								string sChildId			= "BILLNODE_" + Converter.CastToString(drBilledPayment["gcBillKey"]);
								// blIsExists makes the bill's children render once, even when
								// several checked rows belong to it.
								if (blIsExists == false)
								{
									result				+= RenderChildNode(sChildId); 
									blIsExists			=  true;
								}
								string sSearch			= "gcBillKey = " + Converter.CastToInt(drBilledPayment["gcBillkey"]) + " AND gcLineItemIndicator = " + Converter.CastToInt(drBilledPayment["gcLineItemIndicator"]) 
														+ " AND gcSurCharge = " + (bool)drBilledPayment["gcSurCharge"]
														+ " AND gcServiceBasedTypeIndicator = " + Converter.CastToInt(drBilledPayment["gcServiceBasedTypeIndicator"])
														+ " AND gcLineItemCheckedState = FALSE "; 
								if (blPaidDebit == false)
								{
									sSearch				+= " AND gcPaidStatus = FALSE";
								}
								p_dtAllocatePayment.Select(sSearch,"gcDueDate");
								p_dtAllocatePayment.Select("gcBillKey = " + Converter.CastToInt(drBilledPayment["gcBillkey"]) + " AND gcLineItemIndicator = " + Converter.CastToInt(drBilledPayment["gcLineItemIndicator"]) 
									+ " AND gcSurCharge = " + (bool)drBilledPayment["gcSurCharge"]
									+ " AND gcServiceBasedTypeIndicator = " + Converter.CastToInt(drBilledPayment["gcServiceBasedTypeIndicator"])
									+ " AND gcLineItemCheckedState = TRUE","gcDueDate"); 

							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				result				+= new Result (this,ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Operation Failed in ExpandsBilledNodes().", ex);
			}
			return result;
		}
		#endregion

		
		#region "ExpandsSavedNodes(): For User Interface"
		/// <summary>
		/// This method Expands Nodes which were expanded before applet was close.
		/// </summary>
		/// <param name="p_dtBilledLineItems"></param>
		/// <returns></returns>
		private Result ExpandsSavedNodes(DataTable p_dtBilledLineItems)
		{
			// Reopens the branches that hold checked rows. It walks the stored table, not the
			// parameter. The first checked billed row lists the bills under Billed Debits, and the
			// first checked un-billed row lists the groups under Un-Billed Debits. Each checked
			// row then asks ExpandsBilledNodes or ExpandsUnBilledNodes to open its own bill or
			// group. The parameter is the table ExpandsBilledNodes searches: RenderTree passes the
			// full stored table, ReRenderTree the bill-limited copy.
			Result result					= Result.Success;
			if (p_dtBilledLineItems != null)
			{
				// Get all Checked Nodes.
                DataTable dtAllocatePayment = null;
				// GetAllocatePayment hands back an empty table when the entry is missing, so the
				// count test below has a table to read even then.
				result						+= GetAllocatePayment(out dtAllocatePayment);
				if (dtAllocatePayment.Rows.Count > NullDefault.IntDefault)
				{
					bool blUnBilledFlag		= NullDefault.BoolDefault;
					bool blBilledFlag		= NullDefault.BoolDefault;
					ArrayList arrBillKeys	= new ArrayList();
					ArrayList arrChildNode  = new ArrayList();
					foreach (DataRow drAllocatedPayment in dtAllocatePayment.Rows)
					{
						if ((bool)drAllocatedPayment["gcLineItemCheckedState"])
						{
							// A DBNull bill key is what separates un-billed rows from billed ones
							// here.
							if (drAllocatedPayment["gcBillkey"] != System.DBNull.Value)
							{
								if (blBilledFlag == false)
								{
									blBilledFlag	= true;
									result			+= RenderBilledLineItems(m_BILLEDSTATICNODE);
								}
								if (result.IsSuccess)
								{
									result			+= ExpandsBilledNodes(drAllocatedPayment, p_dtBilledLineItems, ref arrBillKeys);
								}
							}
							else
							{
								// The un-billed flag is set only after a successful
								// RenderChildNode, so the render is attempted again for the next
								// checked un-billed row if it failed.
								if (blUnBilledFlag == false)
								{
									result			+= RenderChildNode(m_UNBILLEDSTATICNODE);
								}

								if (result.IsSuccess)
								{
									blUnBilledFlag		= true;
									result				+= ExpandsUnBilledNodes(drAllocatedPayment, dtAllocatePayment, ref arrChildNode);
								}
							}
						}
					}
				}
			}
			return result;
		}
		#endregion


		#region "ExpandsUnBilledNodes():"
		/// <summary>
		/// For a checked un-billed row, finds the un-billed rows with the same indicator and opens
		/// the group's sub-children when some are unchecked and some checked. The group ID is
		/// rebuilt from the first checked row by due date, with the lowest search key of that
		/// indicator as its last segment; ResetUnBilledAllocatedAmountNode builds the same form.
		/// p_arrChildNodeID keeps each ID from being rendered twice.
		/// </summary>
		private Result ExpandsUnBilledNodes(DataRow p_drAllocatedPayment,DataTable p_dtAllocatePayment,ref ArrayList p_arrChildNodeID)
		{
			Result result					= Result.Success;
			try
			{
				if((bool)p_drAllocatedPayment["gcLineItemCheckedState"])
				{
					string sAccountKeyChild	= " gcBillKey IS NULL ";
					sAccountKeyChild		+= " AND gcLineItemIndicator = " + Converter.CastToInt(p_drAllocatedPayment["gcLineItemIndicator"]);
					string sUnCheckedSearch = sAccountKeyChild + " AND gcLineItemCheckedState = FALSE";

					DataRow[] drUnChecked	= p_dtAllocatePayment.Select(sUnCheckedSearch,"gcDueDate");
					// The row passed in satisfies this filter itself, so index 0 exists. Sorting
					// by gcPaySpecificSearchKey makes that entry the lowest key of the indicator.
					DataRow[] draccountNode = p_dtAllocatePayment.Select(sAccountKeyChild,"gcPaySpecificSearchKey");
					int paySpecificKey      = Converter.CastToInt(draccountNode[0]["gcPaySpecificSearchKey"]);
                    if (drUnChecked.Length > NullDefault.IntDefault)
					{
						string sCheckedSearch			= sAccountKeyChild + " AND gcLineItemCheckedState = TRUE";
						DataRow[] drChecked				= p_dtAllocatePayment.Select(sCheckedSearch,"gcDueDate");

						if(drChecked.Length > NullDefault.IntDefault)
						{
							// Example: a checked row with indicator 3, service type 0, surcharge
							// False and service-based 0, and a lowest key of 1005, give
							// BILLCHILDNODE_d_3_0_False_0_1005, with d the text of
							// NullDefault.IntDefault.
							string strChildId		    = "BILLCHILDNODE_" + NullDefault.IntDefault + "_" + Converter.CastToInt(drChecked[0]["gcLineItemIndicator"]) + "_" + Converter.CastToInt(drChecked[0]["gcServiceType"]) + "_" + Converter.CastToString(drChecked[0]["gcSurCharge"]) + "_" + Converter.CastToInt(drChecked[0]["gcServiceBasedTypeIndicator"])+"_"+paySpecificKey;

							if (!(p_arrChildNodeID.Contains(strChildId)))
							{
								result				+= RenderSubChildNodes(strChildId);
								p_arrChildNodeID.Add(strChildId);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				result				+= new Result (this,ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Operation Failed in ExpandsUnBilledNodes().", ex);
			}
			return result;
		}
		#endregion


		#region "FillAllocatedPayment(): "
		
		/// <summary>
		/// Copies one allocated-payment row by position into another table with the same layout.
		/// The search key is kept, so node IDs built from the copy still match rows in the stored
		/// table. The value list must follow the column order of CreateAllocatedPaymentDataColumns.
		/// </summary>
		private Result FillAllocatedPayment(DataRow p_drAllocatedPayment, DataTable p_dtAllocatePayment)
		{
			Result result			= Result.Success;
			try
			{
				p_dtAllocatePayment.Rows.Add(new object[] 
				{
					p_drAllocatedPayment["gcPaySpecificSearchKey"],
					p_drAllocatedPayment["gcBillKey"],
					p_drAllocatedPayment["gcBillAmount"],
					p_drAllocatedPayment["gcDueDate"],
					p_drAllocatedPayment["gcPaidStatus"],
					p_drAllocatedPayment["gcLineItemIndicator"],
					p_drAllocatedPayment["gcUnPaidAmount"],
					p_drAllocatedPayment["gcAllocatedAmount"],
					p_drAllocatedPayment["gcKeyValue"],
					p_drAllocatedPayment["gcServiceType"],
					p_drAllocatedPayment["gcLineItemKey"],
					p_drAllocatedPayment["gcLineItemCheckedState"],
					p_drAllocatedPayment["gcPaySpecificBill"],
					p_drAllocatedPayment["gcAccountKey"],
					p_drAllocatedPayment["gcSurCharge"],
					p_drAllocatedPayment["gcServiceBasedTypeIndicator"],
					p_drAllocatedPayment["gcLineItemCode"],
					p_drAllocatedPayment["gcLineItemSetup"],
					p_drAllocatedPayment["gcAdjustment"],
					p_drAllocatedPayment["gcOneoffCharge"],
					p_drAllocatedPayment["gcDepositCharge"],
					p_drAllocatedPayment["gcDepositAdjustment"],
					p_drAllocatedPayment["gcApplicationFee"],
					p_drAllocatedPayment["gcLineItemSetUpdesc"]
				});
			}
			catch(Exception ex)
			{
				result	+= new Result (this,ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to load Allocate Payments object in FillAllocatedPayment().", ex);
			}
			return result;
		}

		#endregion


		#region "FillAllocatedPayment():"
		/// <summary>
		/// This methods fills up DataTable with relevent 
		/// LineItem values
		/// </summary>
		/// <param name="p_objLineItem"></param>
		/// <param name="p_dtPaySpecificBill"></param>
		/// <param name="p_dtAllocatePayment"></param>
		/// <returns></returns>
		private Result FillAllocatedPayment(ILineItem p_objLineItem, DataTable p_dtPaySpecificBill, DataTable p_dtAllocatePayment)
		{
			// Adds one billed line item to the table when it passes the pending-state filter. Its
			// unpaid amount is summed by type from its account or deposit transactions, and a
			// missing or negative sum leaves it out. A matching pay-specific row supplies the
			// allocated amount and checks the row. Otherwise the row is unchecked and its
			// allocated amount starts equal to the unpaid amount.
			Result result							= Result.Success;
			bool blPending							= false;
			// The pending-state check comes first; a line item that does not pass it adds no row
			// at all.
			result									+= this.CheckForLineItemPendingState(p_objLineItem.LineItemKey, out blPending);
			if (result.IsSuccess)
			{
				if (blPending)
				{
					DataRow drAllocatePayment				= p_dtAllocatePayment.NewRow();
					drAllocatePayment["gcPaidStatus"]		= p_objLineItem.IsPaid;
					LineItemSetupTypeIndicator eTypeIndicator	= p_objLineItem.LineItemSetup.TypeIndicator;
					// Deposit types read DepositTransactions, and the other listed types read
					// AccountTransactions. A type missing from this switch never gets
					// gcUnPaidAmount, so the test below drops it.
					switch (p_objLineItem.LineItemSetup.TypeIndicator)
					{
						case LineItemSetupTypeIndicator.Adjustment:
							result				    += this.SetUnpaidAmount(p_objLineItem.AccountTransactions,eTypeIndicator, ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.OneOffCharge:
							result					+= this.SetUnpaidAmount(p_objLineItem.AccountTransactions,eTypeIndicator,ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.Service:
							result					+= this.SetUnpaidAmount(p_objLineItem.AccountTransactions, eTypeIndicator,ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.DepositCharge:
							result					+= this.SetUnpaidAmount(p_objLineItem.DepositTransactions,eTypeIndicator,ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.CDRDeposit:
							result					+= this.SetUnpaidAmount(p_objLineItem.DepositTransactions, eTypeIndicator,ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.DepositAdjustment:
							result					+= this.SetUnpaidAmount(p_objLineItem.DepositTransactions, eTypeIndicator,ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
							result					+= this.SetUnpaidAmount(p_objLineItem.AccountTransactions, eTypeIndicator,ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
							result					+= this.SetUnpaidAmount(p_objLineItem.AccountTransactions, eTypeIndicator,ref drAllocatePayment);
							break;
						case LineItemSetupTypeIndicator.NSFFee:
							result					+= this.SetUnpaidAmount(p_objLineItem.AccountTransactions, eTypeIndicator,ref drAllocatePayment);
							break;
					}
					// A sum of exactly zero passes, giving a row with 0.00 unpaid.
					if ((drAllocatePayment["gcUnPaidAmount"] != System.DBNull.Value) &&	Converter.CastToDouble(drAllocatePayment["gcUnPaidAmount"]) >= 0)
					{
						if (result.IsSuccess)
						{
							result									+= SetAllocatedAmount(p_objLineItem, p_dtPaySpecificBill, ref drAllocatePayment);
						}
						if (result.IsSuccess)
						{
							// The bill amount is written as N2 text into its decimal column, and
							// the due date as a short date string, which is what bill node labels
							// display.
							drAllocatePayment["gcLineItemKey"]      = p_objLineItem.LineItemKey;
							drAllocatePayment["gcLineItemCode"]		= p_objLineItem.LineItemSetup.Code;
							drAllocatePayment["gcBillKey"]          = p_objLineItem.Bill.BillKey;
							drAllocatePayment["gcBillAmount"]       = p_objLineItem.Bill.BillAmount.ToString("N2");	
							drAllocatePayment["gcDueDate"]          = p_objLineItem.Bill.DueDate.ToShortDateString();	
							drAllocatePayment["gcLineItemIndicator"]= p_objLineItem.LineItemSetup.TypeIndicator;
							drAllocatePayment["gcAccountKey"]		= p_objLineItem.Bill.Account.AccountKey;
							drAllocatePayment["gcLineItemSetup"]    = p_objLineItem.LineItemSetup.Code;

							// these are optional fields, might be null.
							if (drAllocatePayment["gcAllocatedAmount"] == System.DBNull.Value)
							{
								// With no saved allocation found, the whole unpaid amount is
								// offered as the allocation.
								drAllocatePayment["gcAllocatedAmount"]	= drAllocatePayment["gcUnPaidAmount"];
							}
							if (drAllocatePayment["gcSurCharge"] == System.DBNull.Value)
							{
								drAllocatePayment["gcSurCharge"]	= false;
							}
							try
							{
								// The row is accepted at once, so the stored table carries no
								// pending row changes.
								p_dtAllocatePayment.Rows.Add(drAllocatePayment);
								p_dtAllocatePayment.AcceptChanges();
							}
							catch (Exception e)
							{
								result	+= new Result (this,ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to fill Allocate Payments DataTable in FillLineItem().", e);
							}
						}
					}
				}
			}
			return result;
		}
		#endregion


	
		#region "FillPaySpecificDataTable():"
		/// <summary>
		/// Fill DataTable that is used by PaymentToSpecificBill
		/// applet.
		/// </summary>
		/// <param name="p_drAllocatedPayment"></param>
		/// <param name="p_dtPaySpecificBill"></param>
		/// <returns></returns>
		private Result FillPaySpecificDataTable(DataRow p_drAllocatedPayment, DataTable p_dtPaySpecificBill)
		{
			// Copies the shared columns from a checked allocated row, then routes its gcKeyValue
			// and gcLineItemSetup into the key and text columns of its type. Several types share a
			// pair: CDR deposits and both CDR application fee types use the ApplicationFee pair,
			// and NSF fees use the OneoffCharge pair. SetAllocatedAmount(DataRow, ...) matches NSF
			// fees and application fees on those same key columns. Service rows get no type key.
			Result result = Result.Success;
			DataRow drPaySpecificBill                                 = p_dtPaySpecificBill.NewRow();
			drPaySpecificBill["gcBillKey"]                            = p_drAllocatedPayment["gcBillKey"];
			drPaySpecificBill["gcAllocatedAmount"]                    = p_drAllocatedPayment["gcAllocatedAmount"];
			drPaySpecificBill["gcLineItemKey"]                        = p_drAllocatedPayment["gcLineItemKey"];
			drPaySpecificBill["gcPaySpecificBill"]                    = p_drAllocatedPayment["gcPaySpecificBill"];
			drPaySpecificBill["gcAccountKey"]                         = p_drAllocatedPayment["gcAccountKey"];
			drPaySpecificBill["gcLineItemSetup"]                      = p_drAllocatedPayment["gcLineItemSetup"];
			drPaySpecificBill["gcAdjustment"]                         = p_drAllocatedPayment["gcAdjustment"];
			drPaySpecificBill["gcOneoffCharge"]                       = p_drAllocatedPayment["gcOneoffCharge"];
			drPaySpecificBill["gcDepositCharge"]                      = p_drAllocatedPayment["gcDepositCharge"];
			drPaySpecificBill["gcDepositAdjustment"]                  = p_drAllocatedPayment["gcDepositAdjustment"];
			drPaySpecificBill["gcApplicationFee"]                     = p_drAllocatedPayment["gcApplicationFee"];
			drPaySpecificBill["gcLineItemCode"]                       = p_drAllocatedPayment["gcLineItemCode"];

			LineItemSetupTypeIndicator eLineItemSetUpTypeIndicator  = (LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator),Converter.CastToString(p_drAllocatedPayment["gcLineItemIndicator"]));
			switch (eLineItemSetUpTypeIndicator)
			{
				case LineItemSetupTypeIndicator.Adjustment:
					drPaySpecificBill["gcAdjustmentKey"]                = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcAdjustment"]                   = p_drAllocatedPayment["gcLineItemSetup"];
					break;
				case LineItemSetupTypeIndicator.OneOffCharge:
					drPaySpecificBill["gcOneoffChargeKey"]              = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcOneoffCharge"]                 = p_drAllocatedPayment["gcLineItemSetup"];
                    break;
				case LineItemSetupTypeIndicator.DepositCharge:
					drPaySpecificBill["gcDepositChargeKey"]             = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcDepositCharge"]                = p_drAllocatedPayment["gcLineItemSetup"];
					break;
				case LineItemSetupTypeIndicator.CDRDeposit:
					drPaySpecificBill["gcApplicationFeeKey"]            = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcApplicationFee"]               = p_drAllocatedPayment["gcLineItemSetup"];
					break;
				case LineItemSetupTypeIndicator.DepositAdjustment:
					drPaySpecificBill["gcDepositAdjustmentKey"]         = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcDepositAdjustment"]            = p_drAllocatedPayment["gcLineItemSetup"];
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
					drPaySpecificBill["gcApplicationFeeKey"]            = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcApplicationFee"]               = p_drAllocatedPayment["gcLineItemSetup"];
					break;
				case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
					drPaySpecificBill["gcApplicationFeeKey"]            = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcApplicationFee"]               = p_drAllocatedPayment["gcLineItemSetup"];
					break;
				case LineItemSetupTypeIndicator.NSFFee:
					drPaySpecificBill["gcOneoffChargeKey"]              = p_drAllocatedPayment["gcKeyValue"];
					drPaySpecificBill["gcOneoffCharge"]                 = p_drAllocatedPayment["gcLineItemSetup"];
					break;
			}
			try
			{
				p_dtPaySpecificBill.Rows.Add(drPaySpecificBill);
				p_dtPaySpecificBill.AcceptChanges();
			}
			catch(Exception e)
			{
				result	+= new Result (this,ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to fill Allocate Payments DataTable in FillPaySpecificDataTable().", e);
			}
			return result;		
		}
		#endregion


		#region "FillsUnBilledCharges():"

		/// <summary>
		/// Turns each row of the first table in the un-billed data set into an allocated-payment
		/// row with no bill key, which is what marks it un-billed everywhere else. Unpaid and
		/// allocated amounts both start from UNPAIDAMT, and SetAllocatedAmount then applies any
		/// saved allocation and checked state. A data set with no tables adds nothing.
		/// </summary>
		private Result FillsUnBilledCharges(DataSet p_dsUnBilledCharges , int p_iAccountkey, DataTable p_dtPaySpecificBill, DataTable p_dtAllocatePayment)
		{
			Result result		= Result.Success;

			if (p_dsUnBilledCharges.Tables.Count > 0)
			{
				DataRow drAllocatePayment	= null;
				foreach (DataRow drRow in p_dsUnBilledCharges.Tables[0].Rows)
				{
					drAllocatePayment	                = p_dtAllocatePayment.NewRow();
					drAllocatePayment["gcLineItemIndicator"]     = drRow["TYPEINDICATOR"];
					drAllocatePayment["gcUnPaidAmount"]          = drRow["UNPAIDAMT"];											// Used for nodes only
					drAllocatePayment["gcAllocatedAmount"]       = drRow["UNPAIDAMT"];
					drAllocatePayment["gcLineItemSetupDesc"]     = drRow["DESCRIPTION"];
					drAllocatePayment["gcAccountkey"]		     = p_iAccountkey;
					drAllocatePayment["gcKeyValue"]              = drRow["KeyValue"];
					drAllocatePayment["gcLineItemSetup"]         = drRow["Lineitem"];
					result                          += SetAllocatedAmount(drRow, p_dtPaySpecificBill, ref drAllocatePayment);
					if (result.IsSuccess)
					{
						// An allocated amount equal to NullDefault.DoubleDefault after the lookup
						// falls back to UNPAIDAMT.
						if (Converter.CastToDouble(drAllocatePayment["gcAllocatedAmount"]) == NullDefault.DoubleDefault)
						{
							drAllocatePayment["gcAllocatedAmount"]	 = drRow["UNPAIDAMT"];
						}
					}
					p_dtAllocatePayment.Rows.Add(drAllocatePayment);
					p_dtAllocatePayment.AcceptChanges();
				}
			}
			return result;
		}

		#endregion


		#region "GetActionNodeId():"
		/// <summary>
		/// This method returns node id that is clicked by the user.
		/// </summary>
		/// <returns></returns>
		private Result GetActionNodeId(out string p_sActionNodeId)
		{
			// Reads the ID of the node the last tree event acted on. Without a tree state the ID
			// stays at the default text and an error is returned.
			Result result				= Result.Success;
			p_sActionNodeId				= NullDefault.StringDefault;

			TreeSelectionState treeState = this.GetControlValueContaining(m_PAYSPECIFICBILLTree) as TreeSelectionState;
			if (treeState != null)
			{
				p_sActionNodeId			= treeState.ActionNodeId;
			}
			else
			{
				result                  += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"Null Tree State in GetActionNodeId");
			}
			return result;
		}
		#endregion


		#region "GetAllBillDebits(): used for OnCLickStaticnodes() and AddBillTypeStaticNode()"
		/// <summary>
		/// This methods call only within AddBillTypeStaticNode() and OnClickStaticNodes() to get
		/// child node of the each static node.
		/// </summary>
		/// <param name="p_bBillTypeDebit"></param>
		/// <param name="p_drBillDebits"></param>
		/// <returns></returns>
		private Result GetAllBillDebits(bool p_bBillTypeDebit,DataTable p_dtAllocatePayment, out DataRow[] p_drBillDebits)
		{
			// Returns the rows that populate a static node, sorted by gcDueDate descending. Billed
			// rows come from a copy of the stored table trimmed to the chosen number of bills by
			// LoadLineItems, keeping bill keys above 1. Un-billed rows are the stored rows with no
			// bill key. While paid debits are hidden, both add gcPaidStatus = FALSE. An exception
			// becomes a NULLComponent error.
			Result result						= Result.Success;
			p_drBillDebits						= null;
			try
			{
				#region DataCollection of Bill

				// Get all Billed Payments.
				int iBillSelection				= NullDefault.IntDefault;
				bool blPaidDebits				= NullDefault.BoolDefault;
				result							+= GetSelectedDisplayBills(out iBillSelection);
				if (result.IsSuccess)
				{
					result						+= GetPaidDebits(out blPaidDebits);
				}
               
				#endregion
				if (result.IsSuccess)
				{
					if (p_dtAllocatePayment != null)
					{
						#region Bill Type

						string sSearchExpression				= NullDefault.StringDefault;
						string sSortBy							= "gcDueDate DESC";
						if (p_bBillTypeDebit)
						{
							DataTable dtLineItems = null;
							result			+= LoadLineItems(iBillSelection, blPaidDebits , out dtLineItems);
							if (result.IsSuccess)
							{
								if (blPaidDebits == false)
								{
									sSearchExpression	= "gcBillKey > 1 AND gcPaidStatus = FALSE";
								}
								else
								{
									sSearchExpression	= "gcBillKey > 1";
								}
								p_drBillDebits	        = dtLineItems.Select(sSearchExpression, sSortBy);
							}
						}
						else
						{
							if (blPaidDebits == false)
							{
								sSearchExpression		= "gcBillKey IS NULL AND gcPaidStatus = FALSE";
							}
							else
							{
								sSearchExpression		= "gcBillKey IS NULL";
							}
							p_drBillDebits				= p_dtAllocatePayment.Select(sSearchExpression, sSortBy);
						}

						#endregion
					}
					else
					{
						result	+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Allocated Payment object in GetAllBillDebits().");
					}
				}
			}
			catch(Exception ex)
			{
				result	+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Allocated Payment object in GetAllBillDebits().", ex);
			}
			return result;
		}
		#endregion

	
		#region "GetCheckedChildNodes():"
		/// <summary>
		/// This methods collects the Pay Specific search keys of a Checked Node.
		/// </summary>
		/// <param name="p_sAllocatedNodeId"></param>
		/// <param name="p_dtAllocatePayment"></param>
		/// <param name="p_arrCheckedNodeIds"></param>
		/// <returns></returns>
		private Result GetCheckedChildNodes(string p_sAllocatedNodeId, DataTable p_dtAllocatePayment, ref ArrayList p_arrCheckedNodeIds)
		{
			// Collects, as strings and without duplicates, the search keys that a checked node
			// covers. A sub-child gives its last segment. A child gives its row when billed, or
			// its indicator and surcharge group when un-billed. A bill node gives all rows of that
			// bill, or all un-billed rows when its key is the default, unpaid only while paid
			// debits are hidden.
			Result result											= Result.Success;
			string search											= NullDefault.StringDefault;
			if(p_sAllocatedNodeId.Split('_')[0].ToUpper().Equals(m_BillSUBCHILDNODE))
			{
				if (!p_arrCheckedNodeIds.Contains(p_sAllocatedNodeId.Split('_')[p_sAllocatedNodeId.Split('_').Length-1]))
				{
					p_arrCheckedNodeIds.Add(p_sAllocatedNodeId.Split('_')[p_sAllocatedNodeId.Split('_').Length-1]);
				}
			}
			if(p_sAllocatedNodeId.Split('_')[0].ToUpper().Equals(m_BILLCHILDNODE))
			{
				if (Converter.CastToInt(p_sAllocatedNodeId.Split('_')[1]) != NullDefault.IntDefault)
				{
					search											= "gcPaySpecificSearchKey = " + Converter.CastToInt(p_sAllocatedNodeId.Split('_')[p_sAllocatedNodeId.Split('_').Length-1]);
				}
				else
				{
					search			= "gcBillKey IS NULL AND gcLineItemIndicator = " + p_sAllocatedNodeId.Split('_')[2] +
									    " AND gcSURCHARGE = " + p_sAllocatedNodeId.Split('_')[4];
				}

                DataRow[] drAllocatedPaymentRows = p_dtAllocatePayment.Select(search);

				foreach (DataRow drRow in drAllocatedPaymentRows)
				{
					if (!p_arrCheckedNodeIds.Contains(Converter.CastToString(drRow["gcPaySpecificSearchKey"])))
					{
						p_arrCheckedNodeIds.Add(Converter.CastToString(drRow["gcPaySpecificSearchKey"]));
					}
				}
			}
			if(p_sAllocatedNodeId.Split('_')[0].ToUpper().Equals(m_BILLNODE))
			{
				bool blPaidDebits = NullDefault.BoolDefault;
				result				+= GetPaidDebits(out blPaidDebits);
				if (result.IsSuccess)
				{
					if (Converter.CastToInt(p_sAllocatedNodeId.Split('_')[1]) != NullDefault.IntDefault)
					{
						if (blPaidDebits)
						{
							search	= "gcBillKey = " + p_sAllocatedNodeId.Split('_')[1];
						}
						else
						{
							search	= "gcBillKey = " + p_sAllocatedNodeId.Split('_')[1] + " AND gcPaidStatus = FALSE" ;
						}
					}
					else
					{
						search		= "gcBillKey IS NULL" ;
					}
					DataRow [] drAllocatedPayment = p_dtAllocatePayment.Select(search);
					foreach (DataRow drRow in drAllocatedPayment)
					{
						if (!p_arrCheckedNodeIds.Contains(Converter.CastToString(drRow["gcPaySpecificSearchKey"])))
						{
							p_arrCheckedNodeIds.Add(Converter.CastToString(drRow["gcPaySpecificSearchKey"]));
						}
					}
				}
			}
			return result;
		}
		#endregion


		#region "GetCheckedNodes():"
		/// <summary>
		/// This method extracts Checked Nodes from the TreeSelectionState Class.
		/// </summary>
		/// <param name="p_tssLineItemNode"></param>
		/// <param name="p_dtAllocatePayment"></param>
		/// <param name="p_arrCheckedNodeIds"></param>
		/// <returns></returns>
		private Result GetCheckedNodes(TreeSelectionState p_tssLineItemNode, DataTable p_dtAllocatePayment, ArrayList p_arrCheckedNodeIds)
		{
			// Feeds every non-empty checked node ID from the tree state to GetCheckedChildNodes.
			// One list gathers the keys across all nodes, so a row covered by several nodes is
			// counted once.
			Result result			= Result.Success;

			StringCollection sCheckedState	= p_tssLineItemNode.CheckedNodeIds;

			foreach (string sCheckedNode in sCheckedState)
			{
				if (sCheckedNode.Length > NullDefault.IntDefault)
				{
					result					+= GetCheckedChildNodes(sCheckedNode, p_dtAllocatePayment, ref p_arrCheckedNodeIds);
				}
			}
			return result;
		}
		#endregion


		#region "GetCheckedStatus():"
		/// <summary>
		/// This method finds the partial and full Checked Status of a Child Node.
		/// </summary>
		/// <param name="p_iBillKey"></param>
		/// <param name="p_iLineItemIndicator"></param>
		/// <param name="p_iServiceType"></param>
		/// <param name="p_sSurCharge"></param>
		/// <param name="p_sServiceBasedTypeIndicator"></param>
		/// <param name="p_bPartialChekedStatus"></param>
		/// <param name="p_bFullyCheckedStatus"></param>
		/// <returns></returns>
		private Result GetCheckedStatusforChildNode(int p_iBillKey, int p_iLineItemIndicator, int p_iServiceType, string p_sSurCharge, string p_sServiceBasedTypeIndicator, out bool p_bPartialChekedStatus, out bool p_bFullyCheckedStatus)
		{
			// Follows the same rule as GetCheckedStatusforParentNode, applied to the rows of one
			// child group. The fully-checked flag starts true and any unchecked row clears it; the
			// partial flag turns on at any checked row. A group with no rows counts as fully
			// checked.
			Result result					= Result.Success;
			DataRow [] drAllocatedPayment	= null;
			p_bPartialChekedStatus			= NullDefault.BoolDefault;
            p_bFullyCheckedStatus           = true;
			result							+= GetAllocatedPaymentforChildNode(p_iBillKey, p_iLineItemIndicator, p_iServiceType, p_sSurCharge, p_sServiceBasedTypeIndicator, out drAllocatedPayment);
			if (result.IsSuccess)
			{
				foreach (DataRow drRow in drAllocatedPayment)
				{
					if((bool)drRow["gcLineItemCheckedState"])
					{
						p_bPartialChekedStatus = true;
					}
					else
					{
						p_bFullyCheckedStatus = false;
					}
				}
			}
			return result;
		}
		#endregion


		#region "GetCheckedStatusforParentNode():"
		/// <summary>
		/// Starts from fully checked and not partial, then each row of the bill that passes the
		/// paid-debits filter updates the two flags. A bill with no such rows reports fully
		/// checked.
		/// </summary>
		private Result GetCheckedStatusforParentNode(int p_iBillKey,  out bool p_bPartialChekedStatus, out bool p_bFullyCheckedStatus)
		{
			Result result										= Result.Success;
			DataRow[] drAllocatedPayment						= null;
			p_bPartialChekedStatus								= NullDefault.BoolDefault;
			p_bFullyCheckedStatus								= true;
			string sAllocatedPaymentFilter						= NullDefault.StringDefault;
			result												+= GetAllocatedPaymentForParentNode(p_iBillKey, out drAllocatedPayment, out sAllocatedPaymentFilter);
			if (result.IsSuccess)
			{
				foreach (DataRow drRow in drAllocatedPayment)
				{
					if((bool)drRow["gcLineItemCheckedState"])
					{
						p_bPartialChekedStatus						= true;
					}
					else
					{
						p_bFullyCheckedStatus						= false;
					}
				}
			}
			return result;
		}
		#endregion


		#region "GetAllocatePayment():"
		/// <summary>
		/// This methods simply get all Child node DataTable.
		/// </summary>
		/// <param name="p_dtAllocatePayment"></param>
		/// <returns></returns>
		private Result GetAllocatePayment(out DataTable p_dtAllocatePayment)
		{
			// Returns the table InitView stored. When the entry is missing, the caller still gets
			// an empty DataTable rather than null, together with a NULLComponent error.
			Result result							= Result.Success;
			p_dtAllocatePayment						= new DataTable();
			object oAllocatePayment					= this.GetStateValue(m_SVALLOCATEDPAYMENTSDATATABLE);
			if (oAllocatePayment != null)
			{
				p_dtAllocatePayment					= (DataTable)oAllocatePayment;
			}
			else
			{
				result								+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Allocate Payment object in GetAllocatePayment().");
			}
			return result;
		}
		#endregion

		#region "GetAllocatedPaymentForParentNode():"
		/// <summary>
		/// Filters the stored table to one bill, or to the un-billed rows when the key is 1 or
		/// less. It adds gcPaidStatus = FALSE while paid debits are hidden and sorts by due date,
		/// descending. The filter text is returned too, and RenderChildNode extends it per group
		/// when summing un-billed amounts. Example: key 57 with paid debits hidden gives gcBillKey
		/// = 57 AND gcPaidStatus = FALSE.
		/// </summary>
		private Result GetAllocatedPaymentForParentNode(int p_iBillKey, out DataRow[] p_drAllocatePayment, out string p_sWhereAllocatedPayment)
		{
			Result result											= Result.Success;
			DataTable dtAllocatePayment								= new DataTable();
			p_sWhereAllocatedPayment								= NullDefault.StringDefault;
			p_drAllocatePayment										= null;
			result													+= GetAllocatePayment(out dtAllocatePayment);
			if (result.IsSuccess)
			{
				string sSortAllocatedPayment							= "gcDueDate DESC";
				string sAllocatedPaymentFilter							= NullDefault.StringDefault;
				bool blPaidDebit										= NullDefault.BoolDefault;
				result													+= GetPaidDebits(out blPaidDebit);
				if (result.IsSuccess)
				{
					if (blPaidDebit)
					{
						if (p_iBillKey > 1)
						{
							sAllocatedPaymentFilter							= "gcBillKey = " + p_iBillKey;
						}
						else
						{
							sAllocatedPaymentFilter							= "gcBillKey IS NULL";
						}
					}
					else
					{
						if (p_iBillKey > 1)
						{
							sAllocatedPaymentFilter							= "gcBillKey = " + p_iBillKey + " AND gcPaidStatus = FALSE";
						}
						else
						{
							sAllocatedPaymentFilter							= "gcBillKey IS NULL AND gcPaidStatus = FALSE";
						}
					}
				}
				try
				{
					p_drAllocatePayment									= dtAllocatePayment.Select(sAllocatedPaymentFilter,sSortAllocatedPayment);
				}
				catch (Exception e)
				{
					result												+= new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Fail Operation during Paid Debit object in GetAllocatedPaymentForParentNode().",e);
				}
				if (result.IsSuccess)
				{
					p_sWhereAllocatedPayment							= sAllocatedPaymentFilter;
				}
			}
			return result;
		}
		#endregion

		
		#region "GetAllocatedPaymentforChildNode():"
		/// <summary>
		/// Selects the rows of one child group. The filter combines the bill (no bill for the
		/// default key), indicator, service type, surcharge and service-based option, plus the
		/// unpaid-only condition while paid debits are hidden. The surcharge and service-based
		/// values arrive as text cut from a node ID and go into the filter unchanged.
		/// </summary>
		private Result GetAllocatedPaymentforChildNode(int p_iBillKey, int p_iLineItemIndicator, int p_iServiceType, string p_sSurCharge, string p_sServiceBasedTypeIndicator, out DataRow[] p_drAllocatePayment)
		{
			Result result											= Result.Success;
            DataTable dtAllocatePayment            					= new DataTable();
			p_drAllocatePayment										= null;
			result													+= GetAllocatePayment(out dtAllocatePayment);
			if (result.IsSuccess)
			{
				string sChildFilterExpression						= NullDefault.StringDefault;
				bool blPaidDebitFilter								= NullDefault.BoolDefault;
				string sSortAllocatedPayment						= NullDefault.StringDefault;

				#region "Add Paid Status"
				
				result												+= GetPaidDebits(out blPaidDebitFilter);
				if (result.IsSuccess)
				{
					if (blPaidDebitFilter)		// No need to state paid debits status.
					{
						if (p_iBillKey == NullDefault.IntDefault)
						{
							sChildFilterExpression						= "gcBillKey IS NULL AND gcLineItemIndicator = " + p_iLineItemIndicator;
						}
						else
						{
							sChildFilterExpression						= "gcBillKey = " + p_iBillKey + " AND gcLineItemIndicator = " + p_iLineItemIndicator;
						}
					}
					else						// Show only Un- Paid debits.
					{
						if (p_iBillKey == NullDefault.IntDefault)
						{
							sChildFilterExpression						= "gcBillKey IS NULL AND gcPaidStatus = FALSE AND gcLineItemIndicator = " + p_iLineItemIndicator;
						}
						else
						{
							sChildFilterExpression						= "gcBillKey =" + p_iBillKey + " AND gcPaidStatus = FALSE AND gcLineItemIndicator = " + p_iLineItemIndicator;
						}
					}
					// Example: bill 57, indicator 3, service type 0, surcharge False and
					// service-based 0 with paid debits hidden give gcBillKey =57 AND gcPaidStatus
					// = FALSE AND gcLineItemIndicator = 3 AND gcServiceType =0 AND
					// gcLineItemIndicator =3 AND gcSurCharge =False AND
					// gcServiceBasedTypeIndicator =0.
					sChildFilterExpression								+= " AND gcServiceType =" + p_iServiceType + 
						" AND gcLineItemIndicator =" + p_iLineItemIndicator + 
						" AND gcSurCharge =" + p_sSurCharge + 
						" AND gcServiceBasedTypeIndicator =" + p_sServiceBasedTypeIndicator;
					try
					{
						sSortAllocatedPayment							= "gcDueDate DESC";
						p_drAllocatePayment								= dtAllocatePayment.Select(sChildFilterExpression,sSortAllocatedPayment);
					}
					catch (Exception e)
					{
						result											+= new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Failed Object in GetAllocatedPaymentforChildNode().",e);
					}
				}
				#endregion
			}
			return result;
		}
		#endregion

		
		#region "GetPaidDebits()"
		/// <summary>
		/// Reads the paid-debits checkbox. True means paid debits are shown, so the filters in this
		/// class drop their gcPaidStatus = FALSE condition. A missing control value is a
		/// NOTFOUNDControl error.
		/// </summary>
		private Result GetPaidDebits(out bool p_bPaidDebits)
		{
			Result result											= Result.Success;
			p_bPaidDebits											= NullDefault.BoolDefault;
			object oPaidDebits										= this.GetControlValue(GetDecoratedName(m_PAIDDEBITSCheckBox));
			if (oPaidDebits != null)
			{
				p_bPaidDebits										= (bool)oPaidDebits;
			}
			else
			{
				result												+= new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"NULL Paid Debits object in GetPaidDebits().");
			}
			return result;
		}
		#endregion


		#region "GetPaymentSpecificBillDataTable():"

		/// <summary>
		/// Copies every row whose search key is in the string list into the pay-specific table and
		/// totals their allocated amounts; the first failing copy stops the loop.
		/// </summary>
		private Result GetPaymentSpecificBillDataTable(DataTable p_dtTempAllocatedPayment, DataTable p_dtAllocatePayment, ArrayList p_arrCheckedNodeIds, out decimal p_dAllocatedAmount)
		{
			Result result				= Result.Success;
			p_dAllocatedAmount			= NullDefault.DecimalDefault;
			foreach(DataRow drAllocatedPayment in p_dtAllocatePayment.Rows)
			{
				if (p_arrCheckedNodeIds.Contains(Converter.CastToString(drAllocatedPayment["gcPaySpecificSearchKey"])))
				{
					p_dAllocatedAmount				= p_dAllocatedAmount + (decimal)drAllocatedPayment["gcAllocatedAmount"];
					result							+= this.FillPaySpecificDataTable(drAllocatedPayment,p_dtTempAllocatedPayment);
					if (result.IsSuccess == false)
					{
						break;
					}
				}
			}
			return result;
		}
		#endregion


		#region "GetSelectedDisplayBills()"
		
		/// <summary>
		/// Reads the radio buttons in the order all, last one, last two, last three, and keeps the
		/// value of the first checked one. If none is checked, the result stays
		/// NullDefault.IntDefault. A control that cannot be read ends the chain with an error.
		/// </summary>
		private Result GetSelectedDisplayBills (out int p_iSelectedBill)
		{
			Result result							= Result.Success;
			int iSelectedBill						= NullDefault.IntDefault;
			result									+= GetDisplayOption(m_ALLBILLSRadioButton ,out iSelectedBill);
			if (result.IsSuccess && iSelectedBill == NullDefault.IntDefault)
			{
				result								+= GetDisplayOption(m_LASTONEBILLRadioButton ,out iSelectedBill);
				if (result.IsSuccess && iSelectedBill == NullDefault.IntDefault)
				{
					result							+= GetDisplayOption(m_LASTTWOBILLSRadioButton , out iSelectedBill);
					if (result.IsSuccess && iSelectedBill == NullDefault.IntDefault)
					{
						result						+= GetDisplayOption(m_LASTTHREEBILLSRadioButton ,out iSelectedBill);
					}
				}
			}
			p_iSelectedBill							= iSelectedBill;
			return result;
		}
		private Result GetDisplayOption(string p_sDisplayOptionControl, out int p_iSelectedOption)
		{
			Result result							= Result.Success;
			int iSelectedOption						= NullDefault.IntDefault;
			object oSelectedDisplayBills			= this.GetControlValue(GetDecoratedName(p_sDisplayOptionControl));
			if (oSelectedDisplayBills != null)
			{
				// The control value is read as text and turned into a boolean; the switch maps
				// each radio name to its BillSelectionType number.
				bool blChecked						= Converter.StringToBoolean(Converter.CastToString(oSelectedDisplayBills));
				if (blChecked)  
				{
					switch (p_sDisplayOptionControl)
					{
						case m_LASTONEBILLRadioButton:
							iSelectedOption			= (int)BillSelectionType.LastOneBill;
							break;
						case m_LASTTWOBILLSRadioButton:
							iSelectedOption			= (int)BillSelectionType.LastTwoBills;
							break;
						case m_LASTTHREEBILLSRadioButton:
							iSelectedOption			= (int)BillSelectionType.LastThreeBills;
							break;
						case m_ALLBILLSRadioButton:
							iSelectedOption			= (int)BillSelectionType.AllBills;
							break;
					}
				}
			}
			else
			{
				result								+= new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"Control " + p_sDisplayOptionControl + " NOT FOUND in GetDisplayOption().");
			}
			p_iSelectedOption						= iSelectedOption;
			return result;
		}
		#endregion


		#region "LoadBilledLineItems():"

		/// <summary>
		/// This method creates DataTable which will be used to hold all
		/// Payment objects which has account keys.
		/// </summary>
		/// <param name="p_dtAllocatePayment"></param>
		/// <returns></returns>
		private Result LoadBilledLineItems(int p_iAccountKey,DataTable p_dtPaySpecificBill, DataTable p_dtAllocatePayment)
		{
			// Loads the account's bills through the bill collection component. The Count check
			// below is reached only when the component exists, because a null component has
			// already made result a failure and the && stops there.
			Result result = Result.Success;
			IBillCollection objBills	= this.NewComponent(m_BILLSMoniker, this.CurrentUser) as IBillCollection;
			if (objBills != null)
			{
				objBills.Account		= p_iAccountKey;
				result					+= objBills.LoadAccountBills();
			}
			else
			{
				result					+= new Result(this,ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Failed Bill Object in LoadBilledLineItems().");
			}

			// For those payment objects, filling DataTable.
			if (result.IsSuccess && objBills.Count > NullDefault.IntDefault)
			{
				result						+= this.LoadLineItems(objBills,p_dtPaySpecificBill, p_dtAllocatePayment);
			}
			return result;
		}
		#endregion


		#region "LoadChildrenForCurrentStaticNode():"
		/// <summary>
		/// LoadChildrenForCurrentStaticNode(): Adds a node for each Bill
		/// under the static node.
		/// </summary>
		/// <param name="p_sParentNodeId"></param>
		/// <param name="p_drBillCollection"></param>
		/// <returns></returns>
		private Result LoadChildrenForCurrentStaticNode(string p_sParentNodeId, DataRow[] p_drBillCollection)
		{
			// Adds one bill node per distinct bill key, in the order of the given rows (due date
			// descending from GetAllBillDebits). A bill with several line items appears once. The
			// first failure stops the loop.
			Result result					= Result.Success;
			ArrayList arrBillKeys		= new ArrayList();
			foreach (DataRow drBill in p_drBillCollection)
			{
				if(! arrBillKeys.Contains(drBill["gcBillKey"]))
				{
					// Prevents rendering same Payment objects twice.
					arrBillKeys.Add(drBill["gcBillKey"]);

					// Call Account Node with Bill Key.
					result			+= AddAllocatedPaymentParentNode(p_sParentNodeId,drBill);
				}
				if (result.IsSuccess == false)
				{
					break;
				}
			}	
			return result;
		}
		#endregion


		#region "LoadLineItems():"
		
		/// <summary>
		/// This methods calls FillAllocatedPayment() method
		/// to fill out DataTable.
		/// </summary>
		/// <param name="p_objBills"></param>
		/// <param name="p_dtPaySpecificBill"></param>
		/// <param name="p_dtAllocatePayment"></param>
		/// <returns></returns>
		private Result LoadLineItems(IBillCollection p_objBills, DataTable p_dtPaySpecificBill, DataTable p_dtAllocatePayment)
		{
			// Walks the unpaid bills and their unpaid line items, filling a row for each through
			// FillAllocatedPayment. After a failure, each inner loop exits at its first item, so
			// no later line items are added.
			Result result				= Result.Success;

			foreach (IBill objBill in p_objBills)
			{
				// Fill values to DataTable.
				if (objBill.IsPaid == false)
				{
					foreach(ILineItem objLineItem in objBill.LineItems)
					{
						if (result.IsSuccess == false)
						{
							break;
						}
						if (objLineItem.IsPaid == false)
						{
							result		+= this.FillAllocatedPayment(objLineItem, p_dtPaySpecificBill,p_dtAllocatePayment);
						}
					}
				}
			}
			return result;
		}
		#endregion


		#region "LoadLineItems():"
		/// <summary>
		/// Builds a fresh table holding the stored table's rows, cut to the selected number of
		/// bills. Rows are copied in stored order, and each row is copied before its bill key is
		/// counted. The loop stops right after the row that brings the distinct count to the
		/// selection, unless the selection is AllBills. While paid debits are hidden, rows of paid
		/// debits are still copied but add no bill to the count.
		/// </summary>
		private Result LoadLineItems(int p_iSelectedBill, bool p_bPaidDebits ,out DataTable p_dtAllocatePayment)
		{
			Result result			= Result.Success;
			p_dtAllocatePayment		= new DataTable();
			DataTable dtAllocatedPayment	= new DataTable();
			ArrayList arrOfBills	= new ArrayList();
			result					+= this.GetAllocatePayment(out dtAllocatedPayment);
			if ( result.IsSuccess )
			{
				result				+= CreateAllocatedPaymentDataColumns(p_dtAllocatePayment);
			}
			if (result.IsSuccess)
			{
				try
				{
					foreach (DataRow drAllocatedPayment in dtAllocatedPayment.Rows)
					{
					
						result		+= FillAllocatedPayment(drAllocatedPayment, p_dtAllocatePayment);
						
						if (result.IsSuccess)
						{
							if (p_bPaidDebits)
							{
								if (!arrOfBills.Contains(Converter.CastToInt(drAllocatedPayment["gcBillKey"])))
								{
									arrOfBills.Add(Converter.CastToInt(drAllocatedPayment["gcBillKey"]));
									// Example: with Last Two Bills (2) the second distinct bill
									// key ends the loop; with All Bills (4) the test also needs a
									// count below 4, so the loop runs to the end.
									if (arrOfBills.Count == p_iSelectedBill && arrOfBills.Count < (int)BillSelectionType.AllBills)
									{
										break;
									}
								}
							}
							else
							{
                                if (!arrOfBills.Contains(Converter.CastToInt(drAllocatedPayment["gcBillKey"])) && !(bool)drAllocatedPayment["gcPaidStatus"])
								{
									arrOfBills.Add(Converter.CastToInt(drAllocatedPayment["gcBillKey"]));

									if (arrOfBills.Count == p_iSelectedBill && arrOfBills.Count < (int)BillSelectionType.AllBills)
									{
										break;
									}
								}
							}
						}
					}
				}
				catch(Exception ex)
				{
					result		+= new Result(this,ResultCodesApplet.FAILEDLoad ,ResultSeverity.Error,"Failed loading object in LoadLineItems().",ex);
				}
			}
			else
			{
				result			+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL TreeSelectionState object in LoadLineItems().");
			}
			return result;
		}

		#endregion


		#region "LoadUnBilledCharges():"
		/// <summary>
		/// This method loads the Un-Billed charges of the account
		/// into the DataTable.
		/// </summary>
		/// <param name="p_dtAllocatePayment"></param>
		/// <returns></returns>
		private Result LoadUnBilledCharges(int p_iAccountKey, DataTable p_dtPaySpecificBill, DataTable p_dtAllocatePayment)
		{
			// Asks the account transaction collection for the account's un-billed charges as a
			// DataSet and turns them into rows; a null component is a NULLComponent error.
			Result result													= Result.Success;
			IAccountTransactionCollection objAccountCharges					= this.NewComponent(m_ACCOUNTTRANSACTIONSMoniker, this.CurrentUser) as IAccountTransactionCollection;
			if (objAccountCharges != null)
			{
				DataSet dsUnBilledCharges									= null;
				result														+= objAccountCharges.LoadUnBilledCharges(p_iAccountKey, ref dsUnBilledCharges);
				if (result.IsSuccess)
				{
					result													+= this.FillsUnBilledCharges(dsUnBilledCharges, p_iAccountKey,p_dtPaySpecificBill, p_dtAllocatePayment);
				}
			}
			else
			{
				result														+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Account Transaction object in LoadUnBilledLineItems().");
			}
			return result;
		}
		#endregion


		#region "ReRenderTree():"
		
		/// <summary>
		/// Rebuilds the tree after a filter change. Both static nodes are deleted and re-added from
		/// the stored table. A bill-limited copy is then built from the radio choice and the
		/// paid-debits checkbox, and used to reopen branches that hold checked rows.
		/// </summary>
		private Result ReRenderTree()
		{
			Result result	= Result.Success;
			bool blPaidDebit	= NullDefault.BoolDefault;
			DataTable dtAllocatePayment	= null;
			result						+= GetAllocatePayment(out dtAllocatePayment);
			if (result.IsSuccess)
			{
				// The delete commands are queued ahead of the add commands that
				// RenderAllocatePaymentTree queues next.
				result					+= this.Page.AddCommand(new CmdTreeDeleteNode(m_PAYSPECIFICBILLTree,m_BILLEDSTATICNODE));
				result					+= this.Page.AddCommand(new CmdTreeDeleteNode(m_PAYSPECIFICBILLTree,m_UNBILLEDSTATICNODE));
			}
			if (result.IsSuccess)
			{
				result					+= this.RenderAllocatePaymentTree(dtAllocatePayment);
			}
			if (result.IsSuccess)
			{
				result					+= GetPaidDebits(out blPaidDebit);
				if (result.IsSuccess)
				{
					DataTable dtLineItems	= null;
					int iBillSelection		= NullDefault.IntDefault;
					result					+= GetSelectedDisplayBills(out iBillSelection);
					if (result.IsSuccess)
					{
						result				+= LoadLineItems(iBillSelection, blPaidDebit, out dtLineItems);
					}
					if (result.IsSuccess)
					{
						result				+= ExpandsSavedNodes(dtLineItems);
					}
				}
			}
			return result;
		}
		#endregion


		#region "RenderAllocatePaymentTree():"
		/// <summary>
		/// Adds Billed Debits before Un-Billed Debits under Root; the second is skipped when the
		/// first fails.
		/// </summary>
		private Result RenderAllocatePaymentTree(DataTable p_dtAllocatePayment)
		{
			Result result						= Result.Success;
			result								+= AddBillTypeStaticNode(m_BILLEDSTATICNODE,"Billed Debits",p_dtAllocatePayment);
			if (result.IsSuccess)
			{
				result							+= AddBillTypeStaticNode(m_UNBILLEDSTATICNODE,"Un-Billed Debits",p_dtAllocatePayment);
			}
			return result;
		}
		#endregion


		#region "RenderBilledLineItems():"
		/// <summary>
		/// This method renders all Debit Child Nodes
		/// </summary>
		/// <param name="p_sBilledNodeID"></param>
		/// <returns></returns>
		private Result RenderBilledLineItems(string p_sBilledNodeID)
		{
			// Lists the bill nodes under the given static node, using the billed rows that fit the
			// radio choice and the paid-debits filter.
			Result result					= Result.Success;
			DataTable dtAllocatePayment		= null;
			result							+= GetAllocatePayment(out dtAllocatePayment);
			if (result.IsSuccess)
			{
				DataRow[] drBillCollection	= null;
				result						+= this.GetAllBillDebits(true,dtAllocatePayment, out drBillCollection);
				if (result.IsSuccess)
				{
					result					+= LoadChildrenForCurrentStaticNode(p_sBilledNodeID, drBillCollection);
				}
			}
			else
			{
				result						+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Allocate Payment object in ResetBilledNode().");
			}
			return result;
		}
		#endregion

		#region "RenderChildNode()"
		/// <summary>
		/// This method creates child node for all debits.
		/// </summary>
		/// <param name="p_sAllocatedPaymentText"></param>
		/// <param name="p_sParentId"></param>
		/// <param name="p_drBill"></param>
		/// <returns></returns>
		private Result RenderChildNode(string p_sAllocatedPaymentText, string p_sParentId, DataRow p_drBill)
		{
			// Adds one child node under a bill or under Un-Billed Debits. The ID carries bill key,
			// indicator, service type, surcharge, service-based option and this row's search key.
			// RenderSubChildNodes, OnClickAllocatedAmount and the Update methods split those seven
			// segments again.
			Result result = Result.Success;
			string sChildNodeId	= NullDefault.StringDefault;
			sChildNodeId		= "BILLCHILDNODE_" + Converter.CastToString(Converter.CastToInt(p_drBill["gcBillKey"])) +
									 "_" + Converter.CastToString(Converter.CastToInt(p_drBill["gcLineItemIndicator"])) + 
									 "_" + Converter.CastToString(Converter.CastToInt(p_drBill["gcServiceType"])) + 
									 "_" + Converter.CastToString((bool)p_drBill["gcSurCharge"]) + 
									 "_" + Converter.CastToString(p_drBill["gcServiceBasedTypeIndicator"]) +
									 "_" + Converter.CastToString(p_drBill["gcPaySpecificSearchKey"]);

			TreeNodeWeb tnwChildNode	= new TreeNodeWeb(sChildNodeId, p_sAllocatedPaymentText);
			tnwChildNode.HasCheckBox	= true;
			bool blPartialCheckedState	= NullDefault.BoolDefault;
			bool blFullyCheckedState	= NullDefault.BoolDefault;
			// The group status is computed for every child, but only the un-billed branch uses it.
			// A billed child stands for one row and takes that row's state. An un-billed group is
			// Checked when all its rows are checked and Partial when some are.
			result						+= GetCheckedStatusforChildNode(Converter.CastToInt(p_drBill["gcBillKey"]), Converter.CastToInt(p_drBill["gcLineItemIndicator"]), Converter.CastToInt(p_drBill["gcServiceType"]), Converter.CastToString(p_drBill["gcSurCharge"]), Converter.CastToString(p_drBill["gcServiceBasedTypeIndicator"]), out blPartialCheckedState, out blFullyCheckedState);
			if (result.IsSuccess)
			{
				if (p_drBill["gcBillKey"] != System.DBNull.Value)
				{
					if ((bool)p_drBill["gcLineItemCheckedState"])
					{
						tnwChildNode.CheckedState= TreeCheckedState.Checked;
					}
					else
					{
						tnwChildNode.CheckedState= TreeCheckedState.Un_Checked;
					}
				}
				else
				{
					if (blFullyCheckedState)
					{
						tnwChildNode.CheckedState= TreeCheckedState.Checked;
					}
					else if (blPartialCheckedState)
					{
						tnwChildNode.CheckedState= TreeCheckedState.Partial;
					}
				}
				// Children of a bill are leaves with the Edit Allocated Amount menu. Un-billed
				// groups keep their default so they can expand into sub-children.
				if (!p_sParentId.Equals(m_UNBILLEDSTATICNODE))
				{
					tnwChildNode.MightHaveChildren= false;
					result += AddContextMenuAndEventName(tnwChildNode);
				}
				result					    += this.Page.AddCommand(new CmdAddTreeNode(m_PAYSPECIFICBILLTree,p_sParentId,tnwChildNode));
			}
			return result;
		}

		/// <summary>
		/// This method creates Child Nodes for a Bill node or for the Un-Billed Debits node.
		/// </summary>
		/// <param name="p_sParentId"></param>
		/// <returns></returns>
		private Result RenderChildNode (string p_sParentId)
		{
			// Fills a bill node or Un-Billed Debits. For a bill, each of its rows becomes a leaf
			// labelled by CreateBillLineItem. For Un-Billed Debits, rows are grouped by indicator,
			// service type, surcharge and service-based option, and each group becomes one node
			// labelled with its summed gcUnPaidAmount. A group node takes its search-key segment
			// from the group's first row in the sorted rows.
			Result result													= Result.Success;
			DataRow[] drAllocatedPayment									= null;
			string sFilter													= NullDefault.StringDefault;
			int iBillKey													= NullDefault.IntDefault;
			if (!p_sParentId.Equals(m_UNBILLEDSTATICNODE))
			{
				// Any parent other than Un-Billed Debits is a BILLNODE ID; segment 1 of
				// BILLNODE_57 gives 57.
				iBillKey													= Converter.CastToInt(p_sParentId.Split('_')[1]);
			}
			result															+= GetAllocatedPaymentForParentNode(iBillKey, out drAllocatedPayment, out sFilter);
			if (result.IsSuccess)
			{
				try
				{
					ArrayList arrChildNodeId								= new ArrayList();
					string sAllocationPaymentFilter							= NullDefault.StringDefault;
					foreach (DataRow drBill in drAllocatedPayment)
					{
						if (!p_sParentId.Equals(m_UNBILLEDSTATICNODE))
						{
							string sBillLineItem							= NullDefault.StringDefault;
							if (result.IsSuccess)
							{
								bool blSurCharge							= (bool)drBill["gcSurCharge"];
								result										+= CreateBillLineItem((LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator), Converter.CastToString(drBill["gcLineItemIndicator"])),
									(decimal)drBill["gcUnPaidAmount"], (decimal)drBill["gcAllocatedAmount"],Converter.CastToInt(drBill["gcLineItemkey"]), Converter.CastToInt(drBill["gcServiceType"]),blSurCharge,(LineItemSetupSrvBasedOption)Enum.Parse(typeof(LineItemSetupSrvBasedOption),Converter.CastToString(drBill["gcServiceBasedTypeIndicator"])),out sBillLineItem);
							}
							if (result.IsSuccess)
							{
								result										+= RenderChildNode(sBillLineItem, p_sParentId, drBill);
							}
						}
						else
						{
							DataTable dtTempAllocatePayment					= null;
							// The group key is indicator_serviceType_surcharge_serviceBased, such
							// as 3_0_False_0; a later row with the same key adds no node.
							if(! arrChildNodeId.Contains(Converter.CastToString(drBill["gcLineItemIndicator"]) + "_" + Converter.CastToString(Converter.CastToInt(drBill["gcServicetype"])) + "_" + (bool)drBill["gcSurCharge"] + "_" +  Converter.CastToInt(drBill["gcServiceBasedTypeIndicator"])))
							{
								arrChildNodeId.Add(Converter.CastToString(drBill["gcLineItemIndicator"]) + "_" + Converter.CastToString(Converter.CastToInt(drBill["gcServiceType"])) + "_" + (bool)drBill["gcSurCharge"] + "_" + Converter.CastToInt(drBill["gcServiceBasedTypeIndicator"]));
								decimal dUnBilledTotalAmount					= NullDefault.DecimalDefault;
								sAllocationPaymentFilter					= sFilter + " AND gcServiceType =" + Converter.CastToInt(drBill["gcServiceType"]) + 
									" AND gcLineItemIndicator =" + Converter.CastToInt(drBill["gcLineItemIndicator"]) + 
									" AND gcSurCharge =" + (bool)drBill["gcSurCharge"] + 
									" AND gcServiceBasedTypeIndicator =" + Converter.CastToInt(drBill["gcServiceBasedTypeIndicator"]);
								result										+= GetAllocatePayment(out dtTempAllocatePayment);
								if (result.IsSuccess)
								{
									// The sum reuses the parent filter (un-billed rows, unpaid
									// only while paid debits are hidden) plus the group's columns.
									// Example: two unpaid one-off charges of 30.00 and 45.00 in
									// one group give 75.00 on the label.
									object oAmount							= dtTempAllocatePayment.Compute("Sum( gcUnPaidAmount )", sAllocationPaymentFilter);
									if (oAmount != null)
									{
										dUnBilledTotalAmount					= (decimal)oAmount;
									}
								}
								string sBillLineItem						= NullDefault.StringDefault;
								if (result.IsSuccess)
								{
									bool blSurCharge						= NullDefault.BoolDefault;
									blSurCharge								= (bool)drBill["gcSurCharge"];
									result									+= CreateUnBilledCharges((LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator), Converter.CastToString(drBill["gcLineItemIndicator"])), dUnBilledTotalAmount,out sBillLineItem);
								}
								if (result.IsSuccess)
								{
									result									+= RenderChildNode(sBillLineItem, p_sParentId, drBill);
								}
							}
						}
					}
				}
				catch (Exception el)
				{
					result	+= new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Failed during Creating Sub Child Nodes in RenderChildNode().",el);
				}
			}
			return result;
		}
		#endregion		
			

		#region "RenderPaymentAllocation():"

		/// <summary>
		/// This methods get popup Allocated Payment applet to 
		/// allow user to edit and update Allocated values.
		/// </summary>
		/// <param name="p_drAllocatedPayment"></param>
		/// <returns></returns>
		private Result RenderPaymentAllocation(DataRow p_drAllocatedPayment)
		{
			// Opens the PaymentAllocation popup for one row with its unpaid amount, current
			// allocation and a heading. The heading comes from the billed or un-billed text
			// builder, depending on whether the bill key equals NullDefault.IntDefault. Closing
			// the popup runs OnCloseAllocatedAmount.
			Result result							= Result.Success;
            decimal dTotalAmount					= (decimal)p_drAllocatedPayment["gcUnPaidAmount"];
			decimal dAllocatedAmount				= (decimal)p_drAllocatedPayment["gcAllocatedAmount"];
			int iServiceType						= Converter.CastToInt(p_drAllocatedPayment["gcServiceType"]);
			LineItemSetupTypeIndicator eLineItemSetUpTypeIndicator = (LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator),Converter.CastToString(p_drAllocatedPayment["gcLineItemIndicator"]));
			LineItemSetupSrvBasedOption eLineItemSetupSrvBasedOption = (LineItemSetupSrvBasedOption)Enum.Parse(typeof(LineItemSetupSrvBasedOption),Converter.CastToString(p_drAllocatedPayment["gcServiceBasedTypeIndicator"]));
			string sLineItemNodeText                = NullDefault.StringDefault;
			if (Converter.CastToInt(p_drAllocatedPayment["gcBillKey"]) != NullDefault.IntDefault)
			{
				result                              += CreateBilledAllocatedPaymentText(eLineItemSetUpTypeIndicator, p_drAllocatedPayment, iServiceType, eLineItemSetupSrvBasedOption , out sLineItemNodeText);
			}
			else
			{
				result                              += CreateUnBilledAllocatedPaymentText(eLineItemSetUpTypeIndicator ,p_drAllocatedPayment, out sLineItemNodeText);
			}

			if (result.IsSuccess)
			{
				result								+= CallChildApplet(m_PAYMENTALLOCATIONApplet, new EventDelegate(this.OnCloseAllocatedAmount),new object[] {dTotalAmount, dAllocatedAmount, sLineItemNodeText});
			}
			return result;
		}
		#endregion


		#region "RenderSubChildNodes():"
		/// <summary>
		/// This methods renders un-billed charges sub child applet
		/// node.
		/// </summary>
		/// <param name="p_sParentNodeId"></param>
		/// <returns></returns>
		private Result RenderSubChildNodes(string p_sParentNodeId)
		{
			// Fills a child node with one leaf per matching row. Segments 1 to 5 of the parent ID
			// give the bill key, indicator, service type, surcharge and service-based option for
			// GetAllocatedPaymentforChildNode. Each leaf ID uses the BILLSUBCHILDNODE prefix and
			// ends with that row's search key. Each leaf takes the row's checked state and the
			// Edit Allocated Amount menu.
			Result result					= Result.Success;
			try
			{
				DataRow[] drAllocatedPayment	= null;
				int iBillKey					= Converter.CastToInt(p_sParentNodeId.Split('_')[1]);
				int iLineItemIndicator			= Converter.CastToInt(p_sParentNodeId.Split('_')[2]);
				int iServiceType				= Converter.CastToInt(p_sParentNodeId.Split('_')[3]);
				string sSurCharge				= p_sParentNodeId.Split('_')[4];
				string sServiceBasedTypeIndicator= p_sParentNodeId.Split('_')[5];
				result							+= GetAllocatedPaymentforChildNode(iBillKey,  iLineItemIndicator,  iServiceType,  sSurCharge,  sServiceBasedTypeIndicator, out drAllocatedPayment);
				if (result.IsSuccess)
				{
					string sBillLineItem		= NullDefault.StringDefault;
					string sChildNodeId			= NullDefault.StringDefault;
					foreach (DataRow drBill in drAllocatedPayment)
					{
						// Labels are built here for un-billed groups, whose bill key segment is
						// NullDefault.IntDefault.
						if (iBillKey == NullDefault.IntDefault)
						{
							result				+= CreateUnBillSubChildCharges(drBill, out sBillLineItem);
						}

						sChildNodeId			= "BILLSUBCHILDNODE_" + Converter.CastToString(iBillKey) + 
										 "_" + Converter.CastToString(iLineItemIndicator) + 
										 "_" + Converter.CastToString(iServiceType) + 
										 "_" + Converter.CastToString((bool)drBill["gcSurCharge"]) + 
										 "_" + sServiceBasedTypeIndicator + 
									     "_" + Converter.CastToString(drBill["gcPaySpecificSearchKey"]);
						TreeNodeWeb tnwSubChildNode  = new TreeNodeWeb(sChildNodeId , sBillLineItem);
						tnwSubChildNode.MightHaveChildren= false;
						tnwSubChildNode.HasCheckBox	= true;
						if (result.IsSuccess)
						{
							if ((bool)drBill["gcLineItemCheckedState"])
							{
								tnwSubChildNode.CheckedState= TreeCheckedState.Checked;
							}
							else
							{
								tnwSubChildNode.CheckedState= TreeCheckedState.Un_Checked;
							}
							result				+= AddContextMenuAndEventName(tnwSubChildNode);
							result				+= this.Page.AddCommand(new CmdAddTreeNode(m_PAYSPECIFICBILLTree,p_sParentNodeId,tnwSubChildNode));
						}
						sChildNodeId			= NullDefault.StringDefault;
					}
				}
			}
			catch (Exception e)
			{
				result	+= new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Failed during Creating Sub Child Nodes in RenderSubChildNodes().",e);
			}
			return result;
		}
		#endregion
		
		
		#region "RenderTree():"
		/// <summary>
		/// Render the Tree.
		/// </summary>
		/// <returns></returns>
		private Result RenderTree()
		{
			// Draws the tree on first load. It turns on CascadeChecks on the tree control, adds
			// the two static nodes, and ticks the paid-debits checkbox when a paid debit is
			// already checked. It then reopens the branches that hold checked rows.
			Result result = Result.Success;
			#region "Tree Control Validation"

			object oTreeControl = this.FindControl(m_PAYSPECIFICBILLTree);
			if (oTreeControl != null)
			{
				Tree trPaySpecificTree = (Tree)oTreeControl;
				trPaySpecificTree.CascadeChecks = true;
			}
			else
			{
				result += new Result(this,ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,"NULL Tree object in RenderTree().");
			}

			#endregion

			#region "Get AllocatedPayment datatable"
            
			if (result.IsSuccess)
			{
                DataTable dtAllocatePayment = null;
				result					+= GetAllocatePayment(out dtAllocatePayment);
				if (result.IsSuccess)
				{
					result				+= RenderAllocatePaymentTree(dtAllocatePayment);
				}
				if (result.IsSuccess)
				{
					// The checkbox step comes before the expansion, which reads the paid-debits
					// setting through GetPaidDebits.
					result				+= SetPaidDebits(dtAllocatePayment);
				}
                if (result.IsSuccess)
                {
                    result += ExpandsSavedNodes(dtAllocatePayment);
                }
			}
			#endregion
			return result;
		}
		#endregion


		#region "ResetUnBilledAllocatedAmountNode"
		private Result ResetUnBilledAllocatedAmountNode(DataRow p_drAllocatePayment, string p_sActionNodeId)
		{
			// Rebuilds the group of an un-billed sub-child after its amount is edited. It finds
			// the lowest search key among un-billed rows of the same indicator and writes the
			// tree's matching checked nodes back into the table. It then turns the action ID into
			// the group's child ID, resets that node and refills it.
			Result result	= Result.Success;

			int PaySpecificKey = NullDefault.IntDefault;
			DataTable dtAllocatePayment = null;
			result += GetAllocatePayment(out dtAllocatePayment);

			if (result.IsSuccess)
			{
				string sAccountKeyChild = " gcBillKey IS NULL ";
				sAccountKeyChild += " AND gcLineItemIndicator = " + Converter.CastToInt(p_drAllocatePayment["gcLineItemIndicator"]);
				DataRow[] drAccountNode = dtAllocatePayment.Select(sAccountKeyChild,"gcPaySpecificSearchKey");
				PaySpecificKey = Converter.CastToInt(drAccountNode[0]["gcPaySpecificSearchKey"]);

			}
			result += UpdateUnBilledCheckedState(p_sActionNodeId, dtAllocatePayment);
			
			if (result.IsSuccess)
			{
				// Example: with a lowest key of 1005, BILLSUBCHILDNODE_d_3_0_False_0_1012 first
				// becomes BILLCHILDNODE_d_3_0_False_0_1012 and then
				// BILLCHILDNODE_d_3_0_False_0_1005, the same form ExpandsUnBilledNodes builds.
				string sChildNodeId = p_sActionNodeId.Replace(m_BillSUBCHILDNODE,m_BILLCHILDNODE);
				sChildNodeId = sChildNodeId.Replace("_" + sChildNodeId.Split('_')[sChildNodeId.Split('_').Length-1],"_" + PaySpecificKey);
				result += this.Page.AddCommand(new CmdResetNode(m_PAYSPECIFICBILLTree,sChildNodeId));
				result += RenderSubChildNodes(sChildNodeId);
			}
			return result;
		}

		#endregion

		#region "ResetBilledAllocatedAmountNode()"
		private Result ResetBilledAllocatedAmountNode(DataRow p_drAllocatePayment, string p_sActionNodeId)
		{
			// Replaces a billed child node in place after its amount is edited. The new node keeps
			// the same ID and context menu, gets a fresh label showing the new allocated amount,
			// and has its checked state read again from the stored table.
			Result result						= Result.Success;
			object oSelectedNodes				= this.GetControlValueContaining(m_PAYSPECIFICBILLTree);
			DataTable dtAllocatePayment = new DataTable();
			try
			{
				if (oSelectedNodes != null)
				{
					TreeSelectionState treeState= (TreeSelectionState)oSelectedNodes;
					StringCollection arrCheckedNodeIds	= treeState.CheckedNodeIds;
					string sAllocatedPayment            = NullDefault.StringDefault;
					if (Converter.CastToInt(p_drAllocatePayment["gcBillKey"]) != NullDefault.IntDefault)
					{
						result				+= CreateBillLineItem((LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator), Converter.CastToString(p_drAllocatePayment["gcLineItemIndicator"])),
							(decimal)p_drAllocatePayment["gcUnPaidAmount"], (decimal)p_drAllocatePayment["gcAllocatedAmount"], Converter.CastToInt(p_drAllocatePayment["gcLineItemkey"]), Converter.CastToInt(p_drAllocatePayment["gcServiceType"]),(bool)p_drAllocatePayment["gcSurCharge"],(LineItemSetupSrvBasedOption)Enum.Parse(typeof(LineItemSetupSrvBasedOption),Converter.CastToString(p_drAllocatePayment["gcServiceBasedTypeIndicator"])), out sAllocatedPayment);
					}
					else
					{
						result				+= CreateUnBilledCharges((LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator), Converter.CastToString(p_drAllocatePayment["gcLineItemIndicator"])),(decimal)p_drAllocatePayment["gcUnPaidAmount"], out sAllocatedPayment);
					}
					if (result.IsSuccess)
					{
						result				+= GetAllocatePayment(out dtAllocatePayment);
						if (result.IsSuccess)
						{
							// Sets the edited row checked in the stored table when the tree lists
							// its node as checked.
							result			+= UpdateCheckedState(arrCheckedNodeIds, dtAllocatePayment, p_sActionNodeId, Converter.CastToInt(p_drAllocatePayment["gcPaySpecificSearchKey"]));
						}
						if (result.IsSuccess)
						{
							TreeNodeWeb tnwEditAllocationNode	= new TreeNodeWeb();
							tnwEditAllocationNode.DisplayText	= sAllocatedPayment;
							tnwEditAllocationNode.MightHaveChildren= false;
							tnwEditAllocationNode.HasCheckBox	= true;
							tnwEditAllocationNode.NodeId		= p_sActionNodeId;
							// The state is read after that update; a null checked state counts as
							// unchecked.
							DataRow drAllocatedPayments         = dtAllocatePayment.Rows.Find(Converter.CastToInt(p_drAllocatePayment["gcPaySpecificSearchKey"]));
							if (drAllocatedPayments["gcLineItemCheckedState"] == System.DBNull.Value)
							{
								tnwEditAllocationNode.CheckedState= TreeCheckedState.Un_Checked;
							}
							else if (! (bool)drAllocatedPayments["gcLineItemCheckedState"])
							{
								tnwEditAllocationNode.CheckedState= TreeCheckedState.Un_Checked;
							}
							else
							{
								tnwEditAllocationNode.CheckedState= TreeCheckedState.Checked;
							}
							result				+= AddContextMenuAndEventName(tnwEditAllocationNode);
							result				+= this.Page.AddCommand(new CmdTreeReplaceNode(m_PAYSPECIFICBILLTree,p_sActionNodeId,tnwEditAllocationNode));
						}
					}

				}
				else
				{
					result			+= new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"No Tree Control Found in OnCloseAllocatedAmount");
				}
            
			}
			catch(Exception ex)
			{
				result				+= new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Failed Operation in OnCloseAllocatedAmount",ex);
			}

			return result;
		}
		#endregion

		#region "SetAllocatedAmount(): Un-Billed Charges"
		
		private Result SetAllocatedAmount (DataRow p_drUnBilledItem, DataTable p_dtPaySpecificBills, ref DataRow p_drUnBilledCharges)
		{
			// Looks up an un-billed charge in the pay-specific table by the key column of its
			// type, among rows whose bill key and line item key are 1 or null. A match copies the
			// allocated amount, checks the row, and copies gcPaySpecificBill when present. No
			// match, or an empty pay-specific table, leaves the row unchecked. Example: a one-off
			// charge with KeyValue 42 adds AND gcOneoffChargeKey = 42.
			Result result		= Result.Success;
			if (p_dtPaySpecificBills.Rows.Count > NullDefault.IntDefault)
			{
                string sFilter  = NullDefault.StringDefault;
                DataRow[] drPayments = null;
				sFilter	                    = "( gcBillKey = 1 OR gcBillKey IS NULL ) AND ( gcLineItemKey = 1 OR gcLineItemKey IS NULL )";
				switch ((LineItemSetupTypeIndicator)Enum.Parse(typeof(LineItemSetupTypeIndicator),Converter.CastToString(p_drUnBilledItem["TYPEINDICATOR"])))
				{
					case LineItemSetupTypeIndicator.OneOffCharge:
						sFilter		        += " AND gcOneoffChargeKey = " + Converter.CastToInt(p_drUnBilledItem["KeyValue"]);
						break;
					case LineItemSetupTypeIndicator.Adjustment:
						sFilter		        += " AND gcAdjustmentKey = " + Converter.CastToInt(p_drUnBilledItem["KeyValue"]);
						break;
					case LineItemSetupTypeIndicator.DepositAdjustment:
						sFilter		        += " AND gcDepositAdjustmentKey = " + Converter.CastToInt(p_drUnBilledItem["KeyValue"]);
						break;
					case LineItemSetupTypeIndicator.DepositCharge:
						sFilter		        += " AND gcDepositChargeKey = " + Converter.CastToInt(p_drUnBilledItem["KeyValue"]);
						break;
					case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
						sFilter		        += " AND gcApplicationFeeKey = " + Converter.CastToInt(p_drUnBilledItem["KeyValue"]);
						break;
					case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
						sFilter		        += " AND gcApplicationFeeKey = " + Converter.CastToInt(p_drUnBilledItem["KeyValue"]);
						break;
					case LineItemSetupTypeIndicator.NSFFee:
						sFilter		        += " AND gcOneoffChargeKey = " + Converter.CastToInt(p_drUnBilledItem["KeyValue"]);
						break;
				}
				try
				{
					drPayments		        = p_dtPaySpecificBills.Select(sFilter);
				}
				catch (Exception e)
				{
					result		            += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Failed Load Allocate Payment object in SetAllocatedAmount().",e);
				}

				if (result.IsSuccess)
				{
					if (drPayments.Length > NullDefault.IntDefault)
					{
						p_drUnBilledCharges["gcAllocatedAmount"]	= drPayments[0]["gcAllocatedAmount"];
						p_drUnBilledCharges["gcLineItemCheckedState"]= true;
						if (drPayments[0]["gcPaySpecificBill"] != System.DBNull.Value)
						{
							p_drUnBilledCharges["gcPaySpecificBill"]	= drPayments[0]["gcPaySpecificBill"];
						}
					}
					else
					{
						p_drUnBilledCharges["gcLineItemCheckedState"]= false;
					}
				}
			}
			else
			{
				p_drUnBilledCharges["gcLineItemCheckedState"]		= false;
			}
			return result;
		}
		#endregion

		#region "SetAllocatedAmount():"
		/// <summary>
		/// This method finds the Line Item in the Pay Specific Bills
		/// and sets its Allocated Amount and Checked State.
		/// </summary>
		/// <param name="p_objLineItem"></param>
		/// <param name="p_dtPaySpecificBills"></param>
		/// <param name="p_drAllocatePayment"></param>
		/// <returns></returns>
		private Result SetAllocatedAmount(ILineItem p_objLineItem,DataTable p_dtPaySpecificBills , ref DataRow p_drAllocatePayment)
		{
			// The billed counterpart: a pay-specific row with the same bill key and line item key
			// supplies the allocated amount and checks the row. gcPaySpecificBill is copied when
			// it is above NullDefault.IntDefault. Only the first match is used. Example: bill 57
			// and line item 881 give gcBillKey = 57 AND gcLineItemKey =881.
			Result result			= Result.Success;
			if (p_dtPaySpecificBills.Rows.Count > NullDefault.IntDefault)
			{
				string sFilter		= NullDefault.StringDefault;
                DataRow[] drPayments= null;
				sFilter            = "gcBillKey = " + p_objLineItem.Bill.BillKey + " AND gcLineItemKey =" + p_objLineItem.LineItemKey;
				try
				{
					drPayments		= p_dtPaySpecificBills.Select(sFilter);
				}
				catch (Exception e)
				{
					result			+= new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Fail Operation Allocated Payment object in SetAllocatedAmount().",e);
				}

				if (drPayments.Length > NullDefault.IntDefault)
				{
					p_drAllocatePayment["gcAllocatedAmount"]	= drPayments[0]["gcAllocatedAmount"];
					p_drAllocatePayment["gcLineItemCheckedState"]= true;
					if (Converter.CastToInt(drPayments[0]["gcPaySpecificBill"]) > NullDefault.IntDefault)
					{
						p_drAllocatePayment["gcPaySpecificBill"]	= drPayments[0]["gcPaySpecificBill"];
					}
				}
				else
				{
					p_drAllocatePayment["gcLineItemCheckedState"]= false;
				}
			}
			else
			{
				p_drAllocatePayment["gcLineItemCheckedState"]	= false;
			}
			return result;
		}
		#endregion


		#region "SetPaidDebits():"
		private Result SetPaidDebits(DataTable p_dtAllocatedPayment)
		{
			// When any checked row is a paid debit, ticks the paid-debits checkbox so that the
			// first render shows that row; otherwise the checkbox is left as it is.
			Result result											= Result.Success;
			if (p_dtAllocatedPayment.Rows.Count > NullDefault.IntDefault)
			{
				try
				{
					DataRow[] drCheckedPayment						= p_dtAllocatedPayment.Select("gcPaidStatus = TRUE AND gcLineItemCheckedState = TRUE");
					if (drCheckedPayment.Length > NullDefault.IntDefault)
					{
						object oPaidDebits							= this.FindControl(m_PAIDDEBITSCheckBox);
						if (oPaidDebits != null)
						{
							
							CheckBox chkPaidDebit					= (CheckBox)oPaidDebits;
							chkPaidDebit.Checked					= true;
						}
						else
						{
							result									+= new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"NULL Paid Debit object in SetPaidDebits().");
						}
					}
				}
				catch(Exception e)
				{
					result											+= new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Failed Paid Debits Object in SetPaidDebits().",e);
				}
			}
			return result;
		}
		#endregion

		#region "SetUnpaidAmount():"
		private Result SetUnpaidAmount(IComponentCollection p_objComponents, LineItemSetupTypeIndicator p_eTypeIndicator, ref DataRow p_drAllocatePayment)
		{
			// Totals Amount (account transactions) or TransactionAmount (deposit transactions)
			// over every transaction of the line item and writes the total as N2 text. The row is
			// marked paid when any transaction passes its type's paid test. Service rows also
			// record the asset type and the service-based option. Example: transactions of 25.00
			// and 15.50 give 40.50.
			Result result					= Result.Success;
			decimal dUnpaidAmount			= NullDefault.DecimalDefault;
			try
			{
				
				foreach (IComponent objIComponent in p_objComponents)
				{
					switch (p_eTypeIndicator)
					{
						case LineItemSetupTypeIndicator.OneOffCharge:
						{
							// The cast to IAccountTransaction or IDepositTransaction follows the
							// collection FillAllocatedPayment picked for the type. Any exception
							// in the loop becomes a FAILEDLoad error.
							IAccountTransaction objAccountTransaction = (IAccountTransaction)objIComponent;
							if (objAccountTransaction.OneoffCharge.IsFullyPaid)
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							ILineItemSetup objLineItemSetup = objAccountTransaction.LineItem.LineItemSetup;
							if (objLineItemSetup.OneOffTypeIndicator.Equals(LineItemSetupOneOffOption.Surcharge))
							{
								// Surcharge rows get their own label and their own child group
								// through the gcSurCharge column.
								p_drAllocatePayment["gcSurCharge"]	= true;
							}
							dUnpaidAmount							+= objAccountTransaction.Amount;
						}
							break;
						case LineItemSetupTypeIndicator.Adjustment:
						{
							IAccountTransaction objAccountTransaction  = (IAccountTransaction)objIComponent;
							// An adjustment counts as paid only when it is fully paid and its
							// amount is at least NullDefault.IntDefault.
							if (objAccountTransaction.Adjustment.IsFullyPaid && (objAccountTransaction.Adjustment.Amount >= NullDefault.IntDefault))
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							dUnpaidAmount							+= objAccountTransaction.Amount;
						}	
							break;
						case LineItemSetupTypeIndicator.Service:
						{
							IAccountTransaction objAccountTransaction = (IAccountTransaction)objIComponent;
							dUnpaidAmount			+= objAccountTransaction.Amount;
							p_drAllocatePayment["gcServiceType"]		= objAccountTransaction.LineItem.AccountService.ServiceOptions.AssetType;
							if (objAccountTransaction.LineItem.IsPaid)
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							if (objAccountTransaction.LineItem.LineItemSetup.ServiceBasedTypeIndicator.Equals(LineItemSetupSrvBasedOption.ReadingBased))
							{
								p_drAllocatePayment["gcServiceBasedTypeIndicator"]	= (int)LineItemSetupSrvBasedOption.ReadingBased;
							}
							else if (objAccountTransaction.LineItem.LineItemSetup.ServiceBasedTypeIndicator.Equals(LineItemSetupSrvBasedOption.FixedCharges))
							{
								p_drAllocatePayment["gcServiceBasedTypeIndicator"]	= (int)LineItemSetupSrvBasedOption.FixedCharges;
							}
						}
							break;
						case LineItemSetupTypeIndicator.CDRApplicationFeesStandard:
						{
							IAccountTransaction objAccountTransaction = (IAccountTransaction)objIComponent;
							if (objAccountTransaction.ApplicationFee.FeeStatus != Welririx.CDR.FeeStatus.Unpaid)
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							dUnpaidAmount							+= objAccountTransaction.Amount;
						}
							break;

						case LineItemSetupTypeIndicator.CDRApplicationFeesAtCost:
						{
							IAccountTransaction objAccountTransaction = (IAccountTransaction)objIComponent;
							if (objAccountTransaction.ApplicationFee.FeeStatus != Welririx.CDR.FeeStatus.Unpaid)
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							dUnpaidAmount							+= objAccountTransaction.Amount;
						}
							break;
						case LineItemSetupTypeIndicator.DepositAdjustment:
						{
							IDepositTransaction objDepositTransaction				= (IDepositTransaction)objIComponent;
							if (objDepositTransaction.DepositAdjustment.IsFullyPaid )
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							dUnpaidAmount							+= objDepositTransaction.TransactionAmount;
						}
							break;
						case LineItemSetupTypeIndicator.DepositCharge:
						{
							IDepositTransaction objDepositTransaction				= (IDepositTransaction)objIComponent;
							if (objDepositTransaction.DepositCharge.IsFullyPaid)
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							dUnpaidAmount							+= objDepositTransaction.TransactionAmount;
						}
							break;
						case LineItemSetupTypeIndicator.CDRDeposit:
						{
							IDepositTransaction objDepositTransaction				= (IDepositTransaction)objIComponent;
							if (objDepositTransaction.ApplicationFee.FeeStatus != Welririx.CDR.FeeStatus.Unpaid)
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							dUnpaidAmount							+= objDepositTransaction.TransactionAmount;
						}
							break;
						case LineItemSetupTypeIndicator.NSFFee:
						{
							IAccountTransaction objAccountTransaction = (IAccountTransaction)objIComponent;
							if (objAccountTransaction.OneoffCharge.IsFullyPaid)
							{
								p_drAllocatePayment["gcPaidStatus"]	= true;
							}
							dUnpaidAmount							+= objAccountTransaction.Amount;
						}
							break;
					}

				}
			}
			catch(Exception e)
			{
				result			+= new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Failed Setup Unpaid Amount Object in SetUnpaidAmount().",e);
			}
			if (result.IsSuccess)
			{
				// Written only on success; after a failure the column stays empty, and
				// FillAllocatedPayment then skips the row.
				p_drAllocatePayment["gcUnPaidAmount"]				= dUnpaidAmount.ToString("N2");
			}
			return result;
		}
		#endregion

		#region "UpdateCheckedState():"
		
		private Result UpdateCheckedState(StringCollection p_sCheckedState, DataTable p_dtAllocatePayment, string p_sActionNodeId, int p_iPaySpecificBillKey)
		{
			#region "CheckedState = Ture"
			
			// Sets the edited row checked only when the action node appears in the checked list
			// and the row currently holds false. A null state is left alone. The table is saved
			// back to state after each change.
			Result result = Result.Success;
			foreach(string nodeId in p_sCheckedState)
			{
				if (nodeId.Equals(p_sActionNodeId))
				{
					DataRow drAllocatePayment	= p_dtAllocatePayment.Rows.Find(p_iPaySpecificBillKey);
					if (drAllocatePayment["gcLineItemCheckedState"] != System.DBNull.Value && ! (bool)drAllocatePayment["gcLineItemCheckedState"])
					{
						drAllocatePayment.BeginEdit();
						drAllocatePayment["gcLineItemCheckedState"] = true;
						p_dtAllocatePayment.AcceptChanges();
						this.SaveStateValue(m_SVALLOCATEDPAYMENTSDATATABLE,p_dtAllocatePayment);
					}
				}
			}
		
			#endregion
			return result;
		}
		#endregion

		#region "UpdateUnBilledCheckedState"
		private Result UpdateUnBilledCheckedState(string p_sActionNodeId, DataTable p_dtAllocatedPayment)
		{
			#region "CheckedState = Ture"
			
			// Marks rows checked for every checked node ID with more than two segments whose
			// segment 2 matches the action node's indicator. Segment 6 of that ID, the search key
			// in child and sub-child IDs, picks the row. The table is saved even when nothing
			// changed.
			Result result = Result.Success;

			object oSelectedNodes				= this.GetControlValueContaining(m_PAYSPECIFICBILLTree);
			TreeSelectionState treeState		= (TreeSelectionState)oSelectedNodes;
			StringCollection arrCheckedNodeId	= treeState.CheckedNodeIds;
			ArrayList arrUpdatedId = new ArrayList();
			foreach(string sCheckedNodes in arrCheckedNodeId)
			{
				if (sCheckedNodes.Split('_').Length > 2)
				{
					string sPayLineItemIndicator = sCheckedNodes.Split('_')[2];
					if(sPayLineItemIndicator.Equals(p_sActionNodeId.Split('_')[2]))
					{
						DataRow drAllocatedPayment	= p_dtAllocatedPayment.Rows.Find(sCheckedNodes.Split('_')[6]);
						drAllocatedPayment.BeginEdit();
						drAllocatedPayment["gcLineItemCheckedState"] = true;
						p_dtAllocatedPayment.AcceptChanges();
					}
				}
			}
			this.SaveStateValue(m_SVALLOCATEDPAYMENTSDATATABLE,p_dtAllocatedPayment);
			#endregion
			return result;
		}
		#endregion

		/// <summary>
		/// Decides whether a line item passes the pending-state filter InitView saved. It loads the
		/// item's latest pending-states record, and a record with a dispute excludes the item.
		/// Otherwise the first character of the saved filter picks the rule: B needs a bankruptcy
		/// value above 1, C a collections key above 1, L an address or parcel lien above 1, and N
		/// none of these. Any other character excludes the item. Without a record (key 1 or less)
		/// only N admits the item.
		/// </summary>
		private Result CheckForLineItemPendingState(long p_iLineItemKey, out bool bStatus)
		{
			Result result								= Result.Success;
			bStatus										= NullDefault.BoolDefault;

			object objLineItemPendingStateValue			= this.GetStateValue(m_SVLINEITEMPENDINGSTATE);
			if (objLineItemPendingStateValue != null)
			{
				#region "Get ILineItemPendingStates using LineItemKey"
				
				ILineItemPendingStatesCollection objLineItemPendingStatesCollection			= NewComponent("Welririx.Billing.LineItemPendingStatesCollection", this.CurrentUser) as ILineItemPendingStatesCollection;
				if (objLineItemPendingStatesCollection != null)
				{
					ILineItemPendingStates objLineItemPendingStates							= NewComponent("Welririx.Billing.LineItemPendingStates", this.CurrentUser) as ILineItemPendingStates;
					if (objLineItemPendingStates != null)
					{
						result												+= objLineItemPendingStatesCollection.GetLatestLineItemPendingStates(p_iLineItemKey, ref objLineItemPendingStates);
						if (result.IsSuccess)
						{
							if (objLineItemPendingStates.LineItemPendingStatesKey > 1)
							{
								if (objLineItemPendingStates.Dispute.DisputeKey > 1)
								{
									bStatus													= false;
									return result;
								}
									
								// Example: under filter B, a record whose Bankruptcy is 5 admits
								// the line item, while the same record under N excludes it.
								switch (Converter.CastToString(objLineItemPendingStateValue) [0])
								{
									case 'B':
										if (objLineItemPendingStates.Bankruptcy > 1)
										{
											bStatus											= true;
										}
										break;
									case 'C':
										if (objLineItemPendingStates.Collections.CollectionsKey > 1)
										{
											bStatus											= true;
										}
										break;
									case 'L':
										if (objLineItemPendingStates.AddressLien > 1 || objLineItemPendingStates.ParcelLien > 1)
										{
											bStatus											= true;
										}
										break;
									case 'N':
										if (objLineItemPendingStates.Bankruptcy	<= 1 
											&& objLineItemPendingStates.Collections.CollectionsKey <= 1
											&& objLineItemPendingStates.AddressLien <= 1
											&& objLineItemPendingStates.ParcelLien <= 1)
										{
											bStatus											= true;
										}
										else
										{
											bStatus											= false;
										}
										break;
									default:
										bStatus												= false;
										break;
								}
							}
							else
							{
								if (Converter.CastToString(objLineItemPendingStateValue)[0] == 'N')
								{
									bStatus													= true;
								}
							}
						}
					}
					else
					{
						result															+= new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null LineItemPendingState Component in CheckForLineItemPendingState().");
					}
				}
				else
				{
					result																+= new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,"Null LineItemPendingStateCollection Component in CheckForLineItemPendingState().");
				}
				#endregion
			}
			else
			{
				// A missing filter in state is an error, and the line item is not admitted.
				result																	+= new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"Null objLineItemPendingStateValue in Session in CheckForLineItemPendingState().");
			}
			return result;
		}
	}
}
