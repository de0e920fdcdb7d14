namespace Welririx.Billing
{
    using System.Data;
    using Welririx.CDR;
    using Welririx.Core;

    public partial interface IAccountTransaction
    {
        /// <summary>The charge posted (one-off charge, adjustment or application fee; empty for a service).</summary>
        IOneoffCharge OneoffCharge { get; }
        IAdjustment Adjustment { get; }
        IApplicationFee ApplicationFee { get; }
    }

    public partial interface IAccountTransactionCollection
    {
        /// <summary>
        /// The account's charges not yet on a bill and not paid, one row each: TYPEINDICATOR (a
        /// LineItemSetupTypeIndicator number), UNPAIDAMT, DESCRIPTION, KeyValue (the charge key) and Lineitem (the setup code).
        /// </summary>
        Result LoadUnBilledCharges(int p_iAccountKey, ref DataSet p_dsUnBilledCharges);
    }
}
