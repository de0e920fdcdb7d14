namespace Welririx.Billing
{
    using System.Collections;
    using Welririx.Core;

    /// <summary>A part of a payment allocated to a specific bill.</summary>
    public interface IPaySpecificBill
    {
        IPayment Payment { get; }
        decimal OriginalPayAllocationAmount { get; set; }
        Result Delete();
    }

    /// <summary>The parts of one payment, in pay order.</summary>
    public interface IPaySpecificBillCollection : IEnumerable
    {
        /// <summary>The key of the payment.</summary>
        int Payment { get; set; }
        object this[int index] { get; }
        /// <summary>NoDataFound when the payment has none.</summary>
        Result Load();
    }
}
