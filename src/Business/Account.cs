/*
 * Maps the core Account columns, which the other Account partials build their loading, checks and
 * alerts on.
 */
namespace Welririx.Billing
{
    using Welririx.Core.Business;

    [Table("Account", "AccountKey")]
    public partial class Account : BusinessComponent, IAccount
    {
        [Column] public int AccountKey { get; set; }
        [Column] public string Number { get; set; }
        [Column] public string Status { get; set; }

        /// <summary>
        /// An account prints as its number.
        /// </summary>
        public override string ToString() { return Number; }
    }
}
