namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Resources;

    /// <summary>The payment component; its table is Payment.</summary>
    [Table("Payment", "PaymentKey")]
    public partial class Payment : BusinessComponent, IPayment
    {
        public partial struct ResultCodes
        {
            public const long NOTUnmatched = 7512001;
            public const long UNKNOWNResolution = 7512002;
            public const long NOTFound = 7512003;
            public const long UNKNOWNEmployee = 7512004;
        }

        public const string StatusUnmatched = "UNMATC";
        public const string StatusResolved = "RESOLV";
        public const string ResolutionResolved = "RES";

        [Column] public int PaymentKey { get; set; }
        [Column] public decimal Amount { get; set; }
        [Column] public string Status { get; set; }
        [Column] public string TraceNumber { get; set; }
        [Column] public string UnmatchedResolution { get; set; }
        [Column] public string AccountNumber { get; set; }
        [Column] public string Method { get; set; }
        [Column] public DateTime ReceivedDateTime { get; set; }
        [Column] public DateTime ResolvedDateTime { get; set; }

        private IAccount m_account;

        /// <summary>
        /// The account; an empty one again after it is set to null. An account handed in is copied, so that what a
        /// screen then types into the payment's account leaves the caller's component as it was.
        /// </summary>
        [Relation("AccountKey", "AccountKey")]
        public IAccount Account
        {
            get { return m_account ?? (m_account = (IAccount)NewPart(typeof(IAccount))); }
            set
            {
                m_account = null;
                if (value != null) ((BusinessComponent)Account).CopyFrom(value);
            }
        }
        [Relation("BatchKey", "BatchKey")] public IPaymentBatch PaymentBatch { get; set; }
        [Relation("ResolutionCode", "Code")] public IResolutionCode Resolution { get; set; }
        [Relation("ResolvedByID", "EmployeeID")] public IEmployee ResolvedBy { get; set; }

        /// <summary>
        /// An unmatched payment, or one held by an alert, is resolved with a known resolution code; it takes the status
        /// RESOLV and the unmatched resolution RES, and keeps who resolved it and when (now, when no time is given).
        /// </summary>
        public Result ResolvePayment()
        {
            Payment stored = new Payment { CurrentUser = CurrentUser, PaymentKey = PaymentKey };
            Result result = stored.LoadByKey();
            if (result.IsNoDataFound)
                return new Result(this, ResultCodes.NOTFound, ResultSeverity.Error, "Payment " + PaymentKey + " was not found.");
            if (stored.Status != StatusUnmatched && stored.Status != StatusAlert)
                return new Result(this, ResultCodes.NOTUnmatched, ResultSeverity.Error, "Only an unmatched payment or one held by an alert can be resolved; this one is " + stored.Status + ".");
            if (Resolution.LoadByKey().IsNoDataFound)
                return new Result(this, ResultCodes.UNKNOWNResolution, ResultSeverity.Error, "There is no resolution code \"" + Resolution.Code + "\".");
            if (ResolvedBy.LoadByKey().IsNoDataFound)
                return new Result(this, ResultCodes.UNKNOWNEmployee, ResultSeverity.Error, "There is no employee \"" + ResolvedBy.EmployeeID + "\".");
            if (ResolvedDateTime == NullDefault.DateTimeDefault) ResolvedDateTime = ServerApplication.GetDateNow();
            Status = StatusResolved;
            UnmatchedResolution = ResolutionResolved;
            return Update();
        }
    }

    [Table("ResolutionCode", "Code")]
    public class ResolutionCode : BusinessComponent, IResolutionCode
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }

        public override string ToString() { return Code; }
    }
}
