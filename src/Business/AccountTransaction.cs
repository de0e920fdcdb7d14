namespace Welririx.Billing
{
    using Welririx.Core.Business;

    [Table("AccountTransaction", "AccountTransactionKey")]
    public partial class AccountTransaction : BusinessComponent, IAccountTransaction
    {
        [Column] public int AccountTransactionKey { get; set; }
        [Column] public decimal Amount { get; set; }
        [Relation("LineItemKey", "LineItemKey")] public ILineItem LineItem { get; set; }
    }

    public partial class AccountTransactionCollection : ComponentCollection<AccountTransaction>, IAccountTransactionCollection
    {
    }
}
