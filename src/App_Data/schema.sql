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
    Status TEXT NOT NULL DEFAULT 'ACTIVE'
);

CREATE TABLE PaymentBatch (
    BatchKey INTEGER PRIMARY KEY,
    BatchNumber TEXT NOT NULL UNIQUE,
    BatchStatus TEXT NOT NULL DEFAULT 'OPEN'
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

-- Modify a payment: where payments come from, kinds of miscellaneous payments, the donation offered, bill types,
-- feature switches; and, as far as the pending states and allocations of a payment need them, bills, line items,
-- their pending states and the parts of payments allocated to bills.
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

CREATE TABLE FeatureSwitch (
    SwitchType TEXT PRIMARY KEY,              -- BillingFeatureSwitches
    IsActivated INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Bill (
    BillKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    BillTypeKey INTEGER REFERENCES BillType(BillTypeKey)
);

CREATE TABLE LineItem (
    LineItemKey INTEGER PRIMARY KEY,
    BillKey INTEGER NOT NULL REFERENCES Bill(BillKey)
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
    OriginalPayAllocationAmount NUMERIC NOT NULL DEFAULT 0,
    PayOrder INTEGER NOT NULL DEFAULT 0
);
