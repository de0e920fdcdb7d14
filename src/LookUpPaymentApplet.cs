/*
 * Drives a billing screen for looking up payments: it fills the search filters from billing
 * configuration, turns the chosen filters into search conditions, rewrites the result rows for
 * display and opens detail or picker applets from the results and edit boxes. SetDefaultValues
 * registers a Payment component and an empty payment-type dictionary in applet state.
 * FillDropDownBoxes, run from InitialLoad, fills that dictionary while it loads the payment method
 * list. LoadGridData then reads it to rewrite each row's METHOD. Popup handlers come in pairs: an
 * On...Click or On...Popup method opens a child applet and passes a callback, and the matching
 * Closed/Close method writes the picked value back into a control or into the Payment component.
 */
namespace Welririx.Billing
{
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data;
	using Control = System.Web.UI.Control;

	using Welririx.Core;
	using Welririx.Core.Data;
	using Welririx.Core.Data.Paging;
	using Welririx.Core.Business;
	using Welririx.Core.Logging;
	using Welririx.Core.Security;
	using Welririx.Core.ConfigurationNew.Derived;
	using Welririx.Core.ConfigurationNew.Derived.Billing;

	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Events;

	public class LookUpPaymentApplet : Welririx.Search.SearchApplet
	{
		/// <summary>
		/// Numeric codes passed as the code argument of Result objects built in this class;
		/// NULLComponent is the one the bill-type handlers use.
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// 0 means null errorhandle check config settings for ApplicaitonException arg
			/// </summary>
			public const long NULLControlReference	= 0;

			/// <summary>
			/// 1 means something could not be loaded from config file 
			/// </summary>
			public const long ERRORLoadingDOMObject = 1;
			/// <summary>
			/// 2 means null variable or component
			/// </summary>
			public const long NULLComponent			= 2;

		}

		
		/// <summary>
		/// Product family name, used both as the key for the billing configuration lookup and as
		/// the first argument of every search condition built in PerformSearch.
		/// </summary>
		const string m_PRODUCTFAMILY						= "Billing";
		/// <summary>
		/// Monikers of the child applets and components this screen creates or opens by name.
		/// </summary>
		const string m_ACCOUNTNOPopUpMoniker				= "Welririx.Billing.AccountNumberPopupApplet";
		const string m_PAYMENTBATCHInfoViewerMoniker		= "Welririx.Billing.PaymentBatchInfoViewerApplet";
		const string m_PAYMENTInfoViewerMoniker				= "Welririx.Billing.PaymentInfoviewerApplet";
		const string m_ACCOUNTInfoViewerMoniker				= "Welririx.Billing.AccountInformationViewerApplet";
		const string m_PAYMENTMoniker						= "Welririx.Billing.Payment";
		const string m_BILLTYPESMoniker						= "Welririx.Billing.BillTypeCollection";
		const string m_BILLTYPESEARCHApplet					= "Welririx.Billing.TransactionLookupBillTypePopupApplet";
		const string m_PAYMENT								= "Payment";
		const string m_BILLTYPEEditBox						= "ebBillType";

		/// <summary>
		/// State key for the dictionary that maps each configured payment type's Value to its ID.
		/// SetDefaultValues saves it, FillDropDownBoxes fills it and LoadGridData reads it.
		/// </summary>
		const string AllPaymentTypesCompStateId = "AllPaymentTypess";

		protected override string PageUrl 
		{
			get
			{
				// Path of the user control that renders this applet, built under the base page
				// path.
				return base.PagePath + "/LookUpPayment.ascx";
			}
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			
			// Drops the payment-type dictionary along with the base state, so the next
			// SetDefaultValues starts again from an empty one.
			ClearStateValue(AllPaymentTypesCompStateId);
		}

		#region public override Welririx.Core.Result InitView()
		/// <summary>
		/// InitView method that is in the mcs IApplet interface.
		/// Checks the user's access, then calls the Search InitView method.
		/// </summary>
		public override Welririx.Core.Result InitView()
		{		
			Result l_appletResult = Result.Success;
			// Without the LookUpPayment right, the base InitView is never called and the method
			// still returns Success, so the view is simply not built.
			if(this.CurrentUser.HasAccess((int) BillingSecurity.LookUpPayment))
			{
				l_appletResult += base.InitView(false, this.PageUrl);
			}
				
			return l_appletResult;
		}
		#endregion

		#region protected override Result InitialLoad()
		/// <summary>
		/// InitialLoad
		/// 
		/// </summary>
		protected override Result InitialLoad()
		{
			Result l_Result = Result.Success;
			// Base loading runs first. Everything below, which looks up controls and fills them,
			// only runs when it succeeds.
			l_Result += base.InitialLoad();
			if(l_Result.IsSuccess)
			{
				l_Result += FillDropDownBoxes();		
				// Navigation buttons are set only if the drop-downs loaded. The check-number
				// hiding below runs either way.
				if(l_Result.IsSuccess)
				{
					l_Result += SetNavigationBarButtons();
				}
				string sCheckNoKey = null;
				// Finds the check number edit box by a partial key match, because control keys
				// carry a decorated prefix. If several keys match, the last one wins.
				foreach(DictionaryEntry ControlEntry in VContext.ControlValues)
				{		
					if(ControlEntry.Key.ToString().Contains("ebCheckNumber"))
					{
						sCheckNoKey = ControlEntry.Key.ToString();
					}
				}
				if(sCheckNoKey != null)
				{
					// The check number box starts hidden. OnPaymentModeClick shows it again when
					// the payment method is CHECK.
					l_Result += base.SetControlAttribute(sCheckNoKey, "Visible", false);
				}
				if (l_Result.IsSuccess)
				{
					// Donation controls are adjusted only when every earlier step succeeded.
					l_Result += EnableDonation();
				}
			}
			return l_Result;
		}

		#endregion

		#region protected override Result SetDefaultValues()
		protected override Result SetDefaultValues()
		{
			Result l_sdvResult = Result.Success;

			// Defaults are added only after the base defaults succeed. Otherwise neither the
			// Payment component nor the dictionary is created.
			l_sdvResult += base.SetDefaultValues();

			if(l_sdvResult.IsSuccess)
			{
				IPayment objPayment = NewComponent(m_PAYMENTMoniker, CurrentUser) as IPayment;
				if(objPayment != null)
				{
					// Registers the Payment component under the ID "Payment". The bill-type
					// handlers fetch it by that ID, and they report a NULLComponent error when it
					// is missing.
					CompList.Add(objPayment, m_PAYMENT);
				}

				IDictionary<string, string> allPaymentTypes = new Dictionary<string, string>();
				// Starts with an empty dictionary that FillDropDownBoxes fills. It must be saved
				// before FillDropDownBoxes runs, because that method adds to whatever this state
				// key returns.
				SaveStateValue(AllPaymentTypesCompStateId, allPaymentTypes);
			}
			return l_sdvResult;
		}
		#endregion
	

		#region protected override Result LoadGridData(DataTablePager , GridState )
		/// <summary>
		/// LoadGridData
		/// 
		/// </summary>
		protected override Result LoadGridData(DataTablePager p_dtPayments, GridState p_gsPayments)
		{
			Result l_Result = Result.Success;
			try
			{
				// Reads the Value-to-ID map that FillDropDownBoxes built. The METHOD rewrite below
				// is skipped when the state returns null.
				IDictionary<string, string> allPaymentTypes = GetStateValue<IDictionary<string, string>>(AllPaymentTypesCompStateId);
				foreach(DataRow row in p_dtPayments.Rows)
				{
					{
						if(row["PENDTYPE"] != DBNull.Value)
						{
							// Only the first character of PENDTYPE is used to pick the case. For
							// example a row with "L" becomes the string form of
							// PaymentPendingState.Late. Characters not listed in the switch leave
							// the value unchanged, as 'M' does explicitly.
							switch(Converter.CastToString(row["PENDTYPE"])[0])
							{
								case 'M' : 
								{
									//value stays as is
									//need to close case otherwise value is changed									
								} break;
								case 'B' :
								{
									row["PENDTYPE"] = (Converter.CastToString(PaymentPendingState.Batch));
								} break;
								case 'C' :
								{
									row["PENDTYPE"] = (Converter.CastToString(PaymentPendingState.Clean));
								} break;
								case 'L' :
								{
									row["PENDTYPE"] = (Converter.CastToString(PaymentPendingState.Late));
								} break;
								case 'N' :
								{
									row["PENDTYPE"] = (Converter.CastToString(PaymentPendingState.None));
								} break;
							}
						}
						// A row whose METHOD equals a configured type's Value is rewritten to that
						// type's ID. Rows with a null METHOD or an unknown value keep what they
						// had.
						if(allPaymentTypes != null
								&& row["METHOD"] != DBNull.Value
								&& allPaymentTypes.ContainsKey(row["METHOD"].ToString()))
						    {
								row["METHOD"] = allPaymentTypes[row["METHOD"].ToString()];
							}
					}
				}

				// Commits the rewritten values as the rows' current state, so they are not held as
				// pending changes when the base binds the table.
				p_dtPayments.AcceptChanges();
			}
			catch(Exception e)
			{
				// Any failure while rewriting rows becomes an error Result. Because of that, the
				// base LoadGridData below is never called with a half-rewritten table.
				l_Result += new Result(this, 0, ResultSeverity.Error, e.Message);
			}

			if(l_Result.IsSuccess)
			{
				l_Result += base.LoadGridData(p_dtPayments, p_gsPayments);
			}
			
			return l_Result;
		}
		#endregion

		#region public override Result PerformSearch()
		/// <summary>
		/// PerformSearch
		/// 
		/// </summary>
		public override Result PerformSearch()
		{
			Result l_Result = Result.Success;	
			string sBatchStatus = NullDefault.StringDefault;
			string sPaymentMethod = NullDefault.StringDefault;
			string sPaymentStatus = NullDefault.StringDefault;
			double dPayAmountFrom = NullDefault.DoubleDefault;
			double dPayAmountTo = NullDefault.DoubleDefault;
			double dDonationAmountFrom = NullDefault.DoubleDefault;
			double dDonationAmountTo = NullDefault.DoubleDefault;

			DBOperativeCollection cReferenceOps = new DBOperativeCollection();
			// Only the first character of the pending-state selection is kept. Because ClearForm
			// and FillDropDownBoxes select None, which starts with 'N', the default adds no
			// pending-state filter. A selection such as Late yields 'L' and filters on PendType
			// equal to 'L'.
			char cPendingState = Converter.CastToString(GetControlValueContaining(GetDecoratedName("ddPendingState")))[0];
			sBatchStatus = Converter.CastToString(GetControlValueContaining("ddBatchStatus"));
			
			// The single codes C, O and V filter the batch status directly. Any other value, such
			// as the ALL that ClearForm sets, adds no batch-status condition unless it is exactly
			// "None".
			if(sBatchStatus.Equals("C") || sBatchStatus.Equals("O") || sBatchStatus.Equals("V"))//closed, open or voided
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.PaymentBatch.BatchStatus", ComparisonOperator.Like, sBatchStatus));
			}
			else if(sBatchStatus.Equals("None"))
			{
				// For "None" this builds a nested group: batch status C combined with post status
				// N. That group is then wrapped with a batch-status-O condition in an outer group
				// built with Or, and the outer group is added to the search conditions.
				DBOperativeCollection cClosedAndUnposted = new DBOperativeCollection();

				//loads paymetns in batches that are closed and unposted or open and unposted
				DBOperativeCollection cClosedOp = new DBOperativeCollection();
				cClosedOp.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.PaymentBatch.BatchStatus", ComparisonOperator.Equals, "C"));
				cClosedOp.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.PaymentBatch.PostStatus", ComparisonOperator.Equals, "N"));
				IDOpNestCollection closedAndUnposted = new IDOpNestCollection(cClosedOp, Concatinator.And, Concatinator.And);
				cClosedAndUnposted.Add(closedAndUnposted);
				cClosedAndUnposted.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.PaymentBatch.BatchStatus", ComparisonOperator.Equals, "O"));
				IDOpNestCollection openAndUnposted = new IDOpNestCollection(cClosedAndUnposted, Concatinator.Or, Concatinator.And);
				cReferenceOps.Add(openAndUnposted);
			}
			// Blank or unparsable amounts are expected to come back as NullDefault.DoubleDefault,
			// which means no bound. Each end of the range is optional on its own, so giving only
			// From yields a single greater-than-or-equal condition.
			dPayAmountFrom = Converter.CastToDouble(GetControlValueContaining("ebPayAmountFrom"));
			dPayAmountTo = Converter.CastToDouble(GetControlValueContaining("ebPayAmountTo"));
			if(dPayAmountFrom != NullDefault.DoubleDefault)
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.Amount", ComparisonOperator.GreaterThanOrEquals, dPayAmountFrom));
			}
			if(dPayAmountTo != NullDefault.DoubleDefault)
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.Amount", ComparisonOperator.LessThanOrEquals, dPayAmountTo));
			}
			// The donation range is read and applied the same way as the payment amount range,
			// whether or not EnableDonation made its edit boxes visible.
			dDonationAmountFrom = Converter.CastToDouble(GetControlValueContaining("donationAmountFrom"));
			dDonationAmountTo = Converter.CastToDouble(GetControlValueContaining("donationAmountTo"));
			if(dDonationAmountFrom != NullDefault.DoubleDefault)
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.DonationAmount", ComparisonOperator.GreaterThanOrEquals, dDonationAmountFrom));
			}
			if(dDonationAmountTo != NullDefault.DoubleDefault)
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.DonationAmount", ComparisonOperator.LessThanOrEquals, dDonationAmountTo));
			}
			sPaymentMethod = Converter.CastToString(GetControlValueContaining("ddPaymentMethod"));
			// An empty method or "None", which ClearForm sets, means any payment method.
			if(!(sPaymentMethod.Equals("") || sPaymentMethod.Equals("None")))
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.Method", ComparisonOperator.Like, sPaymentMethod));
			}
			sPaymentStatus = Converter.CastToString(GetControlValueContaining("ddPayStatus"));
			// "ALL", the ClearForm default, means any payment status. Every other value is matched
			// with Like.
			if(!sPaymentStatus.Equals("ALL"))
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.Status", ComparisonOperator.Like, sPaymentStatus));
			}
			if (cPendingState != 'N')
			{
				cReferenceOps.Add(new IDOperativeByCommonID(m_PRODUCTFAMILY, "Payment.PendType", ComparisonOperator.Equals, cPendingState));
 			}
			// Every condition collected above is handed to the base search, which runs it and
			// fills the results grid.
			l_Result += PerformSearchAddingWhereOps(cReferenceOps);
			return l_Result;
		}
		#endregion

		#region public override Result ClearForm()
		/// <summary>
		/// ClearForm
		/// 
		/// </summary>
		public override Result ClearForm()
		{
			Result l_Result = Result.Success;
			l_Result += base.ClearForm();
			if(l_Result.IsSuccess)
			{
				// Resets each filter to the value that PerformSearch treats as "no filter" for
				// that field.
				l_Result += SetControlValueContaining("SearchCombo_ddPaymentMethod", "None");
				l_Result += SetControlValueContaining("SearchCombo_ddBatchStatus", "ALL");
				l_Result += SetControlValueContaining("SearchCombo_ddPayStatus", "ALL");	
				l_Result += SetControlValueContaining("SearchCombo_ddPendingState", Converter.CastToString(PaymentPendingState.None));
			}
			return l_Result;
		}
		#endregion

		#region public Result OnPaymentBatchInfoViewerClick()
		/// <summary>
		/// OnPaymentBatchInfoViewerClick
		/// 
		/// </summary>
		public Result OnPaymentBatchInfoViewerClick()
		{
			Result l_Result = Result.Success;

			// Reads the results grid state and takes its first selected row. The batch key from
			// that row is passed as the argument to the batch viewer, which is opened with no
			// close callback.
			GridState gsGrid = (GridState)GetControlValueContaining("grdSearch");
			if(gsGrid != null)
			{
				GridState.GridRow gridSelectedRow = gsGrid.SelectedRows[0];
				string sBatchKey = Converter.CastToString(gridSelectedRow.Cells["Payment.PaymentBatch.BatchKey"].Value);
				l_Result += CallChildApplet(m_PAYMENTBATCHInfoViewerMoniker, null, sBatchKey);
			}
			else
			{
				l_Result += new Result(this, 0, ResultSeverity.Error, "Grid state could not be referenced in OnPaymentBatchInfoViewerClick.");
			}
			return l_Result;
		}
		#endregion

		#region public Result OnPaymentModeClick()
		/// <summary>
		/// OnPaymentMode Click
		/// 
		/// </summary>
		public Result OnPaymentModeClick()
		{
			Result l_Result = Result.Success;
			// Toggles the check number box: it is visible only when the selected method is exactly
			// "CHECK", and hidden for any other method. When no matching control key exists,
			// nothing changes.
			string sPaymentMode = Convert.ToString(GetControlValueContaining("ddPaymentMethod"));
			string sCheckNoKey = null;
			foreach(DictionaryEntry ControlEntry in VContext.ControlValues)
			{		
				if(ControlEntry.Key.ToString().Contains("ebCheckNumber"))
				{
					sCheckNoKey = ControlEntry.Key.ToString();
				}
			}
			if(sPaymentMode == "CHECK" && sCheckNoKey != null)
			{
				l_Result += base.SetControlAttribute(sCheckNoKey, "Visible", true);
			}
			else if(sCheckNoKey != null)
			{
				l_Result += base.SetControlAttribute(sCheckNoKey, "Visible", false);
			}
			return l_Result;
		}

		#endregion

		#region public Result OnAccountInfoviewerClick()
		/// <summary>
		/// OnAccountInfoviewerClick
		/// 
		/// </summary>
		public Result OnAccountInfoviewerClick()
		{
			Result l_Result = Result.Success;

			// Same pattern as the batch viewer, but it opens the account viewer for the first
			// selected row's account key.
			GridState gsGrid = (GridState)GetControlValueContaining("grdSearch");
			if(gsGrid != null)
			{
				GridState.GridRow gridSelectedRow = gsGrid.SelectedRows[0];
				string sAccountKey = Converter.CastToString(gridSelectedRow.Cells["Payment.Account.AccountKey"].Value);
				l_Result += CallChildApplet(m_ACCOUNTInfoViewerMoniker, null, sAccountKey);
			}
			else
			{
				l_Result += new Result(this, 0, ResultSeverity.Error, "Grid state could not be referenced in OnAccountInfoviewerClick.");
			}
			return l_Result;
		}

		#endregion

		#region public Result OnPaymentInfoViewerClick()
		/// <summary>
		/// OnPaymentInfoViewerClick
		/// 
		/// </summary>
		public Result OnPaymentInfoViewerClick()
		{
			Result l_Result = Result.Success;

			GridState gsGrid = GetControlValueContaining("grdSearch") as GridState;
			if(gsGrid != null)
			{
				GridState.GridRow gridSelectedRow = gsGrid.SelectedRows[0];
				string sPaymentKey = Converter.CastToString(gridSelectedRow.Cells["Payment.PaymentKey"].Value);
				// This viewer is opened with a callback, so the search reruns when it closes.
				l_Result += CallChildApplet(m_PAYMENTInfoViewerMoniker, OnPaymentInfoViewerClosed, sPaymentKey);
			}
			else
			{
				l_Result += new Result(this, 0, ResultSeverity.Error, "Grid state could not be referenced in OnPaymentInfoViewerClick.");
			}

			return l_Result;
		}
		#endregion

		#region public Result OnPaymentInfoViewerClosed(params object[] p_SelectedInfo)
		/// <summary>
		/// OnPaymentInfoViewerClosed
		/// 
		/// </summary>
		public Result OnPaymentInfoViewerClosed(params object[] p_SelectedInfo)
		{
			Result l_Result = Result.Success;
			// Repeats the search with the current filters, so the grid shows any change made in
			// the payment viewer. The returned arguments are ignored.
			l_Result += PerformSearch();
			return l_Result;
		}
		#endregion

		#region OnAccountNumberCustomPopupClick()
		/// <summary>
		/// OnAccountNumberCustomPopupClick
		/// </summary>
		public Result OnAccountNumberCustomPopupClick()
		{
			Result l_Result = Result.Success;
			// Whatever is typed in the account number box is passed to the popup as its starting
			// value.
			string sAcctNumber= Converter.CastToString(GetControlValue(GetDecoratedName("ebAccountNo")));
			l_Result += CallChildApplet(m_ACCOUNTNOPopUpMoniker, OnAccountNumberPopupClosed, sAcctNumber);
			return l_Result;
		}
		#endregion

		#region OnAccountNumberPopupClosed
		/// <summary>
		/// OnAccountNumberPopupClosed
		/// </summary>
		public Result OnAccountNumberPopupClosed(params object[] p_SelectedAccountInfo)
		{
			Result l_Result = Result.Success;
			
			// An empty argument list, or a first argument that is not a GridState, leaves the
			// control untouched and returns Success.
			if (p_SelectedAccountInfo.Length > 0)
			{
				GridState gsAccountPopUp = p_SelectedAccountInfo[0] as GridState;
				if(gsAccountPopUp != null)
				{
					GridState.GridRow gsrRow = gsAccountPopUp.SelectedRows[0];
					string sAcctNumber = Converter.CastToString(gsrRow.Cells["Account.Number"].Value);
					// Writes the picked account number into the control that raised the event
					// (VContext.SourceID), not into a fixed control name.
					l_Result = SetControlValue(VContext.SourceID, sAcctNumber);   			
				}
			}					
			return l_Result;
		}
		#endregion

		#region OnBillTypePopupSelect()
		/// <summary>
		/// OnBillTypePopupSelect
		/// </summary>
		public Result OnBillTypePopupSelect()
		{
			Result l_Result = Result.Success;
			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			
			if (objPayment != null)
			{
				// The bill type code the Payment component currently holds is passed to the popup.
				l_Result += CallChildApplet(m_BILLTYPESEARCHApplet, OnBillTypePopupClose, objPayment.BillType.BillType);
			}     
			else
			{
				l_Result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Component Payment object in OnBillTypePopupSelect().");
			}
			return l_Result;
		}

		#endregion

		#region OnBillTypePopupClose
		/// <summary>
		/// OnBillTypePopupClose
		/// </summary>
		public Result OnBillTypePopupClose(params object[] p_GridState)
		{
			Result l_Result = Result.Success;

			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if(objPayment != null)
			{
				if (p_GridState != null && p_GridState.Length > 0)
				{
					GridState gsReturnValue = (GridState)p_GridState[0];
					// Only a grid with at least one selected row updates anything. The code and
					// key go into the Payment component, and the code also goes into the bill type
					// edit box, so the two stay in step.
					if (gsReturnValue.SelectedRows.Count > 0)
					{
						objPayment.BillType.BillType = Converter.CastToString(gsReturnValue.SelectedRows[0].Cells["BillType.BillType"].Value);
						objPayment.BillType.BillTypeKey = Converter.CastToInt(gsReturnValue.SelectedRows[0].Cells["BillType.BillTypeKey"].Value);
						l_Result += SetControlValueContaining(m_BILLTYPEEditBox, Converter.CastToString(gsReturnValue.SelectedRows[0].Cells["BillType.BillType"].Value));
					}
				}
			}
			else
			{
				l_Result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnBillTypePopupClose().");
			}
			return l_Result;
		}
		#endregion

		#region OnBillTypeChange()
		/// <summary>
		/// OnBillTypeChange
		/// </summary>
		public Result OnBillTypeChange()
		{
			Result l_Result = Result.Success;
			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if(objPayment != null)
			{
				bool bIsBillTypeValid = false;

				// Checks the code typed in the edit box against active bill types. When it
				// matches, ValidateBillType has already copied the match into the component.
				l_Result += ValidateBillType(objPayment, out bIsBillTypeValid);

				if (l_Result.IsSuccess && !bIsBillTypeValid)
				{
					// When the typed code is not valid, the component's bill type is cleared and
					// then given back the code it held before. Its other bill type fields are
					// emptied, while the code survives. This also happens when the edit box is
					// empty.
					string sBillTypeCode = objPayment.BillType.BillType;
					l_Result += objPayment.BillType.Clear();
					if(l_Result.IsSuccess)
					{
						objPayment.BillType.BillType = sBillTypeCode;	
					}					
				}
			}
			else
			{
				l_Result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is nul in OnBillTypeChange().");
			}
	
			return l_Result;
		}
		#endregion


		#region public Result OnPaymentBatchNumberPopup()
		/// <summary>
		/// OnPaymentBatchNumberPopup
		/// </summary>
		public Result OnPaymentBatchNumberPopup()
		{
			Result l_Result = Result.Success;
			// The typed batch number is the popup's starting value.
			string sPaymentBatchNumber = Converter.CastToString(GetControlValue(GetDecoratedName("ebBatchNo")));
			l_Result += CallChildApplet("Welririx.Billing.PaymentBatchPopupApplet", OnPaymentBatchNumberPopupClosed, sPaymentBatchNumber);
			return l_Result;
		}
		#endregion

		#region public Result OnPaymentBatchNumberPopupClosed(params object[] p_SelectedPaymentBatch)
		/// <summary>
		/// OnPaymentBatchNumberPopupClosed
		/// </summary>
		public Result OnPaymentBatchNumberPopupClosed(params object[] p_SelectedPaymentBatch)
		{
			Result l_Result = Result.Success;
			if (p_SelectedPaymentBatch.Length > 0)
			{
				// A new Payment component is used here only to load the picked batch by key. The
				// one in CompList is left as it is.
				IPayment objPayment = NewComponent<IPayment>();
				if(objPayment != null)
				{	
					// The popup's first returned value is treated as the batch key. The control is
					// updated with the loaded batch's number only if loading by key succeeded.
					objPayment.PaymentBatch.BatchKey = Converter.CastToInt(p_SelectedPaymentBatch[0]);
					l_Result += objPayment.PaymentBatch.LoadByKey();
					if(l_Result.IsSuccess)
					{
						SetControlValue(GetDecoratedName("ebBatchNo"), objPayment.PaymentBatch.Number);
					}
				}
				else
				{
					l_Result += new Result(this, 2011, ResultSeverity.Error, "Payment component is null in OnPaymentBatchNumberPopupClosed.");
				}
			}
			return l_Result;
		}
		#endregion


		#region EnableDonation()
		/// <summary>
		/// EnableDonation
		/// </summary>

		private Result EnableDonation()
		{
			Result result = Result.Success;
			// If the feature-switch component cannot be created, no donation control is touched
			// and Success is returned.
			IFeatureSwitches featureSwitch = (IFeatureSwitches)ServerApplication.NewComponent("Welririx.Billing.FeatureSwitches", CurrentUser);
			if (featureSwitch != null)
			{			
				result += featureSwitch.LoadBySwitchType(BillingFeatureSwitches.DonationAmount);
				GroupArea gaLookupOptions = (GroupArea)FindControl("gaLookupOptions");
				if(gaLookupOptions != null)
				{					
					foreach (Control control in gaLookupOptions.Controls)
					{	
						// Matches controls whose client ID contains the name after at least one
						// character, as decorated IDs do. A control ID that starts with the name
						// is not matched. Both donation range boxes follow the switch's activation
						// state.
						if (control.ClientID.IndexOf("donationAmountFrom") > 0 || control.ClientID.IndexOf("donationAmountTo") > 0)
						{
							EditBox ebAmont = (EditBox)control;
							ebAmont.Visible = featureSwitch.IsActivated;
							continue;							
						}
					}
				}
				else
				{
					result += new Result(this, 0, ResultSeverity.Error, "Group Area control [gaLookupOptions] could not be referenced in EnableDoantion().");
				}
				
				if(result.IsSuccess)
				{
					// The results grid is looked at only after the options area was found. Its
					// donation column is hidden whenever the switch is off.
					GroupArea gaLookupResults = (GroupArea)FindControl("gaLookupResults");
					if(gaLookupResults != null)
					{
						
						foreach(Control control in gaLookupResults.Controls)
						{
							if (control.ClientID.IndexOf("grdSearch") > 0)
							{
								Grid grdSearch = (Grid)control;
								grdSearch.Columns["gcDonationAmount"].HideAlways = !featureSwitch.IsActivated;
							}
						}
					}
					else
					{
						result += new Result(this, 0, ResultSeverity.Error, "Group Area control [gaLookupResults] could not be referenced in EnableDoantion().");
					}
				}
			}
			return result;
		}

		#endregion

		#region FillDropDownBoxes()
		/// <summary>
		/// FillDropDownBoxes
		/// </summary>
		private Result FillDropDownBoxes()
		{
			Result result = Result.Success;
			if(result.IsSuccess)
			{
				GroupArea gaLookupOptions = (GroupArea)FindControl("gaLookupOptions");
				if (gaLookupOptions != null)
				{					
					// Billing configuration supplies the lists for method, payment status and
					// batch status. The pending-state list comes from the PaymentPendingState enum
					// instead.
					BillingConfig billingConfig = (BillingConfig) ServerApplication.ConfigContext.GetConfig(m_PRODUCTFAMILY);

					foreach(Control control in gaLookupOptions.Controls)
					{
						if (control.ClientID.IndexOf("ddPaymentMethod") > 0)
						{
							DropDownBox ddPaymentMethod = (DropDownBox)control;
							TypesConfigElement PaymentMethodContainer = billingConfig.Config.Items.GetTypesElement("AllPaymentType");
							// Fills the shared dictionary with Value-to-ID pairs for LoadGridData.
							// When two types share a Value, the first one is kept. Types with a
							// null Value are skipped both here and in the drop-down.
							var allPaymentTypes = GetStateValue<IDictionary<string, string>>(AllPaymentTypesCompStateId);
							foreach(TypeConfigElement Type in PaymentMethodContainer.Types)
							{
								string sItemID = Type.ID;
								string sItemValue = Type.Value;
								if (sItemValue != null && !allPaymentTypes.ContainsKey(Type.Value))
								{
									allPaymentTypes.Add(Type.Value, Type.ID);
								}

								if (sItemValue != null)
								{
									ddPaymentMethod.Items.Add(new DropDownItem(sItemID, sItemValue, ""));
								}
							}
						}
						if (control.ClientID.IndexOf("ddPayStatus") > 0)
						{
							DropDownBox ddPayStatus = (DropDownBox)control;
							TypesConfigElement PaymentStatusContainer = billingConfig.Config.Items.GetTypesElement("PaymentStat");
							foreach(TypeConfigElement Type in PaymentStatusContainer.Types)
							{
								string sItemID = Type.ID;
								string sItemValue = Type.Value;
								if (sItemValue != null)
								{
									ddPayStatus.Items.Add(new DropDownItem(sItemID, sItemValue, ""));
								}
							}
						}
						if (control.ClientID.IndexOf("ddBatchStatus") > 0)
						{
							DropDownBox ddBatchStatus = (DropDownBox)control;
							TypesConfigElement BatchStatusContainer = billingConfig.Config.Items.GetTypesElement("BatchStatus");
							foreach(TypeConfigElement Type in BatchStatusContainer.Types)
							{
								string sItemID = Type.ID;
								string sItemValue = Type.Value;
								if (sItemValue != null)
								{
									ddBatchStatus.Items.Add(new DropDownItem(sItemID, sItemValue, ""));
								}
							}
						}

						if (control.ClientID.IndexOf("ddPendingState") > 0)
						{
							// Lists every enum name except None as an option, then selects None.
							// PerformSearch reads that 'N' as "no pending-state filter".
							string[] cPendingState = Enum.GetNames(typeof(PaymentPendingState));
							DropDownBox ddPendingState = control as DropDownBox;
							if (ddPendingState != null)
							{
								foreach (string sPendState in cPendingState)
								{
									if (sPendState != "None")
									{
										ddPendingState.Items.Add(new DropDownItem(sPendState, sPendState, NullDefault.StringDefault));
									}
								}
								ddPendingState.SelectedValue = Converter.CastToString(PaymentPendingState.None);
							}
						}
					}
				}
				else
				{
					result += new Result(this, 0, ResultSeverity.Error, "Group Area control [gaLookupOptions] could not be referenced in FillDropDownBoxes.");
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.ERRORLoadingDOMObject, ResultSeverity.Error, "DOM Object could not be loaded from config file in FillDropDownBoxes.");
			}

			return result;
		}

		#endregion

		#region SetNavigationBarButtons()
		/// <summary>
		/// SetNavigationBarButtons
		/// </summary>
		private Result SetNavigationBarButtons()
		{
			Result result = Result.Success;

			NavigationBar nvSearch = this.FindControl("SearchDefaultNavBar") as NavigationBar;
			if (nvSearch != null)
			{
				// Hides the select button, since this screen only searches. It also makes the
				// search button validate the page's controls before it runs.
				foreach (Welririx.UI.Web.Controls.Button btnTemp in nvSearch.Controls)
				{							
					if (btnTemp.ID.Equals("SearchSelectButton"))
					{
						btnTemp.Visible = false;
					}
					else if (btnTemp.ID.Equals("SearchSearchButton"))
					{
						btnTemp.ValidatesPageControls = true;
					}
				}
			}
			else
			{
				result += new Result(this, 0, ResultSeverity.Error, "Navigation Bar control [SearchDefaultNavBar] could not be referenced in SetNavigationBarButtons.");
			}
			return result;
		}
		#endregion

		#region ValidateBillType()

		/// <summary>
		/// Validates a bill type change.
		/// </summary>
		private Result ValidateBillType(IPayment p_objPayment, out bool p_bIsBillTypeValid)
		{
			Result result = Result.Success;
			bool bIsBillTypeValid = NullDefault.BoolDefault;
			// An empty bill type box leaves the result false, without any lookup or message.
			string sBillType = Converter.CastToString(GetControlValueContaining(m_BILLTYPEEditBox));

			if(sBillType.Length > 0)
			{
				IBillTypeCollection objBillTypesFromDB = NewComponent(m_BILLTYPESMoniker, CurrentUser) as IBillTypeCollection;
				if(objBillTypesFromDB != null)
				{
					// Looks up active bill types for the typed code. The first match is copied
					// into the payment's bill type. With no match, the box is flagged with the
					// localized InvalidBillType message.
					result += objBillTypesFromDB.LoadBillTypes(sBillType, "ACTIVE");
					if (result.IsSuccess)
					{
						if (objBillTypesFromDB.Count > 0)
						{
							result += p_objPayment.BillType.CopyFrom(objBillTypesFromDB[0] as IBillType);
							bIsBillTypeValid = true;
						}
						else
						{
							result += SetLocalValidationMessage(GetDecoratedName(m_BILLTYPEEditBox), "InvalidBillType");
	
						}
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "BillTypes component is null in ValidateBillType().");
				}
			}
			p_bIsBillTypeValid = bIsBillTypeValid;
			return result;
		}
		#endregion

		#region SetLocalValidationMessage
		/// <summary>
		/// SetLocalValidationMessage displays a validation message in the client window.
		/// </summary>
		private Result SetLocalValidationMessage(string sControlID, string sMessageID)
		{
			Result result = Result.Success;
			string sMessageText = NullDefault.StringDefault;
			// Loads the localized text for the message ID. The focus command and then the message
			// command are queued only while each earlier step succeeds, so a failed string lookup
			// shows nothing.
			result += ServerApplication.Strings.LoadLocalString(ref sMessageText, this, sMessageID);

			// Set the focus to the control
			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetFocus(sControlID));
			}

			// Set the validation message for the control and display a red exclamation mark next to it.
			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetValidationMsg(sControlID, sMessageText));
			}

			return result;
		}

		#endregion
	}
}
