namespace Welririx.Billing
{
    using System.Collections;
    using System.Data;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Data;

    public partial class Account
    {
        public struct AlertCodes
        {
            public const long PAYMENTRefused = 0x4355ea;
            public const long PAYMENTToConfirm = 0x4355eb;
        }

        public Result ValidateAPAYAlertOnAccount()
        {
            DataTable dt = Database.Query("SELECT d.Code, d.Description FROM AccountAlert a JOIN AlertDefinition d ON d.Code = a.AlertCode"
                + " JOIN Account c ON c.AccountKey = a.AccountKey WHERE c.Number = @p0 AND d.Type = 'Payment' AND a.EffectiveDate <= @p1"
                + " AND (a.ExpireDate IS NULL OR a.ExpireDate > @p1) ORDER BY a.AccountAlertKey", Number, ServerApplication.GetDateNow());
            if (dt.Rows.Count == 0) return Result.Success;
            var rows = dt.Rows.Cast<DataRow>().ToList();
            string names = string.Join("; ", rows.Select(r => Converter.CastToString(r["Description"])));
            return rows.Any(r => Converter.CastToString(r["Code"]) == "APAY")
                ? new Result(this, AlertCodes.PAYMENTRefused, ResultSeverity.Error, "Account " + Number + " takes no payments: " + names + ".")
                : new Result(this, AlertCodes.PAYMENTToConfirm, ResultSeverity.Error, "Account " + Number + " has payment alerts: " + names + ". Receive the payment anyway?");
        }

        public Result GetLineItemPendingStates(int p_iBillTypeKey, ref ArrayList p_alPendingStates)
        {
            DataTable dt = Database.Query("SELECT MAX(s.Bankruptcy > 1), MAX(s.CollectionsKey > 1), MAX(s.AddressLien > 1 OR s.ParcelLien > 1)"
                + " FROM LineItemPendingState s JOIN LineItem li ON li.LineItemKey = s.LineItemKey JOIN Bill b ON b.BillKey = li.BillKey"
                + " WHERE b.AccountKey = @p0 AND li.IsPaid = 0 AND (@p1 <= 1 OR b.BillTypeKey = @p1) AND s.DisputeKey <= 1"
                + " AND s.LineItemPendingStatesKey = (SELECT x.LineItemPendingStatesKey FROM LineItemPendingState x WHERE x.LineItemKey = s.LineItemKey"
                + " ORDER BY x.StateDateTime DESC, x.LineItemPendingStatesKey DESC LIMIT 1)", AccountKey, p_iBillTypeKey);
            PaymentPendingState[] states = { PaymentPendingState.Bankruptcy, PaymentPendingState.Collection, PaymentPendingState.Lien };
            for (int i = 0; i < states.Length; i++)
                if (Converter.CastToBool(dt.Rows[0][i])) p_alPendingStates.Add(states[i]);
            return Result.Success;
        }
    }
}
