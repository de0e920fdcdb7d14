/*
 * Tests receiving single payments: the ReceivePayment page, opened from the desktop and for one
 * account, the account payment-alert check, and when Payment.Add posts at once. By default a
 * payment goes into back-office batch B0900, which does not post automatically, or into a batch
 * typed in. A payment in an automatically posting batch is applied at once unless its account has
 * an alert. The Saved query joins amount, status, method, source and receiver for every payment of
 * one account key.
 */
namespace Welririx.Billing.Tests
{
    using Welririx.Core;
    using Welririx.Core.Data;
    using Xunit;

    [Collection(Repo.Serial)]
    public class ReceivePaymentTests
    {
        /// <summary>
        /// An unposted payment shows as an empty status between colons, as in 25::CASH.
        /// </summary>
        private const string Saved = "SELECT GROUP_CONCAT(Amount || ':' || Status || ':' || Method || ':' || SourceCode || ':' || ReceivedByID, '|') FROM Payment WHERE AccountKey = @p0";

        [Fact]
        public void ReceivesPaymentsFromTheDesktopAndForOneAccount()
        {
            using (var app = new RunningApp())
            {
                // Opened with no argument, the page starts on back-office batch B0900 with source
                // MAIL.
                app.Open("Welririx.Billing.ReceivePaymentApplet", "");
                Assert.StartsWith("/ReceivePayment.aspx", app.Url);
                Assert.Equal("B0900", app.Value("ebBatchNumber"));
                Assert.Equal("MAIL", app.Value("ebSource"));
                app.Post("OnPaymentMethodSelectionChange", "ddPaymentMethod", "CASH");
                // DefaultSaveRule saves. A refused save keeps the fields, while a successful one
                // clears the account number but keeps the batch.
                app.Post("DefaultSaveRule", "ebAccountNumber", "100900", "ebAmount", "");
                Assert.Contains("Amount is required.", app.Html);
                app.Post("DefaultSaveRule", "ebAmount", "25.00", "ebSource", "NOPE");
                Assert.Contains("There is no payment source NOPE.", app.Html);
                app.Post("DefaultSaveRule", "ebSource", "MAIL");
                Assert.Contains("The payment is received.", app.Html);
                Assert.Equal("", app.Value("ebAccountNumber"));
                Assert.Equal("B0900", app.Value("ebBatchNumber"));

                // Account 100901's alert only asks, and Yes receives the payment anyway.
                app.Post("DefaultSaveRule", "ebAccountNumber", "100901", "ebAmount", "30.00");
                Assert.Contains("Account 100901 has payment alerts: Ownership in dispute. Receive the payment anyway?", app.Html);
                app.Post("MessageBox", "__wxArg", "Yes");
                Assert.Equal("", app.Value("ebAccountNumber"));
                // Typing batch B0901 switches the source to COUNTER, and a payment there is
                // received and posted, so the row for 40 is APPL while the B0900 row for 25 has no
                // status.
                app.Post("OnPaymentBatchTextChange", "ebBatchNumber", "B0901");
                Assert.Equal("COUNTER", app.Value("ebSource"));
                app.Post("DefaultSaveRule", "ebAccountNumber", "100900", "ebAmount", "40.00");
                Assert.Contains("The payment is received and posted.", app.Html);
                Assert.Equal("25::CASH:MAIL:E100|40:APPL:CASH:COUNTER:E100", app.Scalar(Saved, 900));
                app.Post("OnAccountNumberTextChanged", "ebAccountNumber", "100200");
                // Allocating 45.00 to bill 201 and then lowering the amount to 10.00 is refused,
                // and no 10 payment is stored; Clear then empties the batch number as well.
                app.Post("OnClickManageToSpecificBills", "ebAmount", "60.00");
                app.Post("OnClickStaticNodes", "__wxSource", "trPayToSpecificBill", "__wxArg", "BILLEDDEBITS");
                app.Post("OnSavePaymentToSpecificBill", "trPayToSpecificBill_s_BILLNODE_201", "1");
                app.Post("OnSavePaymentToSpecificBill");
                app.Post("DefaultSaveRule", "ebAmount", "10.00");
                Assert.Contains("The amount allocated, 45.00, is more than the payment amount, 10.00.", app.Html);
                Assert.Equal(0L, app.Scalar("SELECT COUNT(*) FROM Payment WHERE AccountKey = 200 AND Amount = 10"));
                app.Post("Clear");
                Assert.Equal("", app.Value("ebBatchNumber"));

                // Opened with account key 901, the account is fixed: there is no account pop-up,
                // and the number stays after each save, so several payments can be received in a
                // row.
                app.Open("Welririx.Billing.ReceivePaymentApplet", "901");
                Assert.Equal("100901", app.Value("ebAccountNumber"));
                Assert.DoesNotContain("ebAccountNumber_popup", app.Html);
                app.Post("DefaultSaveRule", "ebAmount", "12.00", "ddPaymentMethod", "CASH");
                app.Post("DefaultSaveRule", "ebAmount", "13.00");
                Assert.Equal("100901", app.Value("ebAccountNumber"));
                Assert.Equal("30::CASH:MAIL:E100|12::CASH:MAIL:E100|13::CASH:MAIL:E100", app.Scalar(Saved, 901));
            }
        }

        [Fact]
        public void ChecksThePaymentAlertsOfTheAccount()
        {
            Repo.FreshDatabase();
            // 100900 has no payment alert; 100901's alert asks and 100902's refuses, each with its
            // own code, and the refusal's description names the alert.
            Assert.True(new Account { Number = "100900" }.ValidateAPAYAlertOnAccount().IsSuccess);
            Result ask = new Account { Number = "100901" }.ValidateAPAYAlertOnAccount();
            Assert.False(ask.IsSuccess);
            Assert.Equal(0x4355eb, ask.Code);
            Result refused = new Account { Number = "100902" }.ValidateAPAYAlertOnAccount();
            Assert.Equal(0x4355ea, refused.Code);
            Assert.Equal("Account 100902 takes no payments: Payments not accepted.", refused.Description);
        }

        [Fact]
        public void PostsAPaymentAtOnceOnlyInABatchThatPostsAutomatically()
        {
            Repo.FreshDatabase();
            IPaymentBatch backOffice;
            // GetBackOfficeBatch gives B0900, which does not post automatically, so its payment
            // keeps an empty status. Batch 901 posts at once and stays open, and account 901's
            // payment there is held as ALERT.
            Assert.True(new PaymentBatch().GetBackOfficeBatch(out backOffice).IsSuccess);
            Assert.Equal("B0900", backOffice.Number);
            Assert.False(backOffice.IsAutoPost);

            Assert.Equal("", Status(Receive(900, backOffice.BatchKey, 10m)));
            Payment posted = Receive(900, 901, 20m);
            Assert.Equal("APPL", Status(posted));
            Assert.True(posted.PaymentBatch.IsPaymentBatchOpen);
            Payment alerted = Receive(901, 901, 30m);
            Assert.Equal("ALERT", Status(alerted));
        }

        /// <summary>
        /// Loads the account and the batch by key, then adds a cash payment; Add must succeed, and
        /// for account key 901 its code must be AccountIsAlert.
        /// </summary>
        private static Payment Receive(int p_iAccountKey, int p_iBatchKey, decimal p_dAmount)
        {
            var payment = new Payment { Amount = p_dAmount, Method = "CASH" };
            payment.Account.AccountKey = p_iAccountKey;
            payment.Account.LoadByKey();
            payment.PaymentBatch.BatchKey = p_iBatchKey;
            payment.PaymentBatch.LoadByKey();
            Result result = payment.Add();
            Assert.True(result.IsSuccess);
            if (p_iAccountKey == 901) Assert.Equal((long)ResultCodes.AccountIsAlert, result.Code);
            return payment;
        }

        /// <summary>
        /// Reads the stored Status back by payment key as a string; the unposted back-office
        /// payment compares equal to the empty string.
        /// </summary>
        private static string Status(Payment p_objPayment)
        {
            return Converter.CastToString(Database.Scalar("SELECT Status FROM Payment WHERE PaymentKey = @p0", p_objPayment.PaymentKey));
        }
    }
}
