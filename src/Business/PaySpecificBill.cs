namespace Welririx.Billing
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    [Table("PaySpecificBill", "PaySpecificBillKey")]
    public class PaySpecificBill : BusinessComponent, IPaySpecificBill
    {
        [Column] public int PaySpecificBillKey { get; set; }
        [Relation("PaymentKey", "PaymentKey")] public IPayment Payment { get; set; }
        [Column] public decimal OriginalPayAllocationAmount { get; set; }
        [Column] public int PayOrder { get; set; }
    }

    public class PaySpecificBillCollection : IPaySpecificBillCollection
    {
        private readonly List<IPaySpecificBill> m_items = new List<IPaySpecificBill>();

        public int Payment { get; set; }
        public object this[int index] { get { return m_items[index]; } }

        public Result Load()
        {
            m_items.Clear();
            foreach (DataRow row in Database.Query("SELECT * FROM PaySpecificBill WHERE PaymentKey = @p0 ORDER BY PayOrder", Payment).Rows)
            {
                var part = new PaySpecificBill();
                part.Fill(row, 0);
                m_items.Add(part);
            }
            return m_items.Count == 0 ? Result.NoDataFound : Result.Success;
        }

        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
