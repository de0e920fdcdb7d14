namespace Welririx.Billing
{
    public partial interface IAccount
    {
        /// <summary>The account's bills (not loaded).</summary>
        IBillCollection Bills { get; }
    }
}
