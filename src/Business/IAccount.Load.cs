namespace Welririx.Billing
{
    using Welririx.Core;

    public partial interface IAccount
    {
        /// <summary>Loads the account by Number; fails with code 2016 when the number only begins account numbers.</summary>
        Result Load();
    }
}
