/*
 * Drives the payment information viewer applet through RunningApp and checks which text, links and
 * actions it shows for payments in each state; it also calls Payment.ApplyAlertPayment directly.
 * The Shows helper asserts that each string in one list appears in the page HTML and that none of
 * the others do. Seeded payment keys 100 to 111 each set up one status, resolution or mix of
 * methods, and key 999 has no row. One test deletes user rights after a session has created the
 * database, so the viewer's links follow the remaining rights.
 */
namespace Welririx.Billing.Tests
{
    using System;
    using System.Net;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Xunit;

    [Collection(Repo.Serial)]
    public class PaymentInfoviewerTests
    {
        /// <summary>
        /// Full type name of the viewer applet, which renders PaymentInfoviewer.aspx.
        /// </summary>
        private const string Viewer = "Welririx.Billing.PaymentInfoviewerApplet";

        /// <summary>
        /// Every string in shown must be in app.Html and every string in notShown must be absent;
        /// an empty notShown checks presence only.
        /// </summary>
        private static void Shows(RunningApp app, string[] shown, params string[] notShown)
        {
            foreach (string s in shown) Assert.Contains(s, app.Html);
            foreach (string s in notShown) Assert.DoesNotContain(s, app.Html);
        }

        [Fact]
        public void ViewsAndAppliesAnAlertPaymentFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                // Payment 104 is held by an alert that refuses checks, so it opens as not applied,
                // with the reason listed.
                app.Open(Viewer, "104");
                Assert.StartsWith("/PaymentInfoviewer.aspx", app.Url);
                Shows(app, new[] { "Trace # T0104", "Payment not applied", "Due to Alert(s):", "Checks not accepted", "$200.00 received by", "Check # - 3321" });

                // Applying the alert payment marks it applied despite the alert and hides the
                // apply link; the query joins the status, the resolution, resolver E100 and the
                // summed transaction amount of 200.
                app.Post("OnClickApplyPaymentLink");
                Shows(app, new[] { "Payment applied", "Applied by Pat Clerk on", "Despite Alert(s):", "PRIMARY" }, "Apply Alert Payment");
                Assert.Equal("APPL|APPL|E100|200", app.Scalar("SELECT Status || '|' || UnmatchedResolution || '|' || ResolvedByID || '|' || "
                    + "(SELECT SUM(Amount) FROM AccountTransaction WHERE PaymentKey = 104) FROM Payment WHERE PaymentKey = 104"));

                // Answering No to the reverse prompt stays on the viewer; Yes to the NSF reversal
                // opens ReversePayment.aspx for the same trace number, and Close returns to the
                // viewer, which still shows the alert.
                app.Post("OnClickPaymentReverse");
                app.Post("MessageBox", "__wxArg", "No");
                Assert.StartsWith("/PaymentInfoviewer.aspx", app.Url);
                app.Post("OnClickNSFPaymentReversal");
                app.Post("MessageBox", "__wxArg", "Yes");
                Assert.StartsWith("/ReversePayment.aspx", app.Url);
                Shows(app, new[] { "Reverse NSF Payment", "T0104" });
                app.Post("Close");
                Shows(app, new[] { "Trace # T0104", "Despite Alert(s):" });

                // Next and Previous step from 104 to 105 and back; the batch link opens the batch
                // viewer for batch 100, and the two Close posts leave the batch viewer and then
                // the payment viewer, which closes with no values.
                app.Post("OnInfoNext");
                Shows(app, new[] { "Trace # T0105", "Overpayment $50.00", "<td>APPLIED</td><td>PAYMENT</td>", "<td>CREDIT</td><td>PAYMENT</td>" });
                app.Post("OnInfoPrevious");
                app.Post("OnClickBatchNumberLink");
                Shows(app, new[] { "Welririx.Billing.PaymentBatchInfoViewerApplet", ">100<" });
                app.Post("Close");
                app.Post("Close");
                Assert.Contains("PaymentInfoviewerApplet closed with no values.", app.Html);
            }
        }

        [Fact]
        public void ShowsWhatEachStatusAndResolutionCallsFor()
        {
            using (var app = new RunningApp())
            {
                // Each entry pairs a payment key with text that must and must not appear. For
                // example, 102 masks the card to its last four digits, 108 is reversed and offers
                // no reversal, and 111 is pending with no card, reversal or dispute links.
                var cases = new[]
                {
                    new { Key = "100", Shown = new[] { "Payment not applied", "Modify Payment Information", "Paid at the counter" }, NotShown = new[] { "TRANSACTIONS" } },
                    new { Key = "101", Shown = new[] { "Payment applied", "Reverse Payment", "Disputed for", "BILLERR", "PRIMARY", "DEPOSIT", "OnClickDepositTransactionNumberZoom" }, NotShown = new[] { "Dispute this payment" } },
                    new { Key = "102", Shown = new[] { "Payment applied", "Card # - ************0004", "Expiration Date - 09/27" }, NotShown = new string[0] },
                    new { Key = "103", Shown = new[] { "Payment unmatched", "Transfer To Correct Account", "Account # 299999 not found", "Resolve Payment" }, NotShown = new string[0] },
                    new { Key = "105", Shown = new[] { "Overpayment $50.00", "Direct Debit $300.00" }, NotShown = new string[0] },
                    new { Key = "106", Shown = new[] { "Unmatched payment resolved by  VO - Virtual Operations", "Money order" }, NotShown = new[] { "Alert(s):" } },
                    new { Key = "107", Shown = new[] { "Alert(s): ", "Checks not accepted", "Resolution Code WO - Written off" }, NotShown = new[] { "Bankruptcy hold", "Collections hold", "Mail returned" } },
                    new { Key = "108", Shown = new[] { "Payment reversed", "Reversal Reason NSF - Insufficient funds" }, NotShown = new[] { "Payment To Specific Bills", "Reverse Payment" } },
                    new { Key = "109", Shown = new[] { "Payment transferred to Account # ", "Payment originally unmatched", "Reverse Payment" }, NotShown = new[] { "Modify Payment Information" } },
                    new { Key = "110", Shown = new[] { "Unmatched Payment transferred to Account # ", "Modify Payment Information" }, NotShown = new[] { "Reverse Payment" } },
                    new { Key = "111", Shown = new[] { "Cash $40.00", "Check $100.00", "Pending State - ", "$5.00", "donation included" },
                        NotShown = new[] { "Credit Card", "Reverse Payment", "Payment To Specific Bills", "Dispute this payment" } },
                };
                // One app is reused: the viewer is opened again for each key.
                foreach (var c in cases)
                {
                    app.Open(Viewer, c.Key);
                    Shows(app, c.Shown, c.NotShown);
                }

                // Resolving unmatched payment 103 with code VO keeps the viewer open and replaces
                // the unmatched status with the resolver line.
                app.Open(Viewer, "103");
                app.Post("OnClickResolvePaymentLink");
                app.Post("OnClickResolvePayment", "ebResoultionCode", "VO");
                Assert.StartsWith("/PaymentInfoviewer.aspx", app.Url);
                Shows(app, new[] { "Unmatched payment resolved by  VO", "Resolved by" }, "Payment unmatched");

                // A key with no payment row shows a not-found message in the page.
                app.Open(Viewer, "999");
                Assert.Contains("Payment record is not found", app.Html);
            }
        }

        [Fact]
        public void ShowsOnlyTheLinksTheUserHasTheRightFor()
        {
            using (var app = new RunningApp())
            using (var otherBrowser = new WebClient())
            {
                // The rights are read when a session starts: another browser's visit makes the database first.
                otherBrowser.DownloadString(new Uri(app.BaseUri, "Desktop.aspx"));
                // With these four rights deleted, the reverse, specific-bills, NSF, transfer and
                // apply-alert links must be absent, while Resolve Payment stays.
                app.Scalar("DELETE FROM UserRight WHERE RightID IN (8513, 8517, 8518, 8520)");

                app.Open(Viewer, "101");
                Shows(app, new[] { "Payment applied" }, "Reverse Payment", "Payment To Specific Bills", "_ttNSF\"");
                app.Open(Viewer, "103");
                Shows(app, new[] { "Resolve Payment" }, "Transfer To Correct Account");
                app.Open(Viewer, "104");
                Shows(app, new[] { "Due to Alert(s):", "Resolve Payment" }, "Apply Alert Payment");

                // Without the apply link, payment 104 can still be resolved; WO leaves it not
                // applied but lists the alerts plainly with the resolution code.
                app.Post("OnClickResolvePaymentLink");
                app.Post("OnClickResolvePayment", "ebResoultionCode", "WO");
                Shows(app, new[] { "Payment not applied", "Alert(s): ", "Resolution Code WO - Written off" }, "Due to Alert(s):");
            }
        }

        [Fact]
        public void AppliesOnlyAPaymentThatAnAlertHolds()
        {
            Repo.FreshDatabase();
            // A key with no row gives NOTFound; payment 101 is already applied, so it gives
            // NOTAlertResultCode rather than success.
            Assert.Equal(Payment.ResultCodes.NOTFound, new Payment { PaymentKey = 999 }.ApplyAlertPayment(NullDefault.DateTimeDefault).Code);

            var applied = new Payment { PaymentKey = 101 };
            applied.LoadByKey();
            Assert.Equal(Payment.NOTAlertResultCode, applied.ApplyAlertPayment(NullDefault.DateTimeDefault).Code);

            var held = new Payment { PaymentKey = 104 };
            held.LoadByKey();
            // The time passed in is written as the payment's resolved time and as the new
            // transaction's time; elsewhere NullDefault.DateTimeDefault is passed where the call
            // is expected to be refused.
            Assert.True(held.ApplyAlertPayment(new DateTime(2026, 12, 1, 9, 30, 0)).IsSuccess);
            Assert.Equal("APPL|2026-12-01 09:30:00|2026-12-01 09:30:00", Database.Scalar("SELECT Status || '|' || ResolvedDateTime || '|' || "
                + "(SELECT TransactionDateTime FROM AccountTransaction WHERE PaymentKey = 104) FROM Payment WHERE PaymentKey = 104"));
            // Once applied, 104 is no longer held, so a second call is refused with the same code
            // as 101.
            Assert.Equal(Payment.NOTAlertResultCode, held.ApplyAlertPayment(NullDefault.DateTimeDefault).Code);
        }
    }
}
