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

        public bool IsPaymentBatchOpen { get { return BatchStatus == "OPEN"; } }

        public Result LoadByID()
        {
            return LoadBy("BatchNumber", BatchNumber);
        }

        public Result GetBackOfficeBatch(out IPaymentBatch p_objPaymentBatch)
        {
            PaymentBatch batch = new PaymentBatch { CurrentUser = CurrentUser };
            p_objPaymentBatch = batch;
            DataTable dt = Database.Query("SELECT * FROM PaymentBatch WHERE BackOffice = 1 AND BatchStatus = @p0 ORDER BY BatchKey DESC LIMIT 1", "OPEN");
            if (dt.Rows.Count == 0) return Result.NoDataFound;
            batch.Fill(dt.Rows[0], 0);
            return Result.Success;
        }
    }
}
