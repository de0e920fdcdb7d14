/*
 * Tests reversing applied payments. Plain reversals go through ReversePaymentApplet, and NSF
 * reversals go through that applet with its flag set or through ReverseNSFPaymentApplet. Direct
 * Payment calls cover the refusals. In the applet tests the reversal reason comes from a popup
 * search grid and is picked by row index. Entries then reads back which reversal and fee
 * transactions were written.
 */
namespace Welririx.Billing.Tests
{
    using Welririx.Core;
    using Welririx.Core.Data;
    using Xunit;

    [Collection(Repo.Serial)]
    public class ReversePaymentTests
    {
        /// <summary>
        /// Name posted with a row index to OnSearchSelect to pick a row from the reason popup's
        /// grid.
        /// </summary>
        private const string Grid = "uccSearch_view_grdSearch";
        private const string Entries = "SELECT group_concat(TransactionType || ' ' || Amount, '|') FROM AccountTransaction WHERE PaymentKey = @p0 AND TransactionType <> 'PAYMENT'";

        [Fact]
        public void ReversesAnAppliedPaymentFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                // The argument is the payment key and a flag; with false the list offers DUP,
                // while the true case below shows the NSF title and hides DUP.
                app.Open("Welririx.Billing.ReversePaymentApplet", "501,false");
                Assert.Equal("APPL", app.Value("ebStatus"));
                // Reversing before a reason is picked only shows the message.
                app.Post("OnClickReversePayment");
                Assert.Contains("Pick a reversal reason.", app.Html);

                app.Post("OnPaymentReversalReasonPopup");
                Assert.Contains("<td>NSF</td>", app.Html);
                app.Post("OnSearchSelect", Grid, "1");
                Assert.Equal("DUP", app.Value("ebReversalCode"));
                app.Post("OnClickReversePayment");
                Assert.Contains("ReversePaymentApplet closed with no values. The payment was reversed.", app.Html);
                Assert.Equal("REVERS|DUP", app.Scalar("SELECT Status || '|' || ReversalCode FROM Payment WHERE PaymentKey = 501"));
                // Payment 501 gets two negative PAYREV entries, -60 and -30.
                Assert.Equal("PAYREV -60|PAYREV -30", app.Scalar(Entries, 501));
            }
        }

        [Fact]
        public void ReversesAnNSFPaymentWithTheFeeAsTheViewerAsks()
        {
            using (var app = new RunningApp())
            {
                app.Open("Welririx.Billing.ReversePaymentApplet", "502,true");
                Assert.Contains("Reverse NSF Payment", app.Html);
                app.Post("OnPaymentReversalReasonPopup");
                Assert.DoesNotContain("<td>DUP</td>", app.Html);
                app.Post("OnSearchSelect", Grid, "0");
                app.Post("OnClickReversePayment");
                Assert.Contains("ReversePaymentApplet closed with no values. The payment was reversed.", app.Html);
                Assert.Equal("REVERS|NSF", app.Scalar("SELECT Status || '|' || ReversalCode FROM Payment WHERE PaymentKey = 502"));
                // This NSF reversal writes NSFREV -150 plus an NSFFEE of 25.
                Assert.Equal("NSFREV -150|NSFFEE 25", app.Scalar(Entries, 502));
            }
        }

        [Fact]
        public void ReversesAsNSFFromTheReverseNSFWindowWithTheFeeWaived()
        {
            using (var app = new RunningApp())
            {
                // Here the argument is just the key; picking row 1, NSFB, comes back with
                // chkWaiveNSF "true", and only NSFREV -80.5 is written, with no fee row.
                app.Open("Welririx.Billing.ReverseNSFPaymentApplet", "2");
                app.Post("OnPaymentReversalReasonPopup");
                app.Post("OnSearchSelect", Grid, "1");
                Assert.Equal("NSFB", app.Value("ebReversalCode"));
                Assert.Equal("true", app.Value("chkWaiveNSF"));
                app.Post("OnClickReverseNSFPayment");
                Assert.Contains("ReverseNSFPaymentApplet closed with no values. The payment was reversed.", app.Html);
                Assert.Equal("REVERS|NSFB", app.Scalar("SELECT Status || '|' || ReversalCode FROM Payment WHERE PaymentKey = 2"));
                Assert.Equal("NSFREV -80.5", app.Scalar(Entries, 2));
            }
        }

        [Fact]
        public void ReversesOnlyAppliedPaymentsAndChargesTheNSFFeeUnlessWaived()
        {
            Repo.FreshDatabase();
            var unmatched = new Payment { PaymentKey = 3 };
            unmatched.LoadByKey();
            // Payment 3 is unmatched, so reversal gives NOTReversible.
            Assert.Equal(Payment.ResultCodes.NOTReversible, unmatched.ReversePayment(NullDefault.DateTimeDefault).Code);

            var payment = new Payment { PaymentKey = 1 };
            payment.LoadByKey();
            // With no code and IsNSFReversal false the result is UNKNOWNReversalReason. With the
            // flag true but no code it is MORETHANOneNSFReason. Code DUP gives
            // UNKNOWNReversalReason again.
            Assert.Equal(Payment.ResultCodes.UNKNOWNReversalReason, payment.ReverseNSFPayment(NullDefault.DateTimeDefault, true).Code);
            payment.IsNSFReversal = true;
            Assert.Equal(Payment.ResultCodes.MORETHANOneNSFReason, payment.ReverseNSFPayment(NullDefault.DateTimeDefault, true).Code);
            payment.PaymentReversalCode.Code = "DUP";
            Assert.Equal(Payment.ResultCodes.UNKNOWNReversalReason, payment.ReverseNSFPayment(NullDefault.DateTimeDefault, true).Code);

            // After NSFB is deleted, a blank code leads to ReversalCode NSF below. Emptying
            // BillingSetting makes the call with false fail with NONSFFeeSetup.
            Database.Execute("DELETE FROM PaymentReversalCode WHERE Code = @p0", "NSFB");
            Database.Execute("DELETE FROM BillingSetting");
            payment.PaymentReversalCode.Code = "";
            Assert.Equal(Payment.ResultCodes.NONSFFeeSetup, payment.ReverseNSFPayment(NullDefault.DateTimeDefault, false).Code);
            // Zero transactions shows that the failed call wrote nothing.
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM AccountTransaction WHERE PaymentKey = 1"));

            Assert.True(payment.ReverseNSFPayment(NullDefault.DateTimeDefault, true).IsSuccess);
            // Entries is nested as a subquery, and its @p0 shares the value 1.
            Assert.Equal("REVERS|NSF|NSFREV -125", Database.Scalar("SELECT Status || '|' || ReversalCode || '|' || (" + Entries + ") FROM Payment WHERE PaymentKey = @p0", 1));
            // Status is now REVERS, so a second reversal gives NOTReversible.
            Assert.Equal(Payment.ResultCodes.NOTReversible, payment.ReverseNSFPayment(NullDefault.DateTimeDefault, true).Code);

            // A payment posted partly to the account and partly as a deposit: both parts are negated, and nothing else.
            var deposited = new Payment { PaymentKey = 101 };
            deposited.LoadByKey();
            Assert.True(deposited.ReversePayment(NullDefault.DateTimeDefault).IsSuccess);
            Assert.Equal("PAYREV -100", Database.Scalar(Entries, 101));
            // DepositTransaction keeps the original DEPOSIT 20 row beside its PAYREV -20; its
            // amount column is TransactionAmount.
            Assert.Equal("DEPOSIT 20|PAYREV -20", Database.Scalar("SELECT group_concat(TransactionType || ' ' || TransactionAmount, '|') FROM DepositTransaction WHERE PaymentKey = @p0", 101));
        }
    }
}
