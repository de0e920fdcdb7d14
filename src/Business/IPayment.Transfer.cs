namespace Welririx.Billing
{
    using System;
    using Welririx.Core;

    public partial interface IPayment
    {
        /// <summary>Moves an unmatched payment to the account whose number Account holds.</summary>
        Result TransferUnMatchedPayment(DateTime p_dtTransfer);
    }
}
