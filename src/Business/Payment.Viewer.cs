/*
 * Adds to Payment the columns and related records that the payment viewer shows: pending state,
 * card, check and miscellaneous details, bill type, source, receiver and register transaction. It
 * also gives the payment's account and deposit transactions, masks card numbers, and applies a
 * payment held as ALERT. ApplyAlertPayment checks the status of the stored row. It then updates
 * this instance and, only when that update succeeds, adds a CREDIT account transaction for the
 * full amount.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.Cashiering;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Security;
    using Welririx.Resources;

    public partial class Payment
    {
        public const string StatusAlert = "ALERT";
        public const string StatusApplied = "APPL";
        /// <summary>
        /// Result code that ApplyAlertPayment returns when the stored status is not ALERT; it sits
        /// outside ResultCodes.
        /// </summary>
        public const long NOTAlertResultCode = 7512101;

        [Column] public bool IsDisputed { get; set; }
        [Column] public string Comments { get; set; }
        [Column] public PaymentPendingState PendType { get; set; }
        [Column] public string CardType { get; set; }
        [Column] public string CardNumber { get; set; }
        [Column] public string CardholderName { get; set; }
        [Column] public string CardAuthorization { get; set; }
        [Column] public DateTime CardExpirationDate { get; set; }
        [Column] public string CheckNumber { get; set; }
        [Column] public string CheckAccountholderName { get; set; }
        [Column] public string CheckIssuingBank { get; set; }
        [Column] public string CheckwriterID { get; set; }
        [Column] public string MiscellaneousReferenceNumber { get; set; }
        [Column] public string MiscellaneousIssuedBy { get; set; }

        /// <summary>
        /// Each Relation pairs a column of the Payment table with the key column of the related
        /// table, e.g. MiscellaneousTypeCode against Code.
        /// </summary>
        [Relation("MiscellaneousTypeCode", "Code")] public IMiscellaneousType MiscellaneousType { get; set; }
        [Relation("BillTypeKey", "BillTypeKey")] public IBillType BillType { get; set; }
        [Relation("SourceCode", "Code")] public IPaymentSource Source { get; set; }
        [Relation("ReceivedByID", "EmployeeID")] public IEmployee ReceivedBy { get; set; }
        /// <summary>
        /// The property holds the register transaction component itself, joined from
        /// CashRegisterTransNumber to its RegisterTransactionNumber.
        /// </summary>
        [Relation("CashRegisterTransNumber", "RegisterTransactionNumber")] public ICashRegisterTransaction CashRegisterTransNumber { get; set; }

        public IAccountTransactionCollection AccountTransactions
        {
            // Each read builds and loads a fresh collection filtered by PaymentKey, so every
            // access queries again; keep it in a local when it is used more than once.
            get { var c = new AccountTransactionCollection { Payment = PaymentKey }; c.Load(); return c; }
        }

        public IDepositTransactionCollection DepositTransactions
        {
            get { var c = new DepositTransactionCollection { Payment = PaymentKey }; c.Load(); return c; }
        }

        /// <summary>The card number with all but its last four digits hidden.</summary>
        public string ObscureCreditCardNumber(string p_sCardNumber)
        {
            // Null becomes NullDefault.StringDefault before the length is taken.
            string s = p_sCardNumber ?? NullDefault.StringDefault;
            // Every character except the last four is starred, separators included: a 16-character
            // "1234567890123456" gives 12 stars then "3456", and input of four or fewer characters
            // comes back unchanged.
            return s.Length <= 4 ? s : new string('*', s.Length - 4) + s.Substring(s.Length - 4);
        }

        /// <summary>
        /// A payment held by a payment alert of its account (ALERT) is applied despite the alert: it takes the status APPL
        /// and the unmatched resolution APPL, keeps who applied it (the signed-in user) and when (now, when no time is
        /// given), and is posted to its account as one account transaction of its amount.
        /// </summary>
        public Result ApplyAlertPayment(DateTime p_dtApplied)
        {
            // A separate copy is read from the database so that the status check sees the stored
            // status, not whatever the caller has set on this instance.
            Payment stored = new Payment { CurrentUser = CurrentUser, PaymentKey = PaymentKey };
            Result result = stored.LoadByKey();
            // Only a missing row gives NOTFound; other outcomes of the load go on to the status
            // check.
            if (result.IsNoDataFound)
                return new Result(this, ResultCodes.NOTFound, ResultSeverity.Error, "Payment " + PaymentKey + " was not found.");
            if (stored.Status != StatusAlert)
                return new Result(this, NOTAlertResultCode, ResultSeverity.Error, "Only a payment held by an alert can be applied; this one is " + stored.Status + ".");
            // When CurrentUser is not a User, ResolvedBy gets NullDefault.StringDefault as its
            // employee ID.
            User user = CurrentUser as User;
            ResolvedBy.EmployeeID = user != null ? user.Employee.EmployeeID : NullDefault.StringDefault;
            // The result of this lookup is not checked, so an unknown employee does not stop the
            // apply.
            ResolvedBy.LoadByKey();
            ResolvedDateTime = p_dtApplied == NullDefault.DateTimeDefault ? ServerApplication.GetDateNow() : p_dtApplied;
            Status = StatusApplied;
            UnmatchedResolution = StatusApplied;
            // The transaction below is added only when this update succeeds; its result is joined
            // to the update's with +=.
            result = Update();
            // The credit is the full Amount, dated ResolvedDateTime; batch posting instead credits
            // Amount less DonationAmount.
            if (result.IsSuccess)
                result += new AccountTransaction
                {
                    AccountKey = Account.AccountKey, PaymentKey = PaymentKey, TransactionType = "PAYMENT", TransactionDesignator = "CREDIT",
                    Amount = Amount, TransactionDateTime = ResolvedDateTime
                }.Add();
            return result;
        }
    }
}
