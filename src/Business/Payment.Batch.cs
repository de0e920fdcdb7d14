/*
 * Saves and deletes a payment in its batch together with its specific-bill parts, adding account
 * warnings and posting when the batch posts automatically.
 */
namespace Welririx.Billing
{
    using System.Data;
    using Welririx.Core;

    public partial class Payment
    {
        public override Result Add()
        {
            Result known = CheckSourceAndReceiver();
            if (!known.IsSuccess) return known;
            // An account key of 1 or less counts as no match. The account is emptied and the
            // payment gets the unmatched status, while AccountNumber keeps the number as keyed.
            bool unmatched = Account.AccountKey <= 1;
            if (unmatched)
            {
                Account.Clear();
                Status = StatusUnmatched;
            }
            else if (string.IsNullOrEmpty(AccountNumber)) AccountNumber = Account.Number;
            if (string.IsNullOrEmpty(TraceNumber)) TraceNumber = Billing.PaymentBatch.NextNumber("T", "Payment", "TraceNumber");
            if (ReceivedDateTime == NullDefault.DateTimeDefault) ReceivedDateTime = ServerApplication.GetDateNow();
            Result result = base.Add();
            // Warnings follow only a successful save, and the alert check runs only for a matched
            // account.
            if (result.IsSuccess && unmatched)
                result += new Result(this, (long)Billing.ResultCodes.AccountNotFound, ResultSeverity.Warning, "No account has the number " + AccountNumber + ".");
            else if (result.IsSuccess && Account.IsPaymentAlert)
                result += new Result(this, (long)Billing.ResultCodes.AccountIsAlert, ResultSeverity.Warning, "Account " + Account.Number + " has a payment alert.");
            // Auto-posting runs only when the combined result still counts as a success.
            return result.IsSuccess ? result + PaymentBatch.PostWhenAutoPost() : result;
        }

        public Result Add(DataTable p_dtPaySpecificBill)
        {
            Result result = Add();
            return result.IsSuccess ? result + ManagePaySpecificBill(p_dtPaySpecificBill) : result;
        }

        public override Result Delete()
        {
            var parts = new PaySpecificBillCollection { CurrentUser = CurrentUser, Payment = PaymentKey };
            parts.Load();
            // Parts go first; the payment is deleted only when deleting them succeeded.
            Result result = parts.Delete();
            return result.IsSuccess ? result + base.Delete() : result;
        }
    }
}
