namespace Welririx.Billing
{
    using System.Collections.Generic;
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    /// <summary>A bill type. C# does not let the class have a member named BillType, so the code is Code here.</summary>
    [Table("BillType", "BillTypeKey")]
    public class BillType : BusinessComponent, IBillType
    {
        [Column] public int BillTypeKey { get; set; }
        [Column("BillType")] public string Code { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string Status { get; set; }

        string IBillType.BillType { get { return Code; } set { Code = value; } }

        public override string ToString() { return Code; }
    }

    public class BillTypeCollection : List<IBillType>, IBillTypeCollection
    {
        object IBillTypeCollection.this[int index] { get { return this[index]; } }

        public Result LoadBillTypes(string p_sBillType, string p_sStatus)
        {
            Clear();
            foreach (DataRow row in Database.Query("SELECT * FROM BillType WHERE BillType = @p0 AND Status = @p1 ORDER BY BillTypeKey", p_sBillType, p_sStatus).Rows)
            {
                var billType = new BillType();
                billType.Fill(row, 0);
                Add(billType);
            }
            return Count > 0 ? Result.Success : Result.NoDataFound;
        }
    }
}
