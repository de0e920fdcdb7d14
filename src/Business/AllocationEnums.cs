namespace Welririx.Billing
{
    /// <summary>The kind of debit a line item setup makes; stored as its number.</summary>
    public enum LineItemSetupTypeIndicator
    {
        Service = 1, OneOffCharge = 2, Adjustment = 3, DepositCharge = 4, DepositAdjustment = 5, CDRDeposit = 6,
        CDRApplicationFeesStandard = 7, CDRApplicationFeesAtCost = 8, NSFFee = 9
    }

    /// <summary>How a service line item is charged.</summary>
    public enum LineItemSetupSrvBasedOption { ReadingBased = 1, FixedCharges = 2 }

    /// <summary>What kind of one-off charge a line item setup makes.</summary>
    public enum LineItemSetupOneOffOption { Regular = 1, Surcharge = 2 }

    /// <summary>What a service delivers; its name labels the service's debits.</summary>
    public enum ServiceDefinitionAssetType { Water = 1, Sewer = 2, Refuse = 3 }

    /// <summary>Rights of the module that the signed-in user may hold (table UserRight).</summary>
    public enum LocalSecurityOperations { PAYMENTTOPAYSPECIFICBILLMAINTAIN = 8520 }
}
