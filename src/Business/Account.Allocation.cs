/*
 * Each read of Bills builds a new bill collection for this account and user.
 */
namespace Welririx.Billing
{
    public partial class Account
    {
        public IBillCollection Bills { get { return new BillCollection { CurrentUser = CurrentUser, Account = AccountKey }; } }
    }
}
