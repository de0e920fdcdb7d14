/*
 * Maps disputes, each tied to a payment and to an assigned employee, and loads a payment's
 * disputes in key order. The collection hands them out as IDispute through an explicit indexer.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Resources;

    /// <summary>A customer's dispute of a payment or of a line item (LineItemPendingStates), assigned to an employee.</summary>
    public interface IDispute
    {
        int DisputeKey { get; }
        string DisputeCode { get; set; }
        DateTime DisputeDateTime { get; set; }
        DateTime AssignedDateTime { get; set; }
        IPayment Payment { get; set; }
        IEmployee AssignedTo { get; set; }
        Result Clear();
        Result CopyFrom(object p_objOther);
    }

    [Table("Dispute", "DisputeKey")]
    public class Dispute : BusinessComponent, IDispute
    {
        [Column] public int DisputeKey { get; set; }
        [Column] public string DisputeCode { get; set; }
        [Column] public DateTime DisputeDateTime { get; set; }
        [Column] public DateTime AssignedDateTime { get; set; }
        [Relation("PaymentKey", "PaymentKey")] public IPayment Payment { get; set; }
        /// <summary>
        /// Joins the AssignedToID column to the employee's EmployeeID.
        /// </summary>
        [Relation("AssignedToID", "EmployeeID")] public IEmployee AssignedTo { get; set; }
    }

    public interface IDisputeCollection
    {
        /// <summary>Loads the disputes of the payment; NoDataFound when it has none.</summary>
        Result LoadDisputedPayment(int p_nPaymentKey);
        IDispute this[int p_nIndex] { get; }
    }

    public class DisputeCollection : ComponentCollection<Dispute>, IDisputeCollection
    {
        /// <summary>
        /// The lowest DisputeKey comes first, so index 0 is the lowest-keyed dispute.
        /// </summary>
        public Result LoadDisputedPayment(int p_nPaymentKey) { return LoadWhere("PaymentKey = @p0 ORDER BY DisputeKey", p_nPaymentKey); }

        /// <summary>
        /// Casts the base indexer's item; the collection holds only Dispute, so the cast fits.
        /// </summary>
        IDispute IDisputeCollection.this[int p_nIndex] { get { return (IDispute)this[p_nIndex]; } }
    }
}
