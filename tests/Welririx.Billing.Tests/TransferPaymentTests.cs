/*
 * Tests transferring an unmatched payment to another account. One test uses the desktop applet,
 * which checks the target number and offers a search for partial numbers. The other calls
 * Payment.TransferUnMatchedPayment directly over a fresh database. Each refusal leaves the payment
 * UNMATC.
 */
namespace Welririx.Billing.Tests
{
    using Welririx.Core;
    using Xunit;

    [Collection(Repo.Serial)]
    public class TransferPaymentTests
    {
        [Fact]
        public void TransfersAnUnmatchedPaymentFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                // Payment 503 opens with its current account 100030 and E100 filled in as the
                // transferring employee.
                app.Open("Welririx.Billing.TransferPaymentApplet", "503");
                Assert.StartsWith("/TransferPayment.aspx", app.Url);
                Assert.Equal("100030", app.Value("ebFromAccountNumber"));
                Assert.Equal("E100", app.Value("ebTransferBy"));

                // A blank number and an unknown number are each refused, and the stored status
                // stays UNMATC.
                app.Post("OnClickTransferPayment", "ebToAccountNumber", "");
                Assert.Contains("To Account # is required.", app.Html);
                app.Post("OnClickTransferPayment", "ebToAccountNumber", "777777");
                Assert.Contains("There is no account with this number.", app.Html);
                Assert.Equal("UNMATC", app.Scalar("SELECT Status FROM Payment WHERE PaymentKey = 503"));

                // The partial number "1000" leads to Search.aspx, and picking row 0 returns
                // account 100002 to the field.
                app.Post("OnAccountNumberChange", "ebToAccountNumber", "1000");
                Assert.StartsWith("/Search.aspx", app.Url);
                app.Post("OnSearchSelect", "uccSearch_view_grdSearch", "0");
                Assert.Equal("100002", app.Value("ebToAccountNumber"));

                // The transfer sets Status and UnmatchedResolution to XFER, AccountKey to 2 and
                // ResolvedByID to E100. ResolvedDateTime IS NOT NULL yields 1 because the time is
                // not fixed.
                app.Post("OnClickTransferPayment");
                Assert.Contains("TransferPaymentApplet closed with True, Save", app.Html);
                Assert.Equal("XFER|XFER|2|E100|1", app.Scalar("SELECT Status || '|' || UnmatchedResolution || '|' || AccountKey || '|' || ResolvedByID"
                    + " || '|' || (ResolvedDateTime IS NOT NULL) FROM Payment WHERE PaymentKey = 503"));
            }
        }

        [Fact]
        public void TransfersOnlyAnUnmatchedPaymentToAWholeKnownAccountNumber()
        {
            Repo.FreshDatabase();
            var applied = new Payment { PaymentKey = 1 };
            applied.LoadByKey();
            applied.Account.Number = "100002";
            applied.ResolvedBy.EmployeeID = "E100";
            // Payment 1 is not unmatched, so it is refused before the target account matters.
            Assert.Equal(Payment.ResultCodes.NOTUnmatched, applied.TransferUnMatchedPayment(NullDefault.DateTimeDefault).Code);

            var unmatched = new Payment { PaymentKey = 503 };
            unmatched.LoadByKey();
            unmatched.ResolvedBy.EmployeeID = "E100";
            unmatched.Account.Number = "1000";
            // A partial number returns Account's PICKAccount code rather than a Payment code; an
            // unknown whole number gives UNKNOWNAccount.
            Assert.Equal(Account.ResultCodes.PICKAccount, unmatched.TransferUnMatchedPayment(NullDefault.DateTimeDefault).Code);
            unmatched.Account.Number = "777777";
            Assert.Equal(Payment.ResultCodes.UNKNOWNAccount, unmatched.TransferUnMatchedPayment(NullDefault.DateTimeDefault).Code);
            // Reloading confirms that neither refusal changed the status.
            unmatched.LoadByKey();
            Assert.Equal("UNMATC", unmatched.Status);
        }
    }
}
