namespace Welririx.Billing
{
    using Welririx.CDR;
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>
    /// A part of a payment meant for one debit: a line item of a bill, or a charge not yet billed; PayOrder is the
    /// order in which the parts are paid.
    /// </summary>
    public interface IPaySpecificBill
    {
        int PaySpecificBillKey { get; }
        IPayment Payment { get; }
        IBill Bill { get; }
        ILineItem LineItem { get; }
        IAdjustment Adjustment { get; }
        IOneoffCharge OneoffCharge { get; }
        IDepositCharge DepositCharge { get; }
        IDepositAdjustment DepositAdjustment { get; }
        IApplicationFee CDRApplicationFee { get; }
        decimal OriginalPayAllocationAmount { get; set; }
        int PayOrder { get; set; }
        Result Add();
        Result Delete();
    }

    /// <summary>The parts of one payment, in pay order.</summary>
    public interface IPaySpecificBillCollection : IComponentCollection
    {
        /// <summary>The key of the payment.</summary>
        int Payment { get; set; }
        object this[int index] { get; }
        Result Load();
        Result Delete();
    }
}
