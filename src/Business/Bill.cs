namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    public interface IBillType
    {
        int BillTypeKey { get; set; }
        string BillType { get; set; }
    }

    [Table("BillType", "BillTypeKey")]
    public class BillTypeDefinition : BusinessComponent, IBillType
    {
        [Column] public int BillTypeKey { get; set; }
        [Column] public string BillType { get; set; }
        [Column] public string Description { get; set; }
    }

    /// <summary>A bill of an account.</summary>
    public interface IBill
    {
        int BillKey { get; set; }
        string BillNumber { get; set; }
        IBillType BillType { get; set; }
    }

    [Table("Bill", "BillKey")]
    public class Bill : BusinessComponent, IBill
    {
        [Column] public int BillKey { get; set; }
        [Column] public string BillNumber { get; set; }
        [Column] public int AccountKey { get; set; }
        [Relation("BillTypeKey", "BillTypeKey")] public IBillType BillType { get; set; }
    }

    /// <summary>What a line item of a bill charges for.</summary>
    public interface ILineItemSetup
    {
        string Code { get; set; }
        string Description { get; set; }
    }

    [Table("LineItemSetup", "Code")]
    public class LineItemSetup : BusinessComponent, ILineItemSetup
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }
    }

    /// <summary>A line of a bill.</summary>
    public interface ILineItem
    {
        int LineItemKey { get; set; }
        IBill Bill { get; set; }
        ILineItemSetup LineItemSetup { get; set; }
    }

    [Table("LineItem", "LineItemKey")]
    public class LineItem : BusinessComponent, ILineItem
    {
        [Column] public int LineItemKey { get; set; }
        [Relation("BillKey", "BillKey")] public IBill Bill { get; set; }
        [Relation("LineItemSetupCode", "Code")] public ILineItemSetup LineItemSetup { get; set; }
    }
}
