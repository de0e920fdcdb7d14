/*
 * Maps the BillType table and loads the types that match a code and status, in key order.
 */
namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>The bill type component (its class cannot be named BillType, which is a property of it).</summary>
    [Table("BillType", "BillTypeKey")]
    public class BillTypeSetup : BusinessComponent, IBillType
    {
        [Column] public int BillTypeKey { get; set; }
        [Column] public string BillType { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string Status { get; set; }

        /// <summary>
        /// Prints as its code, not its description.
        /// </summary>
        public override string ToString() { return BillType; }
    }

    public class BillTypeCollection : ComponentCollection<BillTypeSetup>, IBillTypeCollection
    {
        public Result LoadBillTypes(string p_sBillType, string p_sStatus)
        {
            // Tests equality on both columns, and every row with that code and status loads.
            return LoadWhere("BillType = @p0 AND Status = @p1 ORDER BY BillTypeKey", p_sBillType, p_sStatus);
        }
    }
}
