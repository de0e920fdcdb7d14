-- The plainest data on which every job of the module runs.
INSERT INTO Employee (EmployeeID, FirstName, LastName) VALUES
    ('E100', 'Pat', 'Clerk'),
    ('E200', 'Sam', 'Supervisor');

-- E100, the signed-in user, holds every right the module checks.
INSERT INTO UserRight (EmployeeID, RightID) VALUES
    ('E100', 8513), ('E100', 8517), ('E100', 8518), ('E100', 8519), ('E100', 8520);

INSERT INTO Account (AccountKey, Number, Status) VALUES
    (4, '100001', 'ACTIVE'),
    (2, '100002', 'ACTIVE'),
    (3, '100003', 'ACTIVE');

INSERT INTO PaymentBatch (BatchKey, BatchNumber, BatchStatus, PostStatus, PostedDateTime, SourceCode) VALUES
    (1, 'B1001', 'C', 'Y', '2026-11-02 17:00:00', 'COUNTER'),
    (2, 'B1002', 'O', 'N', NULL, 'COUNTER');

INSERT INTO ResolutionCode (Code, Description) VALUES
    ('VO', 'Virtual Operations'),
    ('RF', 'Refunded to payer'),
    ('WO', 'Written off');

INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, UnmatchedResolution) VALUES
    (1, 1, 4, '100001', 125.00, 'APPL', 'T0001', 'CASH', '2026-11-02 09:15:00', ''),
    (2, 1, 2, '100002', 80.50, 'APPL', 'T0002', 'CHECK', '2026-11-02 09:20:00', ''),
    (3, 1, NULL, '999999', 42.75, 'UNMATC', 'T0003', 'CASH', '2026-11-02 09:30:00', ''),
    (4, 2, NULL, '888888', 60.00, 'UNMATC', 'T0004', 'CHECK', '2026-11-03 10:00:00', '');

-- Payment to specific bills: account 100200 has a paid bill and three open ones (water and sewer service, a late-fee
-- surcharge, a meter test already paid), charges not yet billed, a senior discount not yet applied, a disputed
-- line item and one whose bankruptcy hold was lifted, and payment 200, part of which is meant for the newest bill.
INSERT INTO Account (AccountKey, Number, Status) VALUES (200, '100200', 'ACTIVE');

INSERT INTO LineItemSetup (Code, Description, TypeIndicator, OneOffTypeIndicator, ServiceBasedTypeIndicator) VALUES
    ('WATER', 'Water', 1, 0, 1),
    ('SEWER', 'Sewer', 1, 0, 2),
    ('LATEFEE', 'Late fee', 2, 2, 0),
    ('METER', 'Meter service', 2, 1, 0),
    ('ADJ', 'Debit adjustment', 3, 0, 0);

INSERT INTO AccountService (AccountServiceKey, AccountKey, AssetType) VALUES (200, 200, 1), (201, 200, 2);

INSERT INTO Bill (BillKey, BillNumber, AccountKey, BillAmount, DueDate, IsPaid) VALUES
    (200, 'BL-4200', 200, 60.00, '2026-08-15', 1),
    (201, 'BL-4201', 200, 45.00, '2026-09-15', 0),
    (202, 'BL-4202', 200, 80.00, '2026-10-15', 0),
    (203, 'BL-4203', 200, 65.00, '2026-11-15', 0);

INSERT INTO LineItem (LineItemKey, BillKey, SetupCode, AccountServiceKey, IsPaid) VALUES
    (200, 200, 'WATER', 200, 1),
    (201, 201, 'WATER', 200, 0),
    (202, 201, 'LATEFEE', NULL, 0),
    (203, 202, 'WATER', 200, 0),
    (204, 202, 'SEWER', 201, 0),
    (205, 202, 'METER', NULL, 0),
    (206, 203, 'WATER', 200, 0),
    (207, 203, 'SEWER', 201, 0);

INSERT INTO Charge (ChargeKey, AccountKey, SetupCode, Description, Amount, IsFullyPaid) VALUES
    (200, 200, 'LATEFEE', 'Late fee', 5.00, 0),
    (201, 200, 'METER', 'Meter test', 10.00, 1),
    (202, 200, 'METER', 'Meter re-read', 12.00, 0),
    (203, 200, 'ADJ', 'Meter seal replaced', 7.50, 0),
    (204, 200, 'ADJ', 'Reconnection', 2.50, 0),
    (205, 200, 'WATER', 'Senior discount', -5.00, 0);

INSERT INTO AccountTransaction (AccountTransactionKey, AccountKey, TransactionType, Amount, TransactionDateTime, LineItemKey, ChargeKey) VALUES
    (200, 200, 'CHG', 60.00, '2026-07-31 00:00:00', 200, NULL),
    (201, 200, 'CHG', 40.00, '2026-08-31 00:00:00', 201, NULL),
    (202, 200, 'CHG', 5.00, '2026-08-31 00:00:00', 202, 200),
    (203, 200, 'CHG', 45.00, '2026-09-30 00:00:00', 203, NULL),
    (204, 200, 'CHG', 25.00, '2026-09-30 00:00:00', 204, NULL),
    (205, 200, 'CHG', 10.00, '2026-09-30 00:00:00', 205, 201),
    (206, 200, 'CHG', 42.00, '2026-10-31 00:00:00', 206, NULL),
    (207, 200, 'CHG', 23.00, '2026-10-31 00:00:00', 207, NULL),
    (208, 200, 'CHG', 12.00, '2026-11-05 00:00:00', NULL, 202),
    (209, 200, 'CHG', 7.50, '2026-11-06 00:00:00', NULL, 203),
    (210, 200, 'CHG', 2.50, '2026-11-07 00:00:00', NULL, 204),
    (211, 200, 'DISC', -5.00, '2026-11-08 00:00:00', NULL, 205);

INSERT INTO LineItemPendingState (LineItemPendingStatesKey, LineItemKey, StateDateTime, DisputeKey, Bankruptcy) VALUES
    (200, 203, '2026-10-20 00:00:00', 200, 0),
    (201, 207, '2026-11-01 00:00:00', NULL, 200),
    (202, 207, '2026-11-10 00:00:00', NULL, 0);
INSERT INTO Dispute (DisputeKey, PaymentKey, DisputeCode, DisputeDateTime, AssignedToID, AssignedDateTime) VALUES
    (200, NULL, 'BILLERR', '2026-10-20 00:00:00', 'E200', '2026-10-21 09:00:00');

INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, UnmatchedResolution) VALUES
    (200, 1, 200, '100200', 100.00, 'APPL', 'T0200', 'CHECK', '2026-11-20 10:00:00', '');

INSERT INTO PaySpecificBill (PaySpecificBillKey, PaymentKey, BillKey, LineItemKey, OriginalPayAllocationAmount, PayOrder) VALUES
    (200, 200, 203, 206, 30.00, 1);

-- The payment viewer: E100 may view payments; payments in every status the viewer shows, with what each one reads.
INSERT OR IGNORE INTO UserRight (EmployeeID, RightID) VALUES ('E100', 8511);

INSERT INTO Account (AccountKey, Number, Status) VALUES (100, '200100', 'ACTIVE'), (101, '200101', 'ACTIVE'), (102, '200102', 'OMITTED');
INSERT INTO PaymentBatch (BatchKey, BatchNumber, BatchStatus, PostStatus, PostedDateTime) VALUES
    (100, 'B2001', 'C', 'Y', '2026-11-05 16:00:00'), (101, 'B2002', 'O', 'N', NULL);
INSERT INTO BillType (BillTypeKey, BillType, Description) VALUES (100, 'RES', 'Residential'), (101, 'COM', 'Commercial');
INSERT INTO PaymentSource (Code, Description) VALUES ('LOBBY', 'Front counter'), ('MAIL', 'Mail-in'), ('BANK', 'Bank lockbox'),
    ('COUNTER', 'Counter'), ('LOCKBOX', 'Lockbox'), ('WEB', 'Web payment');
INSERT INTO MiscellaneousType (Code, Description) VALUES ('MO', 'Money order'), ('GC', 'Gift certificate');

-- Account 200100's alerts: only NOCHK holds payments of batch B2001 (expired, not yet effective, not a payment
-- alert, no description).
INSERT INTO AlertDefinition (Code, Type, Description) VALUES
    ('NOCHK', 'Payment', 'Checks not accepted'), ('BKRPT', 'Payment', 'Bankruptcy hold'), ('COLL', 'Payment', 'Collections hold'),
    ('MAIL', 'Account', 'Mail returned'), ('BLANK', 'Payment', '');
INSERT INTO AccountAlert (AccountAlertKey, AccountKey, AlertCode, EffectiveDate, ExpireDate) VALUES
    (100, 100, 'NOCHK', '2026-10-01 00:00:00', NULL), (101, 100, 'BKRPT', '2026-01-01 00:00:00', '2026-06-30 00:00:00'),
    (102, 100, 'COLL', '2026-12-01 00:00:00', NULL), (103, 100, 'MAIL', '2026-10-01 00:00:00', NULL), (104, 100, 'BLANK', '2026-10-01 00:00:00', NULL);

-- Two paid bills: water service (and a deposit) charged to accounts 200101 and 200102.
INSERT INTO LineItemSetup (Code, Description, TypeIndicator) VALUES ('DEP', 'Service deposit', 4);
INSERT INTO AccountService (AccountServiceKey, AccountKey, AssetType) VALUES (100, 101, 1), (101, 102, 1);
INSERT INTO Bill (BillKey, BillNumber, AccountKey, BillTypeKey, BillAmount, DueDate, IsPaid) VALUES
    (100, 'BL-5001', 101, 100, 120.00, '2026-11-15', 1), (101, 'BL-5002', 102, 101, 140.00, '2026-11-15', 1);
INSERT INTO LineItem (LineItemKey, BillKey, SetupCode, AccountServiceKey, IsPaid) VALUES
    (100, 100, 'WATER', 100, 1), (101, 100, 'DEP', NULL, 1), (102, 101, 'WATER', 101, 1);

-- Register transaction 150: cash shared by two accounts, a check, and a card that paid the other account only.
INSERT INTO CashRegisterTransaction (RegisterTransactionNumber) VALUES (150);
INSERT INTO DrawerTransaction (DrawerTransactionKey, RegisterTransaction, Tender, TransactionAmount) VALUES (150, 150, 'Cash', 60.00);
INSERT INTO DrawerTransaction (DrawerTransactionKey, RegisterTransaction, Tender, TransactionAmount, CheckNumber, CheckAccountholderName, CheckIssuingBank, CheckwriterID) VALUES
    (151, 150, 'Check', 100.00, '4521', 'Lee Brown', 'First Bank', 'DL-7781');
INSERT INTO DrawerTransaction (DrawerTransactionKey, RegisterTransaction, Tender, TransactionAmount, CardType, CardNumber, CardholderName, CardAuthorization, CardExpirationDate) VALUES
    (152, 150, 'Credit', 25.00, 'VISA', '4111111111111111', 'Lee Brown', 'A77310', '2028-04-30 00:00:00');
INSERT INTO DrawerTransactionAccount (DrawerTransactionKey, AccountKey, Amount) VALUES (150, 102, 40.00), (150, 101, 20.00), (151, 102, 100.00), (152, 101, 25.00);

INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, UnmatchedResolution, TraceNumber, Method, ReceivedByID, ReceivedDateTime, SourceCode, Comments) VALUES
    (100, 101, 101, '200101', 50.00, '', '', 'T0100', 'CASH', 'E100', '2026-11-06 10:05:00', 'LOBBY', 'Paid at the counter; receipt reprinted.'),
    (105, 100, 101, '200101', 300.00, 'OVER', '', 'T0105', 'DIRECT DEBIT', 'E200', '2026-11-05 09:50:00', 'BANK', '');
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, UnmatchedResolution, TraceNumber, Method, ReceivedByID, ReceivedDateTime, SourceCode, BillTypeKey, IsDisputed, CheckNumber, CheckAccountholderName, CheckIssuingBank, CheckwriterID, ReversalCode) VALUES
    (101, 100, 101, '200101', 120.00, 'APPL', '', 'T0101', 'CHECK', 'E100', '2026-11-05 09:10:00', 'MAIL', 100, 1, '1187', 'Jo Smith', 'Second Bank', 'DL-1234', NULL),
    (104, 100, 100, '200100', 200.00, 'ALERT', '', 'T0104', 'CHECK', 'E100', '2026-11-05 09:40:00', 'MAIL', NULL, 0, '3321', 'Ann Ray', 'Third Bank', '', NULL),
    (108, 100, 101, '200101', 55.00, 'REVERS', '', 'T0108', 'CHECK', 'E100', '2026-11-05 10:20:00', 'MAIL', NULL, 0, '2290', 'Jo Smith', 'Second Bank', '', 'NSF');
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, UnmatchedResolution, TraceNumber, Method, ReceivedByID, ReceivedDateTime, SourceCode, CardType, CardNumber, CardholderName, CardAuthorization, CardExpirationDate) VALUES
    (102, 100, 101, '200101', 75.00, 'OAPL', '', 'T0102', 'CREDIT', 'E200', '2026-11-05 09:20:00', 'LOBBY', 'MC', '5500000000000004', 'Jo Smith', 'B10022', '2027-09-30 00:00:00'),
    (103, 100, NULL, '299999', 30.00, 'UNMATC', '', 'T0103', 'DEBIT', 'E100', '2026-11-05 09:30:00', 'BANK', '', '6011000000000012', 'Kim Lee', 'D55012', NULL);
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, UnmatchedResolution, TraceNumber, Method, ReceivedByID, ReceivedDateTime, SourceCode, ResolutionCode, ResolvedByID, ResolvedDateTime, MiscellaneousTypeCode, MiscellaneousReferenceNumber, MiscellaneousIssuedBy) VALUES
    (106, 100, NULL, '277777', 40.00, 'RESOLV', 'RES', 'T0106', 'MISCELLANEOUS', 'E100', '2026-11-05 10:00:00', 'LOBBY', 'VO', 'E200', '2026-11-07 14:00:00', 'MO', 'MO-99812', 'Post Office'),
    (107, 100, 100, '200100', 90.00, 'RESOLV', 'RES', 'T0107', 'CASH', 'E100', '2026-11-05 10:10:00', 'LOBBY', 'WO', 'E200', '2026-11-08 09:00:00', NULL, NULL, NULL),
    (109, 100, 101, '255555', 65.00, 'XFER', 'XFER', 'T0109', 'CASH', 'E100', '2026-11-05 10:30:00', 'LOBBY', NULL, 'E200', '2026-11-06 11:00:00', NULL, NULL, NULL),
    (110, 101, 100, '288888', 35.00, 'XFER', '', 'T0110', 'CASH', 'E100', '2026-11-06 10:40:00', 'LOBBY', NULL, 'E100', '2026-11-06 12:00:00', NULL, NULL, NULL);
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, UnmatchedResolution, TraceNumber, Method, ReceivedByID, ReceivedDateTime, SourceCode, BillTypeKey, PendType, IsDonationIncluded, DonationAmount, CashRegisterTransNumber) VALUES
    (111, 100, 102, '200102', 140.00, 'APPL', '', 'T0111', 'CASH', 'E100', '2026-11-05 10:50:00', 'LOBBY', 101, 'Bankruptcy', 1, 5.00, 150);

INSERT INTO AccountTransaction (AccountTransactionKey, AccountKey, PaymentKey, LineItemKey, TransactionType, TransactionDesignator, Amount, TransactionDateTime) VALUES
    (100, 101, 101, 100, 'PAYMENT', 'APPLIED', 100.00, '2026-11-05 16:00:00'), (101, 101, 102, 100, 'PAYMENT', 'APPLIED', 75.00, '2026-11-05 16:00:00'),
    (102, 101, 105, 100, 'PAYMENT', 'APPLIED', 250.00, '2026-11-05 16:00:00'), (103, 101, 105, NULL, 'PAYMENT', 'CREDIT', 50.00, '2026-11-05 16:00:00'),
    (104, 101, 109, 100, 'PAYMENT', 'APPLIED', 65.00, '2026-11-06 11:00:00'), (105, 102, 111, 102, 'PAYMENT', 'APPLIED', 140.00, '2026-11-05 16:00:00'),
    (106, 101, NULL, 100, 'CHG', '', 100.00, '2026-10-31 00:00:00'), (107, 102, NULL, 102, 'CHG', '', 140.00, '2026-10-31 00:00:00');
INSERT INTO DepositTransaction (DepositTransactionNumber, PaymentKey, LineItemKey, TransactionType, TransactionAmount, TransactionDateTime) VALUES
    (100, 101, 101, 'DEPOSIT', 20.00, '2026-11-05 16:00:00');
INSERT INTO Dispute (DisputeKey, PaymentKey, DisputeCode, DisputeDateTime, AssignedToID, AssignedDateTime) VALUES
    (100, 101, 'BILLERR', '2026-11-10 09:00:00', 'E200', '2026-11-11 10:00:00');

-- Reversal reasons (NSF and NSFB bounced, NSFB waiving the fee), the NSF fee, payments to reverse (501 posted to the
-- account, 502 over-applied) and one to transfer (503).
INSERT INTO PaymentReversalCode (Code, Description, IsNSFType, IsOverrideNSFFee) VALUES
    ('ACCT', 'Applied to the wrong account', 0, 0),
    ('DUP', 'Duplicate payment', 0, 0),
    ('KEY', 'Keyed in error', 0, 0),
    ('NSF', 'Insufficient funds', 1, 0),
    ('NSFB', 'Non-sufficient funds, bank error', 1, 1);

INSERT INTO BillingSetting (Name, Value) VALUES ('NSFFee', '25.00');

INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, UnmatchedResolution) VALUES
    (501, 1, 3, '100003', 90.00, 'APPL', 'T0501', 'CHECK', '2026-11-02 11:00:00', ''),
    (502, 1, 2, '100002', 150.00, 'OAPL', 'T0502', 'CHECK', '2026-11-02 11:05:00', ''),
    (503, 1, NULL, '100030', 35.00, 'UNMATC', 'T0503', 'CASH', '2026-11-02 11:10:00', '');

INSERT INTO AccountTransaction (AccountTransactionKey, AccountKey, PaymentKey, TransactionType, TransactionDesignator, Amount, TransactionDateTime) VALUES
    (501, 3, 501, 'PAYMENT', 'CREDIT', 60.00, '2026-11-03 08:00:00'),
    (502, 3, 501, 'PAYMENT', 'CREDIT', 30.00, '2026-11-03 08:00:00');

-- Payment lookup: batch B300 closed and unposted and B301 voided; bill types (REFUSE inactive), the donation switch,
-- and payments with pending states, donations, check numbers and sources to search on.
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
    (300, 300, 3, '100003', 310.00, 'APPL', 'T0300', 'CHECK', '2026-11-05 11:00:00', 'Batch', 10.00, '5001', 'LOCKBOX', 300),
    (301, 301, 4, '100001', 15.00, 'REVERS', 'T0301', 'CREDIT', '2026-11-06 14:30:00', 'Clean', 0, NULL, 'MAIL', NULL),
    (302, 2, 2, '100002', 99.99, '', 'T0302', 'DEBIT', '2026-11-07 08:45:00', 'Late', 5.00, NULL, 'COUNTER', 301);

-- Receive payment: the right to open it, the back-office batch B0900 and the batch B0901 that
-- posts each payment at once; account 100900 with a bankruptcy hold on a bill line item (and a payment alert long
-- expired), 100901 with a payment alert to confirm and 100902 with the alert that refuses payments.
INSERT INTO UserRight (EmployeeID, RightID) VALUES ('E100', 8480);
INSERT INTO PaymentBatch (BatchKey, BatchNumber, BatchStatus, SourceCode, BackOffice, AutoPost) VALUES
    (900, 'B0900', 'O', 'MAIL', 1, 0),
    (901, 'B0901', 'O', 'COUNTER', 0, 1);
INSERT INTO Account (AccountKey, Number, Status, IsPaymentAlert) VALUES (900, '100900', 'ACTIVE', 0), (901, '100901', 'ACTIVE', 1), (902, '100902', 'ACTIVE', 1);
INSERT INTO Bill (BillKey, BillNumber, AccountKey, BillAmount, DueDate, IsPaid) VALUES (900, 'BL-0900', 900, 50.00, '2026-11-15', 0);
INSERT INTO LineItem (LineItemKey, BillKey, SetupCode, IsPaid) VALUES (900, 900, 'WATER', 0);
INSERT INTO AccountTransaction (AccountTransactionKey, AccountKey, TransactionType, Amount, TransactionDateTime, LineItemKey) VALUES
    (900, 900, 'CHG', 50.00, '2026-10-31 00:00:00', 900);
INSERT INTO LineItemPendingState (LineItemPendingStatesKey, LineItemKey, StateDateTime, Bankruptcy) VALUES (900, 900, '2026-11-01 00:00:00', 900);
INSERT INTO AlertDefinition (Code, Type, Description) VALUES
    ('APAY', 'Payment', 'Payments not accepted'), ('OWNER', 'Payment', 'Ownership in dispute'), ('TAMPER', 'Payment', 'Meter tampering reported');
INSERT INTO AccountAlert (AccountAlertKey, AccountKey, AlertCode, EffectiveDate, ExpireDate) VALUES
    (900, 900, 'TAMPER', '2020-01-01 00:00:00', '2021-01-01 00:00:00'), (901, 901, 'OWNER', '2020-01-01 00:00:00', NULL),
    (902, 902, 'APAY', '2020-01-01 00:00:00', NULL);

-- Keying in a payment batch: an account with a legacy number, one that takes no checks (a supervisor may override),
-- an omitted one that takes no payments, and one whose payments are held for an alert.
INSERT INTO Account (AccountKey, Number, Status, LegacyAccountNumber, IsAcceptChecks, IsAllowCheckOverrides, IsPaymentAlert) VALUES
    (801, '100801', 'ACTIVE', 'L-5501', 1, 0, 0),
    (802, '100802', 'ACTIVE', '', 0, 1, 0),
    (803, '100803', 'OMITTED', '', 1, 0, 0),
    (804, '100804', 'ACTIVE', '', 1, 0, 1);

-- Modify a payment (its sources, miscellaneous types and bill types are the ones above).
INSERT INTO Employee (EmployeeID, FirstName, LastName) VALUES ('E600', 'Lee', 'Cashier');

INSERT INTO DonationSetup (DonationSetupKey, DonationAmount, IsActive) VALUES (601, 5.00, 1);

-- A water bill of account 100001 whose line item is in collections.
INSERT INTO Bill (BillKey, BillNumber, AccountKey, BillTypeKey, DueDate) VALUES (601, 'BL-0601', 4, 300, '2026-10-15');
INSERT INTO LineItem (LineItemKey, BillKey, SetupCode) VALUES (601, 601, 'WATER');
INSERT INTO LineItemPendingState (LineItemPendingStatesKey, LineItemKey, StateDateTime, CollectionsKey) VALUES (601, 601, '2026-10-01 00:00:00', 7);

-- A cash payment, and a card payment of which 50.00 is allocated to bills.
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, PendType,
    SourceCode, ReceivedByID, CardNumber, CardType, CardExpirationDate, CardholderName, CardAuthorization) VALUES
    (601, 2, 4, '100001', 50.00, 'APPL', 'T0601', 'CASH', '2026-11-03 11:00:00', 'PostedPaid', 'COUNTER', 'E100', '', '', NULL, '', ''),
    (602, 2, 2, '100002', 75.00, 'APPL', 'T0602', 'CREDIT', '2026-11-03 11:30:00', 'PostedPaid', 'MAIL', 'E100',
     '4111111111111111', 'VISA', '2029-12-31 00:00:00', 'Ann Payer', 'A1234');

INSERT INTO PaySpecificBill (PaySpecificBillKey, PaymentKey, OriginalPayAllocationAmount, PayOrder) VALUES (601, 602, 30.00, 1), (602, 602, 20.00, 2);
