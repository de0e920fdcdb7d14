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
    BatchStatus TEXT NOT NULL DEFAULT 'O',     -- O open (out of balance while keyed in), C closed (batched), V voided
    Description TEXT NOT NULL DEFAULT '',
    ControlCount INTEGER NOT NULL DEFAULT 0,
    ControlAmount NUMERIC NOT NULL DEFAULT 0,
    IsWaivePenalty INTEGER NOT NULL DEFAULT 0,
    FromDateTime TEXT,
    ToDateTime TEXT,
    IsReadyToPost INTEGER NOT NULL DEFAULT 0,
    PostStatus TEXT DEFAULT 'N',               -- Y once posted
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
    ReceivedByID TEXT REFERENCES Employee(EmployeeID),
    SourceCode TEXT,
    BillTypeKey INTEGER,
    PendType TEXT NOT NULL DEFAULT 'Null',    -- PaymentPendingState
    IsDisputed INTEGER NOT NULL DEFAULT 0,
    Comments TEXT NOT NULL DEFAULT '',
    ReversalCode TEXT,
    CashRegisterTransNumber INTEGER,
    CardType TEXT,
    CardNumber TEXT,
    CardholderName TEXT,
    CardAuthorization TEXT,
    CardExpirationDate TEXT,
    CardBank TEXT,
    CheckNumber TEXT,
    CheckAccountholderName TEXT,
    CheckIssuingBank TEXT,
    CheckwriterID TEXT,
    MiscellaneousTypeCode TEXT,
    MiscellaneousReferenceNumber TEXT,
    MiscellaneousIssuedBy TEXT
);

-- What the payment viewer reads besides: bill types, payment sources, reversal reasons, account alerts.
CREATE TABLE BillType (BillTypeKey INTEGER PRIMARY KEY, BillType TEXT NOT NULL, Description TEXT NOT NULL DEFAULT '', Status TEXT NOT NULL DEFAULT 'ACTIVE');
CREATE TABLE PaymentSource (Code TEXT PRIMARY KEY, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE PaymentReversalCode (
    Code TEXT PRIMARY KEY,
    Description TEXT NOT NULL DEFAULT '',
    IsNSFType INTEGER NOT NULL DEFAULT 0,
    IsOverrideNSFFee INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE AlertDefinition (Code TEXT PRIMARY KEY, Type TEXT NOT NULL, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE AccountAlert (
    AccountAlertKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    AlertCode TEXT NOT NULL REFERENCES AlertDefinition(Code),
    EffectiveDate TEXT NOT NULL,
    ExpireDate TEXT
);

-- Bills and their line items, charges, the account and deposit transactions that make the amounts and that payments
-- post, disputes, pending states of line items, and the parts of a payment meant for specific debits.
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
    BillNumber TEXT NOT NULL,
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

-- TransactionType: CHG (a charge; unbilled while LineItemKey is empty), DISC (a discount), PAYMENT (a payment:
-- TransactionDesignator APPLIED to a line item, or CREDIT on none), PAYREV/NSFREV (a payment's postings negated by a
-- reversal), NSFFEE (the fee of an NSF reversal). The key is the transaction number.
CREATE TABLE AccountTransaction (
    AccountTransactionKey INTEGER PRIMARY KEY,
    AccountKey INTEGER REFERENCES Account(AccountKey),
    TransactionType TEXT NOT NULL DEFAULT 'CHG',
    TransactionDesignator TEXT NOT NULL DEFAULT '',
    Amount NUMERIC NOT NULL DEFAULT 0,
    TransactionDateTime TEXT,
    LineItemKey INTEGER REFERENCES LineItem(LineItemKey),
    PaymentKey INTEGER REFERENCES Payment(PaymentKey),
    ChargeKey INTEGER REFERENCES Charge(ChargeKey)
);

-- Deposit charges and adjustments on deposit line items (ChargeKey), and what payments put towards them (PaymentKey).
CREATE TABLE DepositTransaction (
    DepositTransactionNumber INTEGER PRIMARY KEY,
    PaymentKey INTEGER REFERENCES Payment(PaymentKey),
    LineItemKey INTEGER REFERENCES LineItem(LineItemKey),
    ChargeKey INTEGER REFERENCES Charge(ChargeKey),
    TransactionType TEXT NOT NULL DEFAULT '',
    TransactionAmount NUMERIC NOT NULL DEFAULT 0,
    TransactionDateTime TEXT
);

-- A dispute of a payment, or of a line item (LineItemPendingState.DisputeKey).
CREATE TABLE Dispute (
    DisputeKey INTEGER PRIMARY KEY,
    PaymentKey INTEGER REFERENCES Payment(PaymentKey),
    DisputeCode TEXT NOT NULL,
    DisputeDateTime TEXT,
    AssignedToID TEXT REFERENCES Employee(EmployeeID),
    AssignedDateTime TEXT
);

CREATE TABLE LineItemPendingState (
    LineItemPendingStatesKey INTEGER PRIMARY KEY,
    LineItemKey INTEGER NOT NULL REFERENCES LineItem(LineItemKey),
    StateDateTime TEXT NOT NULL,
    DisputeKey INTEGER REFERENCES Dispute(DisputeKey),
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
    SwitchType INTEGER PRIMARY KEY,           -- BillingFeatureSwitches
    IsActivated INTEGER NOT NULL DEFAULT 0
);

-- The Cashiering stand-in: register transactions, their tenders (drawer transactions) and each tender's share per account.
CREATE TABLE MiscellaneousType (Code TEXT PRIMARY KEY, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE CashRegisterTransaction (RegisterTransactionNumber INTEGER PRIMARY KEY);
CREATE TABLE DrawerTransaction (
    DrawerTransactionKey INTEGER PRIMARY KEY,
    RegisterTransaction INTEGER NOT NULL REFERENCES CashRegisterTransaction(RegisterTransactionNumber),
    Tender TEXT NOT NULL,
    TransactionAmount NUMERIC NOT NULL DEFAULT 0,
    CardType TEXT, CardNumber TEXT, CardholderName TEXT, CardAuthorization TEXT, CardExpirationDate TEXT,
    CheckNumber TEXT, CheckAccountholderName TEXT, CheckIssuingBank TEXT, CheckwriterID TEXT,
    MiscellaneousTypeCode TEXT REFERENCES MiscellaneousType(Code), MiscellaneousReferenceNumber TEXT, MiscellaneousIssuedBy TEXT
);
CREATE TABLE DrawerTransactionAccount (
    DrawerTransactionKey INTEGER NOT NULL REFERENCES DrawerTransaction(DrawerTransactionKey),
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    Amount NUMERIC NOT NULL,
    PRIMARY KEY (DrawerTransactionKey, AccountKey)
);

-- Settings of the billing module by name (NSFFee: the fee billed for a bounced payment).
CREATE TABLE BillingSetting (
    Name TEXT PRIMARY KEY,
    Value TEXT NOT NULL DEFAULT ''
);

-- The donation offered with a payment.
CREATE TABLE DonationSetup (
    DonationSetupKey INTEGER PRIMARY KEY,
    DonationAmount NUMERIC NOT NULL DEFAULT 0,
    IsActive INTEGER NOT NULL DEFAULT 0
);
