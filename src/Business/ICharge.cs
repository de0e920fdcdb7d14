namespace Welririx.Billing
{
    using Welririx.CDR;

    /// <summary>
    /// A charge or credit made on an account outside the service billing: a one-off charge, an adjustment, a deposit
    /// charge or adjustment, or an application fee, by the type of its line item setup.
    /// </summary>
    public interface ICharge : IOneoffCharge, IAdjustment, IDepositCharge, IDepositAdjustment, IApplicationFee
    {
        int ChargeKey { get; set; }
    }

    public interface IOneoffCharge
    {
        int OneoffChargeKey { get; }
        bool IsFullyPaid { get; }
    }

    public interface IAdjustment
    {
        int AdjustmentKey { get; }
        bool IsFullyPaid { get; }
        decimal Amount { get; }
    }

    public interface IDepositCharge
    {
        int DepositChargeKey { get; }
        bool IsFullyPaid { get; }
    }

    public interface IDepositAdjustment
    {
        int DepositAdjustmentKey { get; }
        bool IsFullyPaid { get; }
    }
}
