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

-- Modify a payment.
INSERT INTO Employee (EmployeeID, FirstName, LastName) VALUES ('E600', 'Lee', 'Cashier');

INSERT INTO PaymentSource (Code, Description) VALUES
    ('MAIL', 'Mail'), ('LOCKBOX', 'Bank lockbox'), ('COUNTER', 'Front counter'), ('WEB', 'Web payment');

INSERT INTO MiscellaneousType (Code, Description) VALUES ('MO', 'Money order'), ('GC', 'Gift certificate');

INSERT INTO DonationSetup (DonationSetupKey, DonationAmount, IsActive) VALUES (601, 5.00, 1);

INSERT INTO BillType (BillTypeKey, BillType, Description, Status) VALUES
    (601, 'WATER', 'Water service', 'ACTIVE'), (602, 'SEWER', 'Sewer service', 'ACTIVE'), (603, 'REFUSE', 'Refuse collection', 'INACTIVE');

INSERT INTO FeatureSwitch (SwitchType, IsActivated) VALUES ('DonationFeature', 1);

-- A water bill of account 100001 whose line item is in collections.
INSERT INTO Bill (BillKey, AccountKey, BillTypeKey) VALUES (601, 1, 601);
INSERT INTO LineItem (LineItemKey, BillKey) VALUES (601, 601);
INSERT INTO LineItemPendingState (LineItemPendingStatesKey, LineItemKey, StateDateTime, CollectionsKey) VALUES (601, 601, '2026-10-01 00:00:00', 7);

-- A cash payment, and a card payment of which 50.00 is allocated to bills.
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, PendType,
    SourceCode, ReceivedByID, CardNumber, CardType, CardExpirationDate, CardholderName, CardAuthorization) VALUES
    (601, 2, 1, '100001', 50.00, 'APPL', 'T0601', 'CASH', '2026-11-03 11:00:00', 'PostedPaid', 'COUNTER', 'E100', '', '', NULL, '', ''),
    (602, 2, 2, '100002', 75.00, 'APPL', 'T0602', 'CREDIT', '2026-11-03 11:30:00', 'PostedPaid', 'MAIL', 'E100',
     '4111111111111111', 'VISA', '2029-12-31 00:00:00', 'Ann Payer', 'A1234');

INSERT INTO PaySpecificBill (PaySpecificBillKey, PaymentKey, OriginalPayAllocationAmount, PayOrder) VALUES (601, 602, 30.00, 1), (602, 602, 20.00, 2);
