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

INSERT INTO Bill (BillKey, AccountKey, BillAmount, DueDate, IsPaid) VALUES
    (200, 200, 60.00, '2026-08-15', 1),
    (201, 200, 45.00, '2026-09-15', 0),
    (202, 200, 80.00, '2026-10-15', 0),
    (203, 200, 65.00, '2026-11-15', 0);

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

INSERT INTO AccountTransaction (AccountTransactionKey, AccountKey, TransactionNumber, TransactionType, Amount, TransactionDateTime, LineItemKey, ChargeKey) VALUES
    (200, 200, 'AT200', 'CHG', 60.00, '2026-07-31 00:00:00', 200, NULL),
    (201, 200, 'AT201', 'CHG', 40.00, '2026-08-31 00:00:00', 201, NULL),
    (202, 200, 'AT202', 'CHG', 5.00, '2026-08-31 00:00:00', 202, 200),
    (203, 200, 'AT203', 'CHG', 45.00, '2026-09-30 00:00:00', 203, NULL),
    (204, 200, 'AT204', 'CHG', 25.00, '2026-09-30 00:00:00', 204, NULL),
    (205, 200, 'AT205', 'CHG', 10.00, '2026-09-30 00:00:00', 205, 201),
    (206, 200, 'AT206', 'CHG', 42.00, '2026-10-31 00:00:00', 206, NULL),
    (207, 200, 'AT207', 'CHG', 23.00, '2026-10-31 00:00:00', 207, NULL),
    (208, 200, 'AT208', 'CHG', 12.00, '2026-11-05 00:00:00', NULL, 202),
    (209, 200, 'AT209', 'CHG', 7.50, '2026-11-06 00:00:00', NULL, 203),
    (210, 200, 'AT210', 'CHG', 2.50, '2026-11-07 00:00:00', NULL, 204),
    (211, 200, 'AT211', 'DISC', -5.00, '2026-11-08 00:00:00', NULL, 205);

INSERT INTO LineItemPendingState (LineItemPendingStatesKey, LineItemKey, StateDateTime, DisputeKey, Bankruptcy) VALUES
    (200, 203, '2026-10-20 00:00:00', 200, 0),
    (201, 207, '2026-11-01 00:00:00', 0, 200),
    (202, 207, '2026-11-10 00:00:00', 0, 0);

INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, UnmatchedResolution) VALUES
    (200, 1, 200, '100200', 100.00, 'APPL', 'T0200', 'CHECK', '2026-11-20 10:00:00', '');

INSERT INTO PaySpecificBill (PaySpecificBillKey, PaymentKey, BillKey, LineItemKey, OriginalPayAllocationAmount, PayOrder) VALUES
    (200, 200, 203, 206, 30.00, 1);

INSERT INTO FeatureSwitch (SwitchType, IsActivated) VALUES ('ShowDonation', 1);

-- Receive payment: the right to open it, the donation switch, the back-office batch B0900 and the batch B0901 that
-- posts each payment at once; account 100900 with a bankruptcy hold on a bill line item (and a payment alert long
-- expired), 100901 with a payment alert to confirm and 100902 with the alert that refuses payments.
INSERT INTO UserRight (EmployeeID, RightID) VALUES ('E100', 8480);
INSERT INTO FeatureSwitch (SwitchType, IsActivated) VALUES ('DonationEnabled', 1);
INSERT INTO PaymentBatch (BatchKey, BatchNumber, BatchStatus, SourceCode, BackOffice, AutoPost) VALUES
    (900, 'B0900', 'O', 'MAIL', 1, 0),
    (901, 'B0901', 'O', 'COUNTER', 0, 1);
INSERT INTO Account (AccountKey, Number, Status, IsPaymentAlert) VALUES (900, '100900', 'ACTIVE', 0), (901, '100901', 'ACTIVE', 1), (902, '100902', 'ACTIVE', 1);
INSERT INTO Bill (BillKey, AccountKey, BillAmount, DueDate, IsPaid) VALUES (900, 900, 50.00, '2026-11-15', 0);
INSERT INTO LineItem (LineItemKey, BillKey, SetupCode, IsPaid) VALUES (900, 900, 'WATER', 0);
INSERT INTO AccountTransaction (AccountTransactionKey, AccountKey, TransactionNumber, TransactionType, Amount, TransactionDateTime, LineItemKey) VALUES
    (900, 900, 'AT900', 'CHG', 50.00, '2026-10-31 00:00:00', 900);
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

INSERT INTO FeatureSwitch (SwitchType, IsActivated) VALUES ('Donation', 1);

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
INSERT INTO Bill (BillKey, AccountKey, BillTypeKey, DueDate) VALUES (601, 1, 601, '2026-10-15');
INSERT INTO LineItem (LineItemKey, BillKey, SetupCode) VALUES (601, 601, 'WATER');
INSERT INTO LineItemPendingState (LineItemPendingStatesKey, LineItemKey, StateDateTime, CollectionsKey) VALUES (601, 601, '2026-10-01 00:00:00', 7);

-- A cash payment, and a card payment of which 50.00 is allocated to bills.
INSERT INTO Payment (PaymentKey, BatchKey, AccountKey, AccountNumber, Amount, Status, TraceNumber, Method, ReceivedDateTime, PendType,
    SourceCode, ReceivedByID, CardNumber, CardType, CardExpirationDate, CardholderName, CardAuthorization) VALUES
    (601, 2, 1, '100001', 50.00, 'APPL', 'T0601', 'CASH', '2026-11-03 11:00:00', 'PostedPaid', 'COUNTER', 'E100', '', '', NULL, '', ''),
    (602, 2, 2, '100002', 75.00, 'APPL', 'T0602', 'CREDIT', '2026-11-03 11:30:00', 'PostedPaid', 'MAIL', 'E100',
     '4111111111111111', 'VISA', '2029-12-31 00:00:00', 'Ann Payer', 'A1234');

INSERT INTO PaySpecificBill (PaySpecificBillKey, PaymentKey, OriginalPayAllocationAmount, PayOrder) VALUES (601, 602, 30.00, 1), (602, 602, 20.00, 2);
