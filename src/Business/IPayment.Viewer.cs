namespace Welririx.Billing
{
    using System;
    using Welririx.Cashiering;
    using Welririx.Core;
    using Welririx.Resources;

    /// <summary>What the payment viewer shows of a payment, and applying a payment that an alert holds.</summary>
    public partial interface IPayment
    {
        bool IsDisputed { get; set; }
        string Comments { get; set; }
        PaymentPendingState PendType { get; set; }
        string CardType { get; set; }
        string CardNumber { get; set; }
        string CardholderName { get; set; }
        string CardAuthorization { get; set; }
        DateTime CardExpirationDate { get; set; }
        string CheckNumber { get; set; }
        string CheckAccountholderName { get; set; }
        string CheckIssuingBank { get; set; }
        string CheckwriterID { get; set; }
        string MiscellaneousReferenceNumber { get; set; }
        string MiscellaneousIssuedBy { get; set; }
        IMiscellaneousType MiscellaneousType { get; set; }
        IBillType BillType { get; set; }
        IPaymentSource Source { get; set; }
        IEmployee ReceivedBy { get; set; }
        /// <summary>The register transaction the payment was taken in; a number above 1 means one of several tenders.</summary>
        ICashRegisterTransaction CashRegisterTransNumber { get; set; }
        IAccountTransactionCollection AccountTransactions { get; }
        IDepositTransactionCollection DepositTransactions { get; }

        string ObscureCreditCardNumber(string p_sCardNumber);

        /// <summary>Applies a payment that a payment alert of its account holds (status ALERT) despite the alert.</summary>
        Result ApplyAlertPayment(DateTime p_dtApplied);
    }
}
