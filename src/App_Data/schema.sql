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
    PostStatus TEXT DEFAULT 'N',
    PostedDateTime TEXT,
    SourceCode TEXT REFERENCES PaymentSource(Code)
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
    PendType TEXT DEFAULT 'N',
    DonationAmount NUMERIC DEFAULT 0,
    CheckNumber TEXT,
    SourceCode TEXT REFERENCES PaymentSource(Code),
    BillTypeKey INTEGER REFERENCES BillType(BillTypeKey)
);

CREATE TABLE PaymentSource (
    Code TEXT PRIMARY KEY,
    Description TEXT NOT NULL DEFAULT ''
);

CREATE TABLE BillType (
    BillTypeKey INTEGER PRIMARY KEY,
    BillType TEXT NOT NULL,
    Description TEXT NOT NULL DEFAULT '',
    Status TEXT NOT NULL DEFAULT 'ACTIVE'
);

-- A feature switch of the module (BillingFeatureSwitches) and whether it is on.
CREATE TABLE FeatureSwitch (
    SwitchType INTEGER PRIMARY KEY,
    IsActivated INTEGER NOT NULL DEFAULT 0
);
