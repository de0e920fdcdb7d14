namespace Welririx.Billing
{
    using System.Collections.Generic;
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    /// <summary>A type of bill (water, sewer ...) that a payment may be meant for.</summary>
    public interface IBillType
    {
        int BillTypeKey { get; set; }
        string BillType { get; set; }
        string Description { get; set; }
        Result LoadByKey();
        Result Clear();
        Result CopyFrom(object other);
    }

    /// <summary>The bill type component (its class cannot be named BillType, which is a property of it).</summary>
    [Table("BillType", "BillTypeKey")]
    public class BillTypeSetup : BusinessComponent, IBillType
    {
        [Column] public int BillTypeKey { get; set; }
        [Column] public string BillType { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string Status { get; set; }

        public override string ToString() { return BillType; }
    }

    public interface IBillTypeCollection
    {
        int Count { get; }
        object this[int index] { get; }
        /// <summary>The bill types of that code and status.</summary>
        Result LoadBillTypes(string p_sBillType, string p_sStatus);
    }

    public class BillTypeCollection : IBillTypeCollection
    {
        private readonly List<IBillType> m_items = new List<IBillType>();

        public int Count { get { return m_items.Count; } }
        public object this[int index] { get { return m_items[index]; } }

        public Result LoadBillTypes(string p_sBillType, string p_sStatus)
        {
            m_items.Clear();
            foreach (DataRow row in Database.Query("SELECT * FROM BillType WHERE BillType = @p0 AND Status = @p1", p_sBillType, p_sStatus).Rows)
            {
                var billType = new BillTypeSetup();
                billType.Fill(row, 0);
                m_items.Add(billType);
            }
            return Result.Success;
        }
    }
}
