// Stand-in for the Cashiering product's cash register and drawer transactions (Welririx.Cashiering), written for this
// project from the payment viewer's calls: a register transaction holds one drawer transaction per tender, and each
// tender is shared among the accounts it paid.
namespace Welririx.Cashiering
{
    using System;
    using System.Collections;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    public enum CashDrawerTender { Cash, Check, Credit, Debit, Misc }

    public interface IMiscellaneousType
    {
        string Code { get; set; }
        string Description { get; set; }
    }

    [Table("MiscellaneousType", "Code")]
    public class MiscellaneousType : BusinessComponent, IMiscellaneousType
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }
    }

    public interface ICashRegisterTransaction
    {
        int RegisterTransactionNumber { get; set; }
        /// <summary>The tenders of the register transaction, not loaded yet.</summary>
        IDrawerTransactionCollection DrawerTransactions { get; }
    }

    [Table("CashRegisterTransaction", "RegisterTransactionNumber")]
    public class CashRegisterTransaction : BusinessComponent, ICashRegisterTransaction
    {
        [Column] public int RegisterTransactionNumber { get; set; }

        public IDrawerTransactionCollection DrawerTransactions
        {
            get { return new DrawerTransactionCollection { RegisterTransaction = RegisterTransactionNumber }; }
        }
    }

    public interface IDrawerTransaction
    {
        CashDrawerTender Tender { get; }
        decimal TransactionAmount { get; }
        IMiscellaneousType MiscellaneousType { get; }
        string MiscellaneousReferenceNumber { get; }
        string MiscellaneousIssuedBy { get; }
        string CardType { get; }
        string CardNumber { get; }
        string CardholderName { get; }
        string CardAuthorization { get; }
        DateTime CardExpirationDate { get; }
        string CheckNumber { get; }
        string CheckAccountholderName { get; }
        string CheckIssuingBank { get; }
        string CheckwriterID { get; }
        decimal GetTransactionAmountForAccount(object p_objAccount);
    }

    [Table("DrawerTransaction", "DrawerTransactionKey")]
    public class DrawerTransaction : BusinessComponent, IDrawerTransaction
    {
        [Column] public int DrawerTransactionKey { get; set; }
        [Column] public int RegisterTransaction { get; set; }
        [Column] public CashDrawerTender Tender { get; set; }
        [Column] public decimal TransactionAmount { get; set; }
        [Column] public string MiscellaneousReferenceNumber { get; set; }
        [Column] public string MiscellaneousIssuedBy { get; set; }
        [Column] public string CardType { get; set; }
        [Column] public string CardNumber { get; set; }
        [Column] public string CardholderName { get; set; }
        [Column] public string CardAuthorization { get; set; }
        [Column] public DateTime CardExpirationDate { get; set; }
        [Column] public string CheckNumber { get; set; }
        [Column] public string CheckAccountholderName { get; set; }
        [Column] public string CheckIssuingBank { get; set; }
        [Column] public string CheckwriterID { get; set; }
        [Relation("MiscellaneousTypeCode", "Code")] public IMiscellaneousType MiscellaneousType { get; set; }

        /// <summary>The part of this tender that paid the account (an account component); DecimalDefault when none.</summary>
        public decimal GetTransactionAmountForAccount(object p_objAccount)
        {
            BusinessComponent account = p_objAccount as BusinessComponent;
            if (account == null) return NullDefault.DecimalDefault;
            return Converter.CastToDecimal(Database.Scalar("SELECT SUM(Amount) FROM DrawerTransactionAccount WHERE DrawerTransactionKey = @p0 AND AccountKey = @p1",
                DrawerTransactionKey, account.Map.KeyProperty.GetValue(account, null)));
        }
    }

    public interface IDrawerTransactionCollection : IEnumerable
    {
        int RegisterTransaction { get; set; }
        Result Load();
    }

    public class DrawerTransactionCollection : ComponentCollection<DrawerTransaction>, IDrawerTransactionCollection
    {
        public int RegisterTransaction { get; set; }

        public override Result Load() { return LoadWhere("RegisterTransaction = @p0 ORDER BY DrawerTransactionKey", RegisterTransaction); }
    }
}
