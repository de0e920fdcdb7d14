namespace Welririx.Billing
{
    using System.Collections;
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Data;

    public partial class Account
    {
        /// <summary>
        /// Each line item counts with its latest pending-state record, unless it is disputed; the states are
        /// Bankruptcy, Collection and Lien (an address or a parcel lien), each once.
        /// </summary>
        public Result GetLineItemPendingStates(int p_iBillTypeKey, ref ArrayList p_States)
        {
            DataRow row = Database.Query("SELECT MAX(s.Bankruptcy) AS B, MAX(s.CollectionsKey) AS C, MAX(MAX(s.AddressLien, s.ParcelLien)) AS L"
                + " FROM LineItemPendingState s JOIN LineItem l ON l.LineItemKey = s.LineItemKey JOIN Bill b ON b.BillKey = l.BillKey"
                + " WHERE b.AccountKey = @p0 AND (@p1 <= 1 OR b.BillTypeKey = @p1) AND IFNULL(s.DisputeKey, 0) <= 1"
                + " AND s.StateDateTime = (SELECT MAX(x.StateDateTime) FROM LineItemPendingState x WHERE x.LineItemKey = s.LineItemKey)",
                AccountKey, p_iBillTypeKey).Rows[0];
            if (Converter.CastToInt(row["B"]) > 1) p_States.Add(PaymentPendingState.Bankruptcy);
            if (Converter.CastToInt(row["C"]) > 1) p_States.Add(PaymentPendingState.Collection);
            if (Converter.CastToInt(row["L"]) > 1) p_States.Add(PaymentPendingState.Lien);
            return Result.Success;
        }
    }
}
