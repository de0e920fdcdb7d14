namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>A bill of an account: its line items, amount and due date.</summary>
    public interface IBill
    {
        int BillKey { get; set; }
        string BillNumber { get; }
        IBillType BillType { get; }
        decimal BillAmount { get; }
        DateTime DueDate { get; }
        bool IsPaid { get; }
        IAccount Account { get; }
        /// <summary>The bill's line items (ILineItem).</summary>
        IComponentCollection LineItems { get; }
    }

    /// <summary>The bills of one account, newest first.</summary>
    public interface IBillCollection : IComponentCollection
    {
        /// <summary>The key of the account.</summary>
        int Account { get; set; }
        Result LoadAccountBills();
        /// <summary>Puts the account's discounts on the line items they discount, on the newest unpaid bill.</summary>
        Result ApplyDiscountLineItemsForAccount();
    }

    /// <summary>One debit of a bill; its account (or deposit) transactions make its amount.</summary>
    public interface ILineItem
    {
        int LineItemKey { get; set; }
        bool IsPaid { get; }
        IBill Bill { get; }
        ILineItemSetup LineItemSetup { get; }
        IAccountService AccountService { get; }
        /// <summary>IAccountTransaction items: the charges and discounts that make the line item's amount.</summary>
        IComponentCollection AccountTransactions { get; }
        /// <summary>IDepositTransaction items.</summary>
        IComponentCollection DepositTransactions { get; }
    }

    /// <summary>What a kind of debit is: its code and type.</summary>
    public interface ILineItemSetup
    {
        string Code { get; set; }
        LineItemSetupTypeIndicator TypeIndicator { get; }
        LineItemSetupOneOffOption OneOffTypeIndicator { get; }
        LineItemSetupSrvBasedOption ServiceBasedTypeIndicator { get; }
    }

    /// <summary>A service of an account, which service line items charge for.</summary>
    public interface IAccountService
    {
        IServiceOptions ServiceOptions { get; }
    }

    public interface IServiceOptions
    {
        /// <summary>A ServiceDefinitionAssetType.</summary>
        int AssetType { get; }
    }
}
