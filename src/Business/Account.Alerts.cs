/*
 * Defines the account status codes and an account's alerts, each of which points to an alert
 * definition that gives its kind and description. Reading Account.Alerts builds a new
 * AccountAlertCollection and loads the rows whose AccountKey matches the account's. Every read
 * therefore queries again and reflects the rows stored at that moment.
 */
namespace Welririx.Billing
{
    using System;
    using System.Collections;
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>The statuses of an account (Account.Status).</summary>
    public static class AccountStatus
    {
        public const string Active = "ACTIVE";
        public const string Omitted = "OMITTED";
        public const string Replaced = "REPLACED";
    }

    /// <summary>An account's alerts, each effective from a date and until an expiry date (if any).</summary>
    public partial interface IAccount
    {
        /// <summary>The account's alerts (IAccountAlert).</summary>
        IEnumerable Alerts { get; }
    }

    public partial class Account
    {
        public IEnumerable Alerts
        {
            // A new collection is built on each get, so enumerating Alerts twice through two reads
            // runs two queries.
            get { var c = new AccountAlertCollection(); c.Load(AccountKey); return c; }
        }
    }

    public enum AlertDefinitionType { Account, Payment }

    /// <summary>A kind of alert: payment alerts hold the account's payments.</summary>
    public interface IAlertDefinition
    {
        AlertDefinitionType Type { get; set; }
        string Description { get; set; }
    }

    [Table("AlertDefinition", "Code")]
    public class AlertDefinition : BusinessComponent, IAlertDefinition
    {
        [Column] public string Code { get; set; }
        [Column] public AlertDefinitionType Type { get; set; }
        [Column] public string Description { get; set; }
    }

    public interface IAccountAlert
    {
        IAlertDefinition AlertDefinition { get; set; }
        DateTime EffectiveDate { get; set; }
        /// <summary>DateTimeDefault when the alert does not expire.</summary>
        DateTime ExpireDate { get; set; }
    }

    [Table("AccountAlert", "AccountAlertKey")]
    public class AccountAlert : BusinessComponent, IAccountAlert
    {
        [Column] public int AccountAlertKey { get; set; }
        [Column] public int AccountKey { get; set; }
        [Column] public DateTime EffectiveDate { get; set; }
        [Column] public DateTime ExpireDate { get; set; }
        /// <summary>
        /// The alert's AlertCode column is matched against the Code of an AlertDefinition row,
        /// which is that table's key in its Table attribute.
        /// </summary>
        [Relation("AlertCode", "Code")] public IAlertDefinition AlertDefinition { get; set; }
    }

    public class AccountAlertCollection : ComponentCollection<AccountAlert>
    {
        public Result Load(int p_nAccountKey) { return LoadWhere("AccountKey = @p0 ORDER BY AccountAlertKey", p_nAccountKey); }
    }
}
