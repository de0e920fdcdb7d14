/*
 * Adds the account's payment and check flags, and loads the account either by Number or by the
 * first key that a CommonIdQuery on Account returns for the given operations.
 */
namespace Welririx.Billing
{
    using System.Data;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    public partial class Account
    {
        public const string StatusOmitted = "OMITTED";

        [Column] public string LegacyAccountNumber { get; set; }
        [Column] public bool IsAcceptChecks { get; set; }
        [Column] public bool IsAllowCheckOverrides { get; set; }
        [Column] public bool IsPaymentAlert { get; set; }

        /// <summary>
        /// Any status other than OMITTED, null included, lets payments through.
        /// </summary>
        public bool CanAcceptPayment { get { return Status != StatusOmitted; } }

        public Result LoadByID()
        {
            return LoadBy("Number", Number);
        }

        public Result Load(DBOperativeCollection p_Ops)
        {
            DataTable keys = new CommonIdQuery("Account").Select(new[] { "Account.AccountKey" }, p_Ops);
            if (keys.Rows.Count == 0)
            {
                Clear();
                return Result.NoDataFound;
            }
            // Only the first row's key is used, and LoadByKey then fills in the rest of the
            // account.
            AccountKey = Converter.CastToInt(keys.Rows[0][0]);
            return LoadByKey();
        }
    }
}
