namespace Welririx.Billing
{
    using System.Data;
    using Welririx.Core;

    public partial interface IPayment
    {
        /// <summary>
        /// Replaces the payment's parts meant for specific debits with the rows of an allocation table (gcBillKey,
        /// gcLineItemKey, gcAllocatedAmount and the charge keys gcAdjustmentKey ... gcApplicationFeeKey), in row order.
        /// </summary>
        Result ManagePaySpecificBill(DataTable p_dtPaySpecificBill);
    }
}
