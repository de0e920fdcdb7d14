namespace Welririx.Billing
{
    using System;
    using Welririx.Core;

    public partial class Payment
    {
        /// <summary>
        /// Empties the payment. The account it was given is left as it is (another component may hold it, as the
        /// receive-payment screen does for the account it was opened for); the payment takes an empty one.
        /// </summary>
        public override Result Clear()
        {
            Account = null;
            return base.Clear();
        }
    }

    /// <summary>The card and cash checks of a payment in the form that hands the answer out (out) rather than back (ref).</summary>
    public static class PaymentOutChecks
    {
        public static bool IsValidCashRounding(this IPayment p_objPayment, out string p_sRoundedAmount)
        {
            p_sRoundedAmount = NullDefault.StringDefault;
            return p_objPayment.IsValidCashRounding(ref p_sRoundedAmount);
        }

        public static Result IsValidExpirationMonthYear(this IPayment p_objPayment, string p_sMonthYear, out bool p_bValid)
        {
            p_bValid = false;
            return p_objPayment.IsValidExpirationMonthYear(p_sMonthYear, ref p_bValid);
        }

        public static Result ConvertMMYYToDate(this IPayment p_objPayment, string p_sMonthYear, out DateTime p_dtDate)
        {
            p_dtDate = NullDefault.DateTimeDefault;
            return p_objPayment.ConvertMMYYToDate(p_sMonthYear, ref p_dtDate);
        }

        public static Result ValidateCreditCardDigits(this IPayment p_objPayment, string p_sCardNumber, out bool p_bValid)
        {
            p_bValid = false;
            return p_objPayment.ValidateCreditCardDigits(p_sCardNumber, ref p_bValid);
        }
    }
}
