namespace Welririx.Billing
{
    using Welririx.Core.Business;

    /// <summary>A posting on an account: a charge, a discount or a payment.</summary>
    public partial interface IAccountTransaction
    {
        decimal Amount { get; }
        ILineItem LineItem { get; }
    }

    public partial interface IAccountTransactionCollection : IComponentCollection
    {
    }
}
