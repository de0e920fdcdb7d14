namespace Welririx.Billing
{
    using System;
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    public partial class Payment
    {
        public partial struct ResultCodes
        {
            public const long NOTReversible = 7512005;
            public const long UNKNOWNReversalReason = 7512006;
            public const long MORETHANOneNSFReason = 7512997;
            public const long NONSFFeeSetup = 6693099;
        }

        public const string StatusReversed = "REVERS";
        /// <summary>The statuses a payment can be reversed from: applied, overpaid, over-applied.</summary>
        public static readonly string[] ReversibleStatuses = { "APPL", "OVER", "OAPL" };
        /// <summary>Account transaction types: a plain reversal, an NSF reversal, the NSF fee.</summary>
        public const string TransactionReversal = "PAYREV", TransactionNSFReversal = "NSFREV", TransactionNSFFee = "NSFFEE";

        [Relation("ReversalCode", "Code")] public IPaymentReversalCode PaymentReversalCode { get; set; }

        public bool IsNSFReversal { get; set; }

        /// <summary>Reverses the payment with no fee; a reversal reason, when one is given, must exist.</summary>
        public Result ReversePayment(DateTime p_dtReversal)
        {
            Result result = CheckReversible();
            if (result.IsSuccess && Converter.CastToString(PaymentReversalCode.Code).Length > 0 && PaymentReversalCode.LoadByKey().IsNoDataFound)
                return new Result(this, ResultCodes.UNKNOWNReversalReason, ResultSeverity.Error, "There is no reversal reason \"" + PaymentReversalCode.Code + "\".");
            return result.IsSuccess ? Reverse(p_dtReversal, TransactionReversal, 0m) : result;
        }

        /// <summary>
        /// Reverses the payment for its reversal reason. An NSF reversal needs an NSF-type reason, and takes the only one
        /// there is when none is given. Unless waived, the NSF fee (BillingSetting NSFFee) is charged to the account.
        /// </summary>
        public Result ReverseNSFPayment(DateTime p_dtReversal, bool p_bWaiveNSFFee)
        {
            Result result = CheckReversible();
            if (!result.IsSuccess) return result;
            if (IsNSFReversal && Converter.CastToString(PaymentReversalCode.Code).Length == 0)
            {
                DataTable nsf = Database.Query("SELECT Code FROM PaymentReversalCode WHERE IsNSFType = 1");
                if (nsf.Rows.Count > 1)
                    return new Result(this, ResultCodes.MORETHANOneNSFReason, ResultSeverity.Error, "There is more than one NSF reversal reason: pick one.");
                if (nsf.Rows.Count == 1) PaymentReversalCode.Code = Converter.CastToString(nsf.Rows[0]["Code"]);
            }
            if (PaymentReversalCode.LoadByKey().IsNoDataFound || (IsNSFReversal && !PaymentReversalCode.IsNSFType))
                return new Result(this, ResultCodes.UNKNOWNReversalReason, ResultSeverity.Error, IsNSFReversal ? "Pick an NSF reversal reason." : "Pick a reversal reason.");
            decimal fee = 0m;
            if (!p_bWaiveNSFFee)
            {
                fee = Converter.CastToDecimal(Database.Scalar("SELECT Value FROM BillingSetting WHERE Name = @p0", "NSFFee"));
                if (fee <= 0m)
                    return new Result(this, ResultCodes.NONSFFeeSetup, ResultSeverity.Error, "No NSF fee is set up to bill.");
            }
            return Reverse(p_dtReversal, IsNSFReversal ? TransactionNSFReversal : TransactionReversal, fee);
        }

        /// <summary>The stored payment must exist and have a reversible status.</summary>
        private Result CheckReversible()
        {
            Payment stored;
            Result result = Stored(out stored);
            if (result.IsSuccess && Array.IndexOf(ReversibleStatuses, stored.Status) < 0)
                return new Result(this, ResultCodes.NOTReversible, ResultSeverity.Error, "Payment with status " + stored.Status + " cannot be reversed.");
            return result;
        }

        /// <summary>The payment as stored.</summary>
        private Result Stored(out Payment p_stored)
        {
            p_stored = new Payment { CurrentUser = CurrentUser, PaymentKey = PaymentKey };
            return p_stored.LoadByKey().IsNoDataFound
                ? new Result(this, ResultCodes.NOTFound, ResultSeverity.Error, "Payment " + PaymentKey + " was not found.") : Result.Success;
        }

        /// <summary>
        /// Books the reversing entries: each account and deposit transaction of the payment negated (or, when it has
        /// neither, the payment's amount negated), then the fee as a debit; the payment is REVERS.
        /// </summary>
        private Result Reverse(DateTime p_dtReversal, string p_sType, decimal p_decFee)
        {
            DateTime when = p_dtReversal == NullDefault.DateTimeDefault ? ServerApplication.GetDateNow() : p_dtReversal;
            const string insert = "INSERT INTO AccountTransaction (AccountKey, TransactionType, TransactionDesignator, Amount, TransactionDateTime, LineItemKey, PaymentKey) ";
            object account = Account.AccountKey > 0 ? (object)Account.AccountKey : null;
            int posted = Database.Execute(insert + "SELECT AccountKey, @p0, TransactionDesignator, -Amount, @p1, LineItemKey, PaymentKey FROM AccountTransaction"
                + " WHERE PaymentKey = @p2 AND TransactionType = 'PAYMENT'", p_sType, when, PaymentKey);
            posted += Database.Execute("INSERT INTO DepositTransaction (PaymentKey, LineItemKey, ChargeKey, TransactionType, TransactionAmount, TransactionDateTime)"
                + " SELECT PaymentKey, LineItemKey, ChargeKey, @p0, -TransactionAmount, @p1 FROM DepositTransaction WHERE PaymentKey = @p2", p_sType, when, PaymentKey);
            if (posted == 0)
                Database.Execute(insert + "VALUES (@p0, @p1, '', @p2, @p3, NULL, @p4)", account, p_sType, -Amount, when, PaymentKey);
            if (p_decFee > 0m)
                Database.Execute(insert + "VALUES (@p0, @p1, '', @p2, @p3, NULL, @p4)", account, TransactionNSFFee, p_decFee, when, PaymentKey);
            Status = StatusReversed;
            return Update();
        }
    }

    [Table("PaymentReversalCode", "Code")]
    public class PaymentReversalCode : BusinessComponent, IPaymentReversalCode
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }
        [Column] public bool IsNSFType { get; set; }
        [Column] public bool IsOverrideNSFFee { get; set; }

        public override string ToString() { return Code; }
    }
}
