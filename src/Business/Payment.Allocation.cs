/*
 * Rewrites a payment's specific-bill parts from an allocation table. The stored parts are deleted
 * first, then each row becomes a new part numbered by its place in the table.
 */
namespace Welririx.Billing
{
    using System.Data;
    using Welririx.Core;

    public partial class Payment
    {
        public Result ManagePaySpecificBill(DataTable p_dtPaySpecificBill)
        {
            var current = new PaySpecificBillCollection { CurrentUser = CurrentUser, Payment = PaymentKey };
            Result result = current.Load();
            // If the load fails, nothing is deleted, and the failed result stops the loop before
            // any row is added.
            if (result.IsSuccess) result += current.Delete();
            int order = 0;
            foreach (DataRow row in p_dtPaySpecificBill.Rows)
            {
                if (!result.IsSuccess) break;
                // PayOrder counts from 1 in row order, so a table of three rows gives parts 1, 2
                // and 3.
                var part = new PaySpecificBill { CurrentUser = CurrentUser, PayOrder = ++order, OriginalPayAllocationAmount = Converter.CastToDecimal(row["gcAllocatedAmount"]) };
                part.Payment.PaymentKey = PaymentKey;
                part.Bill.BillKey = Key(row, "gcBillKey");
                part.LineItem.LineItemKey = Key(row, "gcLineItemKey");
                ((Charge)part.Adjustment).ChargeKey = Key(row, "gcAdjustmentKey");
                ((Charge)part.OneoffCharge).ChargeKey = Key(row, "gcOneoffChargeKey");
                ((Charge)part.DepositCharge).ChargeKey = Key(row, "gcDepositChargeKey");
                ((Charge)part.DepositAdjustment).ChargeKey = Key(row, "gcDepositAdjustmentKey");
                ((Charge)part.CDRApplicationFee).ChargeKey = Key(row, "gcApplicationFeeKey");
                result += part.Add();
            }
            return result;
        }

        /// <summary>A key of the table; 1 or less (or none) means no key.</summary>
        private static int Key(DataRow row, string column)
        {
            int key = Converter.CastToInt(row[column]);
            // Values of 1 or less become 0. A cell of 57 gives 57; a cell of 1 gives 0.
            return key > 1 ? key : 0;
        }
    }
}
