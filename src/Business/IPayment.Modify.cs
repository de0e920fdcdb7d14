namespace Welririx.Billing
{
    using System;
    using System.Data;
    using Welririx.Core;

    public partial interface IPayment
    {
        string CardBank { get; set; }

        /// <summary>The methods a payment can have (columns "id": text shown, "value": the method).</summary>
        Result GetPaymentMethodList(ref DataTable p_dtMethods);
        /// <summary>Whether the amount is a whole multiple of the smallest coin; gives the nearest amount that is.</summary>
        bool IsValidCashRounding(ref string p_sRoundedAmount);
        Result ValidateCreditCardDigits(string p_sCardNumber, ref bool p_bValid);
        Result GetCreditCardType(string p_sCardNumber, ref string p_sCardType);
        Result IsValidExpirationMonthYear(string p_sMonthYear, ref bool p_bValid);
        Result ConvertMMYYToDate(string p_sMonthYear, ref DateTime p_dtDate);
        Result ConvertDateToMMYY(DateTime p_dtDate, ref string p_sMonthYear);
    }
}
