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

INSERT INTO PaymentReversalCode (Code, Description, IsNSFType, IsOverrideNSFFee) VALUES
    ('ACCT', 'Applied to the wrong account', 0, 0),
    ('DUP', 'Duplicate payment', 0, 0),
    ('NSF', 'Non-sufficient funds', 1, 0),
    ('NSFB', 'Non-sufficient funds, bank error', 1, 1);

INSERT INTO BillingSetting (Name, Value) VALUES ('NSFFee', '25.00');

-- Payments to reverse (501 posted to the account, 502 over-applied) and one to transfer (503).
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, UnmatchedResolution) VALUES
    (501, 1, 3, '100003', 90.00, 'APPL', 'T0501', 'CHECK', '2026-11-02 11:00:00', ''),
    (502, 1, 2, '100002', 150.00, 'OAPL', 'T0502', 'CHECK', '2026-11-02 11:05:00', ''),
    (503, 1, NULL, '100030', 35.00, 'UNMATC', 'T0503', 'CASH', '2026-11-02 11:10:00', '');

INSERT INTO AccountTransaction (AccountTransactionKey, AccountKey, TransactionNumber, TransactionType, Amount, TransactionDateTime, LineItemKey, PaymentKey) VALUES
    (501, 3, 501, 'PAY', -60.00, '2026-11-03 08:00:00', NULL, 501),
    (502, 3, 501, 'PAY', -30.00, '2026-11-03 08:00:00', NULL, 501);
