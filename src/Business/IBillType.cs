namespace Welririx.Billing
{
    using Welririx.Core;

    /// <summary>A kind of bill (its code is BillType: water, sewer ...), which bills and payments may be of.</summary>
    public interface IBillType
    {
        int BillTypeKey { get; set; }
        string BillType { get; set; }
        string Description { get; set; }
        string Status { get; set; }
        Result LoadByKey();
        Result Clear();
        Result CopyFrom(object other);
    }

    public interface IBillTypeCollection
    {
        int Count { get; }
        object this[int index] { get; }
        /// <summary>Loads the bill types of that code and status.</summary>
        Result LoadBillTypes(string p_sBillType, string p_sStatus);
    }
}
