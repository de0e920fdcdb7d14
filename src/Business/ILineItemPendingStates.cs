namespace Welririx.Billing
{
    using Welririx.Core;

    /// <summary>
    /// A record of why a line item is held: a dispute, a bankruptcy, collections or a lien (keys above 1 are real).
    /// </summary>
    public interface ILineItemPendingStates
    {
        int LineItemPendingStatesKey { get; }
        IDispute Dispute { get; }
        int Bankruptcy { get; }
        ICollections Collections { get; }
        int AddressLien { get; }
        int ParcelLien { get; }
    }

    public interface ICollections
    {
        int CollectionsKey { get; }
    }

    public interface ILineItemPendingStatesCollection
    {
        /// <summary>Fills the line item's latest record; with none, the key stays at its default.</summary>
        Result GetLatestLineItemPendingStates(long p_lLineItemKey, ref ILineItemPendingStates p_objLineItemPendingStates);
    }
}
