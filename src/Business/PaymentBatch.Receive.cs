namespace Welririx.Billing
{
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Data;

    public partial class PaymentBatch
    {

        /// <summary>Read by key from the batch's row (column AutoPost), so it holds after the component was cleared.</summary>
        public bool IsAutoPost
        {
            get { return Converter.CastToBool(Database.Scalar("SELECT AutoPost FROM PaymentBatch WHERE BatchKey = @p0", BatchKey)); }
        }

        /// <summary>A batch still being keyed in (open: out of balance until closed) takes payments.</summary>
        public bool IsPaymentBatchOpen { get { return BatchStatus == PaymentBatchStatus.OutOfBalance; } }

        /// <summary>
        /// Posts the batch's pending payments now when the batch posts automatically; the batch then stays open and
        /// unposted for the payments that follow (PostedDateTime tells when it last posted).
        /// </summary>
        public Result PostWhenAutoPost()
        {
            if (!IsAutoPost) return Result.Success;
            Result result = LoadByKey();
            if (result.IsSuccess) result += Post(NullDefault.DateTimeDefault);
            if (!result.IsSuccess) return result;
            BatchStatus = PaymentBatchStatus.OutOfBalance;
            PostStatus = "N";
            return result + Update();
        }

        public Result LoadByID()
        {
            return LoadBy("BatchNumber", BatchNumber);
        }

        public Result GetBackOfficeBatch(out IPaymentBatch p_objPaymentBatch)
        {
            PaymentBatch batch = new PaymentBatch { CurrentUser = CurrentUser };
            p_objPaymentBatch = batch;
            DataTable dt = Database.Query("SELECT * FROM PaymentBatch WHERE BackOffice = 1 AND BatchStatus = @p0 ORDER BY BatchKey DESC LIMIT 1",
                ((char)PaymentBatchStatus.OutOfBalance).ToString());
            if (dt.Rows.Count == 0) return Result.NoDataFound;
            batch.Fill(dt.Rows[0], 0);
            return Result.Success;
        }
    }
}
