/*
 * Tests the process payments wizard, which opens a batch, keys payments into it, reviews them and
 * posts them. It is driven through RunningApp pages and also through PaymentBatch, Payment,
 * PaymentCollection and Account directly. The desktop test walks the pages in order: batch
 * details, add payment, review and final. Review moves on only once the batch control count and
 * amount match the keyed payments. The direct tests show that Add reports unmatched and alerted
 * accounts as successes with their own Result.Code, how Post changes payment statuses, and how
 * accounts are found by legacy number.
 */
namespace Welririx.Billing.Tests
{
    using System;
    using System.Linq;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Xunit;

    [Collection(Repo.Serial)]
    public class ProcessPaymentsTests
    {
        /// <summary>
        /// Prefix of the payment method subcontrol's field names, such as the check number, card
        /// number, expiry date and misc type.
        /// </summary>
        private const string Method = "uccPaymentMethod_view_";

        [Fact]
        public void KeysInAndPostsAPaymentBatchFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                // box answers the open message box; account selects a payment method first and
                // then enters an account number.
                Action<string> box = reply => app.Post("MessageBox", "__wxArg", reply);
                Action<string, string> account = (number, method) =>
                {
                    app.Post("OnAddPaymentSwapPaymentMethod", "ddbPaymentMethod", method);
                    app.Post("OnAccountNumberChange", "ebAccountNo", number);
                };
                app.Open("Welririx.Billing.ProcessPaymentsApplet", "");
                // An empty source is refused; with COUNTER, a count of 4 and an amount of 140, the
                // wizard moves to the add-payment page and assigns the next batch number, B2003 in
                // the seeded data.
                app.Post("OnClickPaymentBatchNext", "ebSource", "");
                Assert.Contains("Source is required.", app.Html);
                app.Post("OnClickPaymentBatchNext", "ebSource", "COUNTER", "ebBatchCount", "4", "ebBatchAmount", "140");
                Assert.StartsWith("/ProcessPaymentsAddPayment.aspx", app.Url);
                string batch = app.Value("ebBatchNo");
                Assert.Equal("B2003", batch);

                // Account 100803 cannot take payments, so the add is refused.
                account("100803", "CASH");
                app.Post("OnClickAddPayment", "ebAmount", "10");
                Assert.Contains("the account cannot take payments", app.Html);
                box("Ok");
                account("100801", "CASH");
                // 25.02 is refused as cash and 25.00 is named as the nearest amount; once the
                // donation box adds 5.00, the amount 25 is added.
                app.Post("OnClickAddPayment", "ebAmount", "25.02");
                Assert.Contains("the nearest such amount is 25.00.", app.Html);
                app.Post("OnIncludeDonationCheckChange", "includeDonation", "true");
                Assert.Equal("5.00", app.Value("donationAmount"));
                app.Post("OnClickAddPayment", "ebAmount", "25");
                account("100802", "CHECK");
                // Account 100802 refuses checks but allows overrides; the page reports the
                // override as not approved, and the 40 check is not counted.
                app.Post("OnClickAddPayment", "ebAmount", "40", Method + "ebCheckNumber", "1001");
                Assert.Contains("Account 100802 does not accept checks; a supervisor must approve this one. Not approved.", app.Html);

                account("100200", "CHECK");
                // The 60 check for 100200 is split over bills: opening the BILLEDDEBITS node,
                // ticking bill 201 and saving twice shows a 5.00 row; after posting, bill 201
                // holds allocations of 40 and 5.
                app.Post("OnClickManageToSpecificBills", "ebAmount", "60", Method + "ebCheckNumber", "1002");
                app.Post("OnClickStaticNodes", "__wxSource", "trPayToSpecificBill", "__wxArg", "BILLEDDEBITS");
                app.Post("OnSavePaymentToSpecificBill", "trPayToSpecificBill_s_BILLNODE_201", "1");
                app.Post("OnSavePaymentToSpecificBill");
                Assert.Contains("<td>5.00</td>", app.Html);
                app.Post("OnClickAddPayment");

                account("100804", "CREDIT");
                // The 30 card payment for 100804 is first refused for its card number, then added
                // with a warning about the account's payment alert; it later posts as ALERT.
                app.Post("OnClickAddPayment", "ebAmount", "30", Method + "ebCreditCardNumber", "4111111111111112", Method + "ebExpirationDate", "12/29");
                Assert.Contains("The credit card number is not valid.", app.Html);
                box("Ok");
                app.Post("OnClickAddPayment", Method + "ebCreditCardNumber", "4111111111111111");
                Assert.Contains("Its account has a payment alert", app.Html);
                box("Ok");
                // An account number with no account is warned about but kept, and the MO payment
                // of 15 is added as unmatched.
                account("777777", "MISCELLANEOUS");
                Assert.Contains("Unmatched Account Number: No account has this number.", app.Html);
                box("Ok");
                app.Post("OnClickAddPayment", "ebAmount", "15", Method + "ebMiscType", "MO");
                Assert.Contains("The payment was added as unmatched", app.Html);
                box("Ok");

                // Leaving the add page with an account number still typed asks first: No stays on
                // the page, and Yes moves to review with 4 payments totalling 25 + 60 + 30 + 15 =
                // 130.
                app.Post("OnClickAddPaymentNext", "ebAccountNo", "100801");
                box("No");
                Assert.StartsWith("/ProcessPaymentsAddPayment.aspx", app.Url);
                app.Post("OnClickAddPaymentNext");
                box("Yes");
                Assert.Equal("4|130", app.Value("ebTotalPayCount") + "|" + app.Value("ebTotalPayAmount"));
                string unmatched = Convert.ToString(app.Scalar("SELECT PaymentKey FROM Payment WHERE AccountNumber = '777777'"));
                // The grid's edit event takes the payment key as __wxArg; moving the payment to
                // 100803 is refused on the edit page, and moving it back at 35 brings the totals
                // to 4 and 140.
                app.Post("OnClickPaymentEdit", "__wxSource", "grdPayments", "__wxArg", Convert.ToString(app.Scalar("SELECT PaymentKey FROM Payment WHERE AccountKey = 801")));
                app.Post("OnAccountNumberChange", "ebAccountNo", "100803");
                app.Post("OnClickEditPaymentSave");
                Assert.StartsWith("/ProcessPaymentsEditPayment.aspx", app.Url);
                box("Ok");
                app.Post("OnAccountNumberChange", "ebAccountNo", "100801");
                app.Post("OnClickEditPaymentSave", "ebAmount", "35");
                Assert.Equal("4|140", app.Value("ebTotalPayCount") + "|" + app.Value("ebTotalPayAmount"));
                Assert.Contains("<td>777777</td>", app.Html);
                // Deleting the unmatched payment leaves 3 payments totalling 125 against a batch
                // of 4 and 140, so review refuses to go on until the batch details are changed to
                // match.
                app.Post("OnClickPaymentDelete", "__wxSource", "grdPayments", "__wxArg", unmatched);
                Assert.DoesNotContain("<td>777777</td>", app.Html);
                app.Post("OnClickPaymentReviewNext");
                Assert.Contains("differs from the batch", app.Html);
                box("Ok");
                app.Post("OnClickPaymentReviewPrevious");
                app.Post("OnClickAddPaymentPrevious");
                app.Post("OnClickPaymentBatchNext", "ebBatchCount", "3", "ebBatchAmount", "125");
                app.Post("OnClickAddPaymentNext");
                app.Post("OnClickPaymentReviewNext");
                Assert.StartsWith("/ProcessPaymentsFinal.aspx", app.Url);

                // Close asks whether to leave; after No, posting now returns to the desktop with
                // the batch closed and posted.
                app.Post("OnClickClose");
                Assert.Contains("Payment Batch # " + batch + ".  Do you want to close Process Payments?", app.Html);
                box("No");
                app.Post("OnClickFinalSave", "rbPostBatch", "POSTNOW");
                Assert.StartsWith("/Desktop.aspx", app.Url);
                object batchKey = app.Scalar("SELECT BatchKey FROM PaymentBatch WHERE BatchNumber = @p0", batch);
                Assert.Equal("C|Y", app.Scalar("SELECT BatchStatus || '|' || PostStatus FROM PaymentBatch WHERE BatchNumber = @p0", batch));
                // For each payment in key order: account, status, method and amount less donation;
                // 801 shows 30 because its 35 includes the 5.00 donation.
                Assert.Equal("801:APPL:CASH:30|200:APPL:CHECK:60|804:ALERT:CREDIT:30", app.Scalar("SELECT GROUP_CONCAT(AccountKey || ':' || Status || ':' || Method"
                    + " || ':' || (Amount - DonationAmount), '|') FROM (SELECT * FROM Payment WHERE BatchKey = @p0 ORDER BY PaymentKey)", batchKey));
                Assert.Equal("201:40|201:5", app.Scalar("SELECT GROUP_CONCAT(BillKey || ':' || OriginalPayAllocationAmount, '|') FROM PaySpecificBill p"
                    + " JOIN Payment y ON y.PaymentKey = p.PaymentKey WHERE y.AccountKey = 200 AND y.BatchKey = @p0", batchKey));
            }
        }

        [Fact]
        public void KeysPaymentsIntoABatchAndPostsIt()
        {
            Repo.FreshDatabase();
            // Add refuses an unknown source code with UNKNOWNSource; with MAIL it saves and
            // numbers the batch B2003.
            var batch = new PaymentBatch { Description = "Counter", ControlCount = 3, ControlAmount = 60m };
            batch.Source.Code = "NOPE";
            Assert.Equal(Payment.ResultCodes.UNKNOWNSource, batch.Add().Code);
            batch.Source.Code = "MAIL";
            Assert.True(batch.Add().IsSuccess);
            Assert.Equal("B2003", batch.Number);

            // add keys a cash payment with a 1 donation. If the account number loads no account,
            // the number is stored on the payment and the account key is set to 1.
            Func<string, decimal, Result> add = (number, amount) =>
            {
                var p = new Payment { Amount = amount, DonationAmount = 1m, Method = "CASH" };
                p.PaymentBatch.BatchKey = batch.BatchKey;
                p.Account.Number = number;
                if (p.Account.LoadByID().IsNoDataFound) { p.AccountNumber = number; p.Account.AccountKey = 1; }
                return p.Add();
            };
            // All three adds succeed, but Add returns AccountNotFound for the unknown number and
            // AccountIsAlert for 100804 as its code.
            Result matched = add("100801", 10m), unmatched = add("777777", 20m), alerted = add("100804", 30m);
            Assert.True(matched.IsSuccess && unmatched.IsSuccess && alerted.IsSuccess);
            Assert.Equal(0, matched.Code);
            Assert.Equal((long)ResultCodes.AccountNotFound, unmatched.Code);
            Assert.Equal((long)ResultCodes.AccountIsAlert, alerted.Code);

            // Loading the batch's payments gives a total of 10 + 20 + 30 = 60 and a count of 3;
            // before posting, only the unmatched payment has a status.
            var payments = new PaymentCollection { PaymentBatch = batch.BatchKey };
            ((IComponent)payments).Load();
            double total = 0;
            int count = 0;
            payments.GetTotalAmount(ref total);
            payments.GetPaymentCount(ref count);
            Assert.Equal(60d, total);
            Assert.Equal(3, count);
            Assert.Equal("100801:,777777:UNMATC,100804:", string.Join(",", payments.Cast<Payment>().Select(p => p.AccountNumber + ":" + p.Status)));

            // Post on an unsaved batch returns NOTSaved. On the real batch, Post applies 100801
            // and writes its PAYMENT transaction as 9, the 10 less its 1 donation.
            Assert.Equal(PaymentBatch.ResultCodes.NOTSaved, new PaymentBatch().Post(NullDefault.DateTimeDefault).Code);
            Assert.True(batch.Post(new DateTime(2026, 12, 1)).IsSuccess);
            Assert.Equal("APPL,UNMATC,ALERT", string.Join(",", Database.Query("SELECT Status FROM Payment WHERE BatchKey = @p0 ORDER BY PaymentKey", batch.BatchKey).Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
            Assert.Equal("801:9", Database.Query("SELECT AccountKey || ':' || Amount FROM AccountTransaction WHERE TransactionType = 'PAYMENT' ORDER BY AccountTransactionKey DESC").Rows[0][0]);
            // A reloaded batch shows status C, posted Y and the posting date, and a second Post
            // returns ALREADYPosted.
            var stored = new PaymentBatch { BatchKey = batch.BatchKey };
            stored.LoadByKey();
            Assert.Equal("C|Y|2026-12-01", stored.BatchStatusCode + "|" + stored.PostStatus + "|" + stored.PostedDateTime.ToString("yyyy-MM-dd"));
            Assert.Equal(PaymentBatch.ResultCodes.ALREADYPosted, stored.Post(NullDefault.DateTimeDefault).Code);
        }

        [Fact]
        public void FindsAccountsByLegacyNumberAndKnowsWhatTheyTake()
        {
            Repo.FreshDatabase();
            var account = new Account();
            // The single operative asks for Account.LegacyAccountNumber equal to L-5501, which
            // loads account 100801.
            var ops = new DBOperativeCollection { new IDOperativeByCommonID("Billing", "Account.LegacyAccountNumber", ComparisonOperator.Equal, "L-5501") };
            Assert.True(account.Load(ops).IsSuccess);
            Assert.Equal("100801", account.Number);
            Assert.True(account.CanAcceptPayment && account.IsAcceptChecks);
            // A legacy number with no match gives IsNoDataFound and leaves AccountKey at 0.
            ops[0] = new IDOperativeByCommonID("Billing", "Account.LegacyAccountNumber", ComparisonOperator.Equal, "L-0000");
            Assert.True(account.Load(ops).IsNoDataFound);
            Assert.Equal(0, account.AccountKey);

            // LoadByID loads by Number: 100802 refuses checks but allows overrides, and 100803
            // cannot take payments.
            account.Number = "100802";
            account.LoadByID();
            Assert.True(!account.IsAcceptChecks && account.IsAllowCheckOverrides);
            account.Number = "100803";
            account.LoadByID();
            Assert.False(account.CanAcceptPayment);
        }
    }
}
