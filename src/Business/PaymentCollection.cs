/*
 * Loads the payments of one batch in PaymentKey order, optionally capped, and reports their total
 * amount and count. It also implements the non-generic ICollection.
 */
namespace Welririx.Billing
{
    using System;
    using System.Collections;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Business;

    public class PaymentCollection : ComponentCollection<Payment>, IPaymentCollection, ICollection
    {
        public int PaymentBatch { get; set; }
        public int MaxCollectionRecords { get; set; }

        public override Result Load()
        {
            // When MaxCollectionRecords is 0 or less, -1 is passed as the LIMIT value.
            return LoadWhere("BatchKey = @p0 ORDER BY PaymentKey LIMIT @p1", PaymentBatch, MaxCollectionRecords > 0 ? MaxCollectionRecords : -1);
        }

        public Result GetTotalAmount(ref double p_dTotalAmount)
        {
            // The decimal amounts are summed first and then converted to double; an empty
            // collection gives 0.
            p_dTotalAmount = (double)this.Cast<Payment>().Sum(p => p.Amount);
            return Result.Success;
        }

        public Result GetPaymentCount(ref int p_iCount)
        {
            // This counts loaded rows only, so it is capped by MaxCollectionRecords just as Load
            // is.
            p_iCount = Count;
            return Result.Success;
        }

        /// <summary>
        /// Items are written from p_iIndex onward, and SetValue alone checks the bounds and element
        /// type.
        /// </summary>
        void ICollection.CopyTo(Array p_Array, int p_iIndex) { foreach (object o in this) p_Array.SetValue(o, p_iIndex++); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
    }
}
