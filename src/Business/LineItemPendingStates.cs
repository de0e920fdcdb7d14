/*
 * Maps a line item's pending-state rows (bankruptcy, collections, liens, dispute) to a component,
 * and finds the newest row for a line item by filling a component the caller passes in.
 */
namespace Welririx.Billing
{
    using System;
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    [Table("LineItemPendingState", "LineItemPendingStatesKey")]
    public class LineItemPendingStates : BusinessComponent, ILineItemPendingStates, ICollections
    {
        [Column] public int LineItemPendingStatesKey { get; set; }
        [Column] public int Bankruptcy { get; set; }
        [Column] public int CollectionsKey { get; set; }
        [Column] public int AddressLien { get; set; }
        [Column] public int ParcelLien { get; set; }
        [Relation("DisputeKey", "DisputeKey")] public IDispute Dispute { get; set; }

        /// <summary>
        /// Returns this same object, so the component also serves as its own ICollections.
        /// </summary>
        public ICollections Collections { get { return this; } }
    }

    public class LineItemPendingStatesCollection : ILineItemPendingStatesCollection
    {
        public Result GetLatestLineItemPendingStates(long p_lLineItemKey, ref ILineItemPendingStates p_objLineItemPendingStates)
        {
            // The caller's object must be a BusinessComponent. It is filled or cleared in place,
            // not replaced.
            BusinessComponent states = (BusinessComponent)p_objLineItemPendingStates;
            // Newest by StateDateTime; when two rows share a time, the higher key wins.
            DataTable dt = Database.Query("SELECT * FROM LineItemPendingState WHERE LineItemKey = @p0 ORDER BY StateDateTime DESC, LineItemPendingStatesKey DESC LIMIT 1", p_lLineItemKey);
            if (dt.Rows.Count == 0)
            {
                states.Clear();
                return Result.NoDataFound;
            }
            states.Fill(dt.Rows[0], 0);
            return Result.Success;
        }
    }
}
