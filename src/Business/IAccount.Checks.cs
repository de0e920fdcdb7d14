namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Data;

    public partial interface IAccount
    {
        /// <summary>The account's number in the system it came from.</summary>
        string LegacyAccountNumber { get; set; }
        /// <summary>Whether payments may be taken for the account (an omitted account takes none).</summary>
        bool CanAcceptPayment { get; }
        bool IsAcceptChecks { get; }
        /// <summary>Whether a supervisor may let a check through on an account that takes no checks.</summary>
        bool IsAllowCheckOverrides { get; }
        /// <summary>Whether the account's payments are held for review (ALERT) when posted.</summary>
        bool IsPaymentAlert { get; }

        /// <summary>Loads the account by its Number; NoDataFound when none has it.</summary>
        Result LoadByID();
        /// <summary>Loads the first account (by key) that the operations select; NoDataFound when none.</summary>
        Result Load(DBOperativeCollection p_Ops);
        Result Clear();
    }
}
