-- The plainest data on which every job of the module runs.
INSERT INTO Employee (EmployeeID, FirstName, LastName) VALUES
    ('E100', 'Pat', 'Clerk'),
    ('E200', 'Sam', 'Supervisor');

-- E100, the signed-in user, holds every right the module checks.
INSERT INTO UserRight (EmployeeID, RightID) VALUES
    ('E100', 8513), ('E100', 8517), ('E100', 8518), ('E100', 8519), ('E100', 8520);

INSERT INTO Account (AccountKey, Number, Status) VALUES
    (1, '100001', 'ACTIVE'),
    (2, '100002', 'ACTIVE'),
    (3, '100003', 'ACTIVE');

INSERT INTO PaymentBatch (BatchKey, BatchNumber, BatchStatus) VALUES
    (1, 'B1001', 'POSTED'),
    (2, 'B1002', 'OPEN');

INSERT INTO ResolutionCode (Code, Description) VALUES
    ('VO', 'Virtual Operations'),
    ('RF', 'Refunded to payer'),
    ('WO', 'Written off');

INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, UnmatchedResolution) VALUES
    (1, 1, 1, '100001', 125.00, 'APPL', 'T0001', 'CASH', '2026-11-02 09:15:00', ''),
    (2, 1, 2, '100002', 80.50, 'APPL', 'T0002', 'CHECK', '2026-11-02 09:20:00', ''),
    (3, 1, NULL, '999999', 42.75, 'UNMATC', 'T0003', 'CASH', '2026-11-02 09:30:00', ''),
    (4, 2, NULL, '888888', 60.00, 'UNMATC', 'T0004', 'CHECK', '2026-11-03 10:00:00', '');

-- Payment lookup: batch statuses C(losed), O(pen), V(oided) with post status Y/N; sources, bill types, the donation
-- switch, and payments with pending states, donations, check numbers and sources to search on.
UPDATE PaymentBatch SET BatchStatus = 'C', PostStatus = 'Y', PostedDateTime = '2026-11-02 17:00:00', SourceCode = 'COUNTER' WHERE BatchKey = 1;
UPDATE PaymentBatch SET BatchStatus = 'O', PostStatus = 'N', SourceCode = 'COUNTER' WHERE BatchKey = 2;

INSERT INTO PaymentSource (Code, Description) VALUES
    ('COUNTER', 'Counter'),
    ('MAIL', 'Mail'),
    ('LOCKBOX', 'Lockbox');

INSERT INTO BillType (BillTypeKey, BillType, Description, Status) VALUES
    (300, 'WATER', 'Water', 'ACTIVE'),
    (301, 'SEWER', 'Sewer', 'ACTIVE'),
    (302, 'REFUSE', 'Refuse', 'INACTIVE');

INSERT INTO FeatureSwitch (SwitchType, IsActivated) VALUES (1, 1);

INSERT INTO UserRight (EmployeeID, RightID) VALUES ('E100', 8510);

INSERT INTO PaymentBatch (BatchKey, BatchNumber, BatchStatus, PostStatus, SourceCode) VALUES
    (300, 'B300', 'C', 'N', 'LOCKBOX'),
    (301, 'B301', 'V', 'N', 'MAIL');

INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, PendType, DonationAmount, CheckNumber, SourceCode, BillTypeKey) VALUES
    (300, 300, 3, '100003', 310.00, 'APPL', 'T0300', 'CHECK', '2026-11-05 11:00:00', 'B', 10.00, '5001', 'LOCKBOX', 300),
    (301, 301, 1, '100001', 15.00, 'REVERS', 'T0301', 'CREDIT', '2026-11-06 14:30:00', 'C', 0, NULL, 'MAIL', NULL),
    (302, 2, 2, '100002', 99.99, '', 'T0302', 'DEBIT', '2026-11-07 08:45:00', 'L', 5.00, NULL, 'COUNTER', 301);
