namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    public partial class PaymentBatch
    {
        public struct ResultCodes
        {
            public const long NOTSaved = 7512801;
            public const long ALREADYPosted = 7512802;
        }

        public const string Posted = "Y";

        /// <summary>The letter of BatchStatus (O when there is none).</summary>
        [Column("BatchStatus")] public string BatchStatusCode { get; set; }
        public PaymentBatchStatus BatchStatus
        {
            get { return (PaymentBatchStatus)(string.IsNullOrEmpty(BatchStatusCode) ? 'O' : BatchStatusCode[0]); }
            set { BatchStatusCode = ((char)value).ToString(); }
        }

        [Column] public string Description { get; set; }
        [Column] public int ControlCount { get; set; }
        [Column] public decimal ControlAmount { get; set; }
        [Column] public bool IsWaivePenalty { get; set; }
        [Column] public DateTime FromDateTime { get; set; }
        [Column] public DateTime ToDateTime { get; set; }
        [Column] public bool IsReadyToPost { get; set; }

        /// <summary>A new batch is not posted and takes the next batch number (B1003 after B1002) unless it has one.</summary>
        public override Result Add()
        {
            if (string.IsNullOrEmpty(BatchNumber)) BatchNumber = NextNumber("B", "PaymentBatch", "BatchNumber");
            if (string.IsNullOrEmpty(PostStatus)) PostStatus = "N";
            if (Converter.CastToString(Source.Code).Length > 0 && Source.LoadByID().IsNoDataFound)
                return new Result(this, Payment.ResultCodes.UNKNOWNSource, ResultSeverity.Error, "There is no payment source " + Source.Code + ".");
            return base.Add();
        }

        /// <summary>
        /// Posting applies each pending payment (no status yet) of the batch to its account with a payment transaction
        /// (its amount less the donation) and the status APPL; a payment to an account with a payment alert is held as
        /// ALERT instead, and an unmatched one stays UNMATC. The batch is then closed and posted (Y) on that date.
        /// </summary>
        public Result Post(DateTime p_dtPostingDate)
        {
            if (BatchKey <= 1 || Converter.CastToInt(Database.Scalar("SELECT COUNT(*) FROM PaymentBatch WHERE BatchKey = @p0", BatchKey)) == 0)
                return new Result(this, ResultCodes.NOTSaved, ResultSeverity.Error, "Only a saved batch can be posted.");
            if (PostStatus == Posted)
                return new Result(this, ResultCodes.ALREADYPosted, ResultSeverity.Error, "Batch " + BatchNumber + " is already posted.");
            DateTime posted = p_dtPostingDate == NullDefault.DateTimeDefault ? ServerApplication.GetDateNow() : p_dtPostingDate;
            Database.Execute("INSERT INTO AccountTransaction (AccountKey, TransactionType, TransactionDesignator, Amount, TransactionDateTime, PaymentKey)"
                + " SELECT p.AccountKey, 'PAYMENT', 'CREDIT', p.Amount - p.DonationAmount, @p1, p.PaymentKey FROM Payment p"
                + " JOIN Account a ON a.AccountKey = p.AccountKey WHERE p.BatchKey = @p0 AND p.Status = '' AND a.IsPaymentAlert = 0",
                BatchKey, posted);
            Database.Execute("UPDATE Payment SET Status = CASE WHEN (SELECT IsPaymentAlert FROM Account a WHERE a.AccountKey = Payment.AccountKey) = 1"
                + " THEN 'ALERT' ELSE 'APPL' END WHERE BatchKey = @p0 AND Status = '' AND AccountKey IS NOT NULL", BatchKey);
            BatchStatus = PaymentBatchStatus.Batched;
            PostStatus = Posted;
            PostedDateTime = posted;
            return Update();
        }

        /// <summary>The prefix and the number after the highest of the table's numbers (B1002 gives B1003).</summary>
        internal static string NextNumber(string p_sPrefix, string p_sTable, string p_sColumn)
        {
            object max = Database.Scalar("SELECT MAX(CAST(SUBSTR(" + p_sColumn + ", @p1) AS INTEGER)) FROM " + p_sTable + " WHERE " + p_sColumn + " LIKE @p0",
                p_sPrefix + "%", p_sPrefix.Length + 1);
            return p_sPrefix + (Converter.CastToInt(max) + 1).ToString("0000");
        }
    }
}
