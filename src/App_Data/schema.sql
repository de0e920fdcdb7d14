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
    BatchStatus TEXT NOT NULL DEFAULT 'OPEN',
    PostedDateTime TEXT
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
    ReceivedByID TEXT REFERENCES Employee(EmployeeID),
    SourceCode TEXT,
    BillTypeKey INTEGER,
    PendType TEXT NOT NULL DEFAULT '',
    IsDisputed INTEGER NOT NULL DEFAULT 0,
    IsDonationIncluded INTEGER NOT NULL DEFAULT 0,
    DonationAmount NUMERIC NOT NULL DEFAULT 0,
    Comments TEXT NOT NULL DEFAULT '',
    ReversalCode TEXT,
    CashRegisterTransNumber INTEGER,
    CardType TEXT,
    CardNumber TEXT,
    CardholderName TEXT,
    CardAuthorization TEXT,
    CardExpirationDate TEXT,
    CheckNumber TEXT,
    CheckAccountholderName TEXT,
    CheckIssuingBank TEXT,
    CheckwriterID TEXT,
    MiscellaneousTypeCode TEXT,
    MiscellaneousReferenceNumber TEXT,
    MiscellaneousIssuedBy TEXT
);

-- What the payment viewer reads: bill types, payment sources, reversal reasons, account alerts, bills and their line
-- items, account and deposit transactions, disputes.
CREATE TABLE BillType (BillTypeKey INTEGER PRIMARY KEY, BillType TEXT NOT NULL, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE PaymentSource (Code TEXT PRIMARY KEY, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE PaymentReversalCode (Code TEXT PRIMARY KEY, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE AlertDefinition (Code TEXT PRIMARY KEY, Type TEXT NOT NULL, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE AccountAlert (
    AccountAlertKey INTEGER PRIMARY KEY,
    AccountKey INTEGER NOT NULL REFERENCES Account(AccountKey),
    AlertCode TEXT NOT NULL REFERENCES AlertDefinition(Code),
    EffectiveDate TEXT NOT NULL,
    ExpireDate TEXT
);
CREATE TABLE Bill (BillKey INTEGER PRIMARY KEY, BillNumber TEXT NOT NULL, AccountKey INTEGER REFERENCES Account(AccountKey), BillTypeKey INTEGER REFERENCES BillType(BillTypeKey));
CREATE TABLE LineItemSetup (Code TEXT PRIMARY KEY, Description TEXT NOT NULL DEFAULT '');
CREATE TABLE LineItem (LineItemKey INTEGER PRIMARY KEY, BillKey INTEGER NOT NULL REFERENCES Bill(BillKey), LineItemSetupCode TEXT REFERENCES LineItemSetup(Code));
CREATE TABLE AccountTransaction (
    TransactionNumber INTEGER PRIMARY KEY,
    AccountKey INTEGER REFERENCES Account(AccountKey),
    PaymentKey INTEGER REFERENCES Payment(PaymentKey),
    LineItemKey INTEGER REFERENCES LineItem(LineItemKey),
    TransactionType TEXT NOT NULL DEFAULT '',
    TransactionDesignator TEXT NOT NULL DEFAULT '',
    Amount NUMERIC NOT NULL DEFAULT 0,
    TransactionDateTime TEXT
);
CREATE TABLE DepositTransaction (
    DepositTransactionNumber INTEGER PRIMARY KEY,
    PaymentKey INTEGER REFERENCES Payment(PaymentKey),
    LineItemKey INTEGER REFERENCES LineItem(LineItemKey),
    TransactionType TEXT NOT NULL DEFAULT '',
    TransactionAmount NUMERIC NOT NULL DEFAULT 0,
    TransactionDateTime TEXT
);
CREATE TABLE Dispute (
    DisputeKey INTEGER PRIMARY KEY,
    PaymentKey INTEGER NOT NULL REFERENCES Payment(PaymentKey),
    DisputeCode TEXT NOT NULL,
    DisputeDateTime TEXT,
    AssignedToID TEXT REFERENCES Employee(EmployeeID),
    AssignedDateTime TEXT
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
