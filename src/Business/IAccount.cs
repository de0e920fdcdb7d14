namespace Welririx.Billing
{
    using Welririx.Core;

    /// <summary>A customer account that bills and payments belong to.</summary>
    public partial interface IAccount
    {
        int AccountKey { get; set; }
        string Number { get; set; }
        string Status { get; set; }
        Result LoadByKey();
    }
}
