-- The module's tables. A component's table is named as the component; a related component is a column holding
-- its key or code (see the [Table], [Column] and [Relation] attributes in src/Business).
CREATE TABLE Employee (
    EmployeeID TEXT PRIMARY KEY,
    FirstName TEXT NOT NULL DEFAULT '',
    LastName TEXT NOT NULL DEFAULT ''
);

CREATE TABLE UserRight (
    EmployeeID TEXT NOT NULL REFERENCES Employee(EmployeeID),
    RightID INTEGER NOT NULL,
    PRIMARY KEY (EmployeeID, RightID)
);

CREATE TABLE Account (
    AccountKey INTEGER PRIMARY KEY,
    Number TEXT NOT NULL UNIQUE,
    Status TEXT NOT NULL DEFAULT 'ACTIVE',
    LegacyAccountNumber TEXT NOT NULL DEFAULT '',
    IsAcceptChecks INTEGER NOT NULL DEFAULT 1,
    IsAllowCheckOverrides INTEGER NOT NULL DEFAULT 0,
    IsPaymentAlert INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE PaymentBatch (
    BatchKey INTEGER PRIMARY KEY,
    BatchNumber TEXT NOT NULL UNIQUE,
    BatchStatus TEXT NOT NULL DEFAULT 'OPEN',
    Description TEXT NOT NULL DEFAULT '',
    ControlCount INTEGER NOT NULL DEFAULT 0,
    ControlAmount NUMERIC NOT NULL DEFAULT 0,
    IsWaivePenalty INTEGER NOT NULL DEFAULT 0,
    FromDateTime TEXT,
    ToDateTime TEXT,
    IsReadyToPost INTEGER NOT NULL DEFAULT 0,
    PostStatus TEXT DEFAULT 'N',
    PostedDateTime TEXT,
    SourceCode TEXT REFERENCES PaymentSource(Code),
    BackOffice INTEGER NOT NULL DEFAULT 0,    -- the batch that payments received at the back office go into
    AutoPost INTEGER NOT NULL DEFAULT 0       -- a payment saved into the batch is posted at once
);

CREATE TABLE ResolutionCode (
    Code TEXT PRIMARY KEY,
    Description TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Payment (
    PaymentKey INTEGER PRIMARY KEY,
    BatchKey INTEGER REFERENCES PaymentBatch(BatchKey),
    AccountKey INTEGER REFERENCES Account(AccountKey),
    AccountNumber TEXT NOT NULL DEFAULT '',
    Amount NUMERIC NOT NULL DEFAULT 0,
    Status TEXT NOT NULL DEFAULT '',
    TraceNumber TEXT NOT NULL DEFAULT '',
    Method TEXT NOT NULL DEFAULT '',
    ReceivedDateTime TEXT,
    UnmatchedResolution TEXT NOT NULL DEFAULT '',
    ResolutionCode TEXT REFERENCES ResolutionCode(Code),
    ResolvedByID TEXT REFERENCES Employee(EmployeeID),
    ResolvedDateTime TEXT,
    DonationAmount NUMERIC NOT NULL DEFAULT 0,
    IsDonationIncluded INTEGER NOT NULL DEFAULT 0,
    PendType TEXT NOT NULL DEFAULT '',
    BillTypeKey INTEGER REFERENCES BillType(BillTypeKey),
    SourceCode TEXT REFERENCES PaymentSource(Code),
    ReceivedByID TEXT REFERENCES Employee(EmployeeID),
    Comments TEXT NOT NULL DEFAULT '',
    CardNumber TEXT NOT NULL DEFAULT '',
    CardType TEXT NOT NULL DEFAULT '',
    CardExpirationDate TEXT,
    CardholderName TEXT NOT NULL DEFAULT '',
    CardAuthorization TEXT NOT NULL DEFAULT '',
    CardBank TEXT NOT NULL DEFAULT '',
    CheckNumber TEXT NOT NULL DEFAULT '',
    CheckIssuingBank TEXT NOT NULL DEFAULT '',
    CheckAccountholderName TEXT NOT NULL DEFAULT '',
    CheckwriterID TEXT NOT NULL DEFAULT '',
    MiscellaneousTypeCode TEXT REFERENCES MiscellaneousType(Code),
    MiscellaneousReferenceNumber TEXT NOT NULL DEFAULT '',
    MiscellaneousIssuedBy TEXT NOT NULL DEFAULT ''
);

-- Modify a payment: where payments come from, kinds of miscellaneous payments, the donation offered, bill types.
CREATE TABLE PaymentSource (
    Code TEXT PRIMARY KEY,
    Description TEXT NOT NULL DEFAULT ''
);

CREATE TABLE MiscellaneousType (
    Code TEXT PRIMARY KEY,
    Description TEXT NOT NULL DEFAULT ''
);

CREATE TABLE DonationSetup (
    DonationSetupKey INTEGER PRIMARY KEY,
    DonationAmount NUMERIC NOT NULL DEFAULT 0,
    IsActive INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE BillType (
    BillTypeKey INTEGER PRIMARY KEY,
    BillType TEXT NOT NULL,
    Description TEXT NOT NULL DEFAULT '',
    Status TEXT NOT NULL DEFAULT 'ACTIVE'
);

-- Payment to specific bills: bills and their line items, charges, the transactions that make the amounts, pending
-- states of line items, and the parts of a payment meant for specific debits.
CREATE TABLE LineItemSetup (
    Code TEXT PRIMARY KEY,
    Description TEXT NOT NULL DEFAULT '',
    TypeIndicator INTEGER NOT NULL,           -- LineItemSetupTypeIndicator
    OneOffTypeIndicator INTEGER NOT NULL DEFAULT 0,
    ServiceBasedTypeIndicator INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE AccountService (
    AccountServiceKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    AssetType INTEGER NOT NULL                -- ServiceDefinitionAssetType
);

CREATE TABLE Bill (
    BillKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    BillTypeKey INTEGER REFERENCES BillType(BillTypeKey),
    BillAmount NUMERIC NOT NULL DEFAULT 0,
    DueDate TEXT NOT NULL,
    IsPaid INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE LineItem (
    LineItemKey INTEGER PRIMARY KEY,
    BillKey INTEGER NOT NULL REFERENCES Bill(BillKey),
    SetupCode TEXT NOT NULL REFERENCES LineItemSetup(Code),
    AccountServiceKey INTEGER REFERENCES AccountService(AccountServiceKey),
    IsPaid INTEGER NOT NULL DEFAULT 0
);

-- One-off charges, adjustments, deposit charges and adjustments, and application fees: the kind is the setup's type.
CREATE TABLE Charge (
    ChargeKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    SetupCode TEXT NOT NULL REFERENCES LineItemSetup(Code),
    Description TEXT NOT NULL DEFAULT '',
    Amount NUMERIC NOT NULL DEFAULT 0,
    IsFullyPaid INTEGER NOT NULL DEFAULT 0,
    FeeStatus TEXT NOT NULL DEFAULT 'Unpaid'
);

-- TransactionType: CHG (a charge; unbilled while LineItemKey is empty), DISC (a discount), PAY (a payment).
CREATE TABLE AccountTransaction (
    AccountTransactionKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    TransactionNumber TEXT NOT NULL DEFAULT '',
    TransactionType TEXT NOT NULL DEFAULT 'CHG',
    Amount NUMERIC NOT NULL DEFAULT 0,
    TransactionDateTime TEXT,
    LineItemKey INTEGER REFERENCES LineItem(LineItemKey),
    PaymentKey INTEGER REFERENCES Payment(PaymentKey),
    ChargeKey INTEGER REFERENCES Charge(ChargeKey)
);

CREATE TABLE LineItemPendingState (
    LineItemPendingStatesKey INTEGER PRIMARY KEY,
    LineItemKey INTEGER NOT NULL REFERENCES LineItem(LineItemKey),
    StateDateTime TEXT NOT NULL,
    DisputeKey INTEGER NOT NULL DEFAULT 0,
    Bankruptcy INTEGER NOT NULL DEFAULT 0,
    CollectionsKey INTEGER NOT NULL DEFAULT 0,
    AddressLien INTEGER NOT NULL DEFAULT 0,
    ParcelLien INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE PaySpecificBill (
    PaySpecificBillKey INTEGER PRIMARY KEY,
    PaymentKey INTEGER NOT NULL REFERENCES Payment(PaymentKey),
    BillKey INTEGER REFERENCES Bill(BillKey),
    LineItemKey INTEGER REFERENCES LineItem(LineItemKey),
    AdjustmentKey INTEGER REFERENCES Charge(ChargeKey),
    OneoffChargeKey INTEGER REFERENCES Charge(ChargeKey),
    DepositChargeKey INTEGER REFERENCES Charge(ChargeKey),
    DepositAdjustmentKey INTEGER REFERENCES Charge(ChargeKey),
    ApplicationFeeKey INTEGER REFERENCES Charge(ChargeKey),
    OriginalPayAllocationAmount NUMERIC NOT NULL DEFAULT 0,
    PayOrder INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE FeatureSwitch (
    SwitchType TEXT PRIMARY KEY,              -- BillingFeatureSwitches
    IsActivated INTEGER NOT NULL DEFAULT 0
);

-- Alerts on accounts, as the payment viewer has them; a payment alert (Type Payment) of code APAY refuses payments.
CREATE TABLE AlertDefinition (Code TEXT PRIMARY KEY, Type TEXT NOT NULL, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE AccountAlert (
    AccountAlertKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    AlertCode TEXT NOT NULL REFERENCES AlertDefinition(Code),
    EffectiveDate TEXT NOT NULL,
    ExpireDate TEXT
);
