/*
 * Turns the payment alerts in force on an account into an error result. When any alert code is
 * APAY the payment is refused; otherwise the result is a prompt the clerk may confirm. The account
 * is matched by Number, not by AccountKey.
 */
namespace Welririx.Billing
{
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
            // An alert counts when it started on or before now and either has no expiry or expires
            // later. Ordering by alert key fixes the order of the names in the message.
            DataTable dt = Database.Query("SELECT d.Code, d.Description FROM AccountAlert a JOIN AlertDefinition d ON d.Code = a.AlertCode"
                + " JOIN Account c ON c.AccountKey = a.AccountKey WHERE c.Number = @p0 AND d.Type = 'Payment' AND a.EffectiveDate <= @p1"
                + " AND (a.ExpireDate IS NULL OR a.ExpireDate > @p1) ORDER BY a.AccountAlertKey", Number, ServerApplication.GetDateNow());
            if (dt.Rows.Count == 0) return Result.Success;
            var rows = dt.Rows.Cast<DataRow>().ToList();
            string names = string.Join("; ", rows.Select(r => Converter.CastToString(r["Description"])));
            // Example: alerts APAY and another give PAYMENTRefused naming both, while the other
            // alone gives PAYMENTToConfirm.
            return rows.Any(r => Converter.CastToString(r["Code"]) == "APAY")
                ? new Result(this, AlertCodes.PAYMENTRefused, ResultSeverity.Error, "Account " + Number + " takes no payments: " + names + ".")
                : new Result(this, AlertCodes.PAYMENTToConfirm, ResultSeverity.Error, "Account " + Number + " has payment alerts: " + names + ". Receive the payment anyway?");
        }
    }
}
