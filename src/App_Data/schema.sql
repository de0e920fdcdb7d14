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
    ReversalCode TEXT REFERENCES PaymentReversalCode(Code)
);

CREATE TABLE PaymentReversalCode (
    Code TEXT PRIMARY KEY,
    Description TEXT NOT NULL DEFAULT '',
    IsNSFType INTEGER NOT NULL DEFAULT 0,
    IsOverrideNSFFee INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE AccountTransaction (
    AccountTransactionKey INTEGER PRIMARY KEY,
    AccountKey INTEGER REFERENCES Account(AccountKey),
    TransactionNumber INTEGER,
    TransactionType TEXT NOT NULL DEFAULT '',
    Amount NUMERIC NOT NULL DEFAULT 0,
    TransactionDateTime TEXT,
    LineItemKey INTEGER,
    PaymentKey INTEGER REFERENCES Payment(PaymentKey)
);

-- Settings of the billing module by name (NSFFee: the fee billed for a bounced payment).
CREATE TABLE BillingSetting (
    Name TEXT PRIMARY KEY,
    Value TEXT NOT NULL DEFAULT ''
);
