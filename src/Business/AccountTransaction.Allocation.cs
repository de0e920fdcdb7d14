/*
 * Gives an account transaction its charge, and lists an account's unbilled, unpaid charges as a
 * single-table DataSet.
 */
namespace Welririx.Billing
{
    using System.Data;
    using Welririx.CDR;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    public partial class AccountTransaction
    {
        [Relation("ChargeKey", "ChargeKey")] public ICharge Charge { get; set; }

        /// <summary>
        /// All three return the same Charge object under a different interface, and none checks
        /// what kind of charge it is.
        /// </summary>
        public IOneoffCharge OneoffCharge { get { return Charge; } }
        public IAdjustment Adjustment { get { return Charge; } }
        public IApplicationFee ApplicationFee { get { return Charge; } }
    }

    public partial class AccountTransactionCollection
    {
        public Result LoadUnBilledCharges(int p_iAccountKey, ref DataSet p_dsUnBilledCharges)
        {
            // Whatever DataSet the caller passed in is replaced, never added to.
            p_dsUnBilledCharges = new DataSet();
            // Only CHG postings that have no line item and whose charge is not fully paid qualify,
            // in posting order.
            p_dsUnBilledCharges.Tables.Add(Database.Query("SELECT s.TypeIndicator AS TYPEINDICATOR, t.Amount AS UNPAIDAMT, c.Description AS DESCRIPTION,"
                + " c.ChargeKey AS KeyValue, s.Code AS Lineitem FROM AccountTransaction t JOIN Charge c ON c.ChargeKey = t.ChargeKey"
                + " JOIN LineItemSetup s ON s.Code = c.SetupCode WHERE t.AccountKey = @p0 AND t.TransactionType = 'CHG' AND t.LineItemKey IS NULL"
                + " AND c.IsFullyPaid = 0 ORDER BY t.AccountTransactionKey", p_iAccountKey));
            return Result.Success;
        }
    }
}
