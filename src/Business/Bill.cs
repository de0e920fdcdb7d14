/*
 * Maps bills, their line items, line item setups and account services. The child collections on
 * Bill and LineItem are built from their key on first read and then cached. BillCollection loads
 * an account's bills, latest due first. In one UPDATE it also puts each unplaced DISC transaction
 * of the account on a matching line item of the latest-due unpaid bill.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    [Table("Bill", "BillKey")]
    public class Bill : BusinessComponent, IBill
    {
        /// <summary>
        /// Cached on the first read of LineItems and never rebuilt, so set BillKey before that
        /// first read.
        /// </summary>
        private ComponentCollection<LineItem> m_lineItems;

        [Column] public int BillKey { get; set; }
        [Column] public string BillNumber { get; set; }
        [Column] public decimal BillAmount { get; set; }
        [Column] public DateTime DueDate { get; set; }
        [Column] public bool IsPaid { get; set; }
        [Relation("AccountKey", "AccountKey")] public IAccount Account { get; set; }
        [Relation("BillTypeKey", "BillTypeKey")] public IBillType BillType { get; set; }

        public IComponentCollection LineItems
        {
            get { return m_lineItems ?? (m_lineItems = ComponentCollection<LineItem>.Where(CurrentUser, "BillKey = @p0 ORDER BY LineItemKey", BillKey)); }
        }
    }

    public class BillCollection : ComponentCollection<Bill>, IBillCollection
    {
        /// <summary>
        /// The account key that both loaders filter on, so set it first.
        /// </summary>
        public int Account { get; set; }

        /// <summary>The account's bills, the one due last first.</summary>
        public Result LoadAccountBills()
        {
            // BillKey DESC breaks ties between bills due on the same day.
            return LoadWhere("AccountKey = @p0 ORDER BY DueDate DESC, BillKey DESC", Account);
        }

        /// <summary>
        /// A discount is an account transaction (type DISC) of a negative charge that is on no line item yet; it goes on
        /// the line item of the same setup on the account's newest unpaid bill, whose amount it then lowers.
        /// </summary>
        public Result ApplyDiscountLineItemsForAccount()
        {
            // For each unplaced DISC row, the subquery looks for an unpaid line item on an unpaid
            // bill of the same account whose setup matches the charge's. It takes the latest due
            // date first, then the highest bill key; for example, with two such bills the one due
            // later gets the discount. With no match the subquery yields NULL, so the row stays
            // unplaced for a later run.
            Database.Execute("UPDATE AccountTransaction SET LineItemKey = (SELECT li.LineItemKey FROM LineItem li"
                + " JOIN Bill b ON b.BillKey = li.BillKey JOIN Charge c ON c.SetupCode = li.SetupCode"
                + " WHERE c.ChargeKey = AccountTransaction.ChargeKey AND b.AccountKey = AccountTransaction.AccountKey AND b.IsPaid = 0 AND li.IsPaid = 0"
                + " ORDER BY b.DueDate DESC, b.BillKey DESC LIMIT 1)"
                + " WHERE AccountKey = @p0 AND TransactionType = 'DISC' AND LineItemKey IS NULL", Account);
            return Result.Success;
        }
    }

    [Table("LineItem", "LineItemKey")]
    public class LineItem : BusinessComponent, ILineItem
    {
        /// <summary>
        /// Both caches work like Bill's: built from LineItemKey on first read, then kept.
        /// </summary>
        private ComponentCollection<AccountTransaction> m_transactions;
        private ComponentCollection<DepositTransaction> m_depositTransactions;

        [Column] public int LineItemKey { get; set; }
        [Column] public bool IsPaid { get; set; }
        [Relation("BillKey", "BillKey")] public IBill Bill { get; set; }
        [Relation("SetupCode", "Code")] public ILineItemSetup LineItemSetup { get; set; }
        [Relation("AccountServiceKey", "AccountServiceKey")] public IAccountService AccountService { get; set; }

        public IComponentCollection AccountTransactions
        {
            // PaymentKey IS NULL keeps the postings that make up the item and leaves out payments
            // against it.
            get { return m_transactions ?? (m_transactions = ComponentCollection<AccountTransaction>.Where(CurrentUser, "LineItemKey = @p0 AND PaymentKey IS NULL ORDER BY AccountTransactionKey", LineItemKey)); }
        }

        public IComponentCollection DepositTransactions
        {
            get { return m_depositTransactions ?? (m_depositTransactions = ComponentCollection<DepositTransaction>.Where(CurrentUser, "LineItemKey = @p0 AND PaymentKey IS NULL ORDER BY DepositTransactionNumber", LineItemKey)); }
        }
    }

    /// <summary>
    /// Keyed by its Code string; charges and line items match on this setup code.
    /// </summary>
    [Table("LineItemSetup", "Code")]
    public class LineItemSetup : BusinessComponent, ILineItemSetup
    {
        [Column] public string Code { get; set; }
        [Column] public LineItemSetupTypeIndicator TypeIndicator { get; set; }
        [Column] public LineItemSetupOneOffOption OneOffTypeIndicator { get; set; }
        [Column] public LineItemSetupSrvBasedOption ServiceBasedTypeIndicator { get; set; }
    }

    [Table("AccountService", "AccountServiceKey")]
    public class AccountService : BusinessComponent, IAccountService, IServiceOptions
    {
        [Column] public int AccountServiceKey { get; set; }
        [Column] public int AssetType { get; set; }
        /// <summary>
        /// The service is its own options object, so AssetType comes from this row.
        /// </summary>
        public IServiceOptions ServiceOptions { get { return this; } }
    }
}
