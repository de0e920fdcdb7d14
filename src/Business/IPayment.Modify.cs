namespace Welririx.Billing
{
    using System;
    using System.Data;
    using Welririx.Core;
    using Welririx.Resources;

    public partial interface IPayment
    {
        string CardNumber { get; set; }
        string CardType { get; set; }
        DateTime CardExpirationDate { get; set; }
        string CardholderName { get; set; }
        string CardAuthorization { get; set; }
        string CardBank { get; set; }
        string CheckNumber { get; set; }
        string CheckIssuingBank { get; set; }
        string CheckAccountholderName { get; set; }
        string CheckwriterID { get; set; }
        string MiscellaneousReferenceNumber { get; set; }
        string MiscellaneousIssuedBy { get; set; }
        string Comments { get; set; }
        PaymentPendingState PendType { get; set; }

        IMiscellaneousType MiscellaneousType { get; set; }
        IPaymentSource Source { get; set; }
        IEmployee ReceivedBy { get; set; }
        IBillType BillType { get; set; }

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
