/*
 * Tests that drive the payment lookup screen through the running app and read its result grid as
 * the list of trace numbers it shows. Search posts the blank filter form together with the changed
 * fields, and each test compares the list it returns with the traces expected for those filters.
 * Other tests open the payment and batch viewers from a grid row, fill filter boxes from lookup
 * popups and reject an unknown bill type. Every post acts on the screen left by the one before it,
 * so the order of steps matters.
 */
namespace Welririx.Billing.Tests
{
    using System.Linq;
    using System.Text.RegularExpressions;
    using Xunit;

    [Collection(Repo.Serial)]
    public class LookUpPaymentTests
    {
        /// <summary>
        /// Every field of the search view is posted under this prefix.
        /// </summary>
        private const string V = "uccSearch_view_";
        /// <summary>
        /// The 25 traces an unfiltered search lists, in the grid's order; row 17 is T0300.
        /// </summary>
        private const string All = "T0001 T0002 T0003 T0004 T0100 T0101 T0102 T0103 T0104 T0105 T0106 T0107 T0108 T0109 T0110 T0111 T0200 T0300 T0301 T0302 T0501 T0502 T0503 T0601 T0602";

        /// <summary>
        /// Name and value pairs that reset the dropdowns and the amount bounds to their unfiltered
        /// state.
        /// </summary>
        private static readonly string[] Blank = { "SearchCombo_ddBatchStatus", "ALL", "SearchCombo_ddPaymentMethod", "None", "SearchCombo_ddPayStatus", "ALL",
            "SearchCombo_ddPendingState", "Null", "ebPayAmountFrom", "", "ebPayAmountTo", "", "donationAmountFrom", "", "donationAmountTo", "" };

        /// <summary>Searches the blank form with the changes given (names without the view prefix); the trace numbers listed.</summary>
        private static string Search(RunningApp app, params string[] changes)
        {
            // Even positions are names and odd positions are values; the first change lands at
            // position 16, so ("ebBatchNo", "B300") posts uccSearch_view_ebBatchNo=B300.
            var form = Blank.Concat(changes).Select((s, i) => i % 2 == 0 ? V + s : s).ToArray();
            app.Post("PerformSearch", form);
            // Collects every cell text of T followed by four digits, in page order.
            return string.Join(" ", Regex.Matches(app.Html, ">(T\\d{4})<").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void LooksUpPaymentsFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                app.Open("Welririx.Billing.LookUpPaymentApplet", "");
                Assert.StartsWith("/Search.aspx", app.Url);
                // Before a method is chosen the check number box is not on the page at all.
                Assert.Null(app.Value(V + "ebCheckNumber"));
                Assert.Equal(All, Search(app));
                Assert.Contains("<td>Check</td><td>5001</td><td>APPL</td><td>Batch</td>", app.Html);
                Assert.Contains("<td>Credit Card</td><td></td><td>REVERS</td><td>Clean</td>", app.Html);

                app.Post("OnPaymentModeClick", V + "SearchCombo_ddPaymentMethod", "CHECK");
                Assert.Equal("", app.Value(V + "ebCheckNumber"));
                Assert.Equal("T0101", Search(app, "SearchCombo_ddPaymentMethod", "CHECK", "ebCheckNumber", "1187"));
                // Choosing None hides the box again, and choosing CHECK brings it back empty.
                app.Post("OnPaymentModeClick", V + "SearchCombo_ddPaymentMethod", "None");
                Assert.Equal(All, Search(app));
                app.Post("OnPaymentModeClick", V + "SearchCombo_ddPaymentMethod", "CHECK");
                Assert.Equal("", app.Value(V + "ebCheckNumber"));

                // Row 17 of the unfiltered grid is trace T0300.
                app.Post("OnPaymentInfoViewerClick", V + "grdSearch", "17");
                Assert.StartsWith("/PaymentInfoviewer.aspx", app.Url);
                Assert.Contains("Trace # T0300", app.Html);
                // A payment added while the viewer is open appears once Close returns to the
                // search, so the list is searched again.
                app.Scalar("INSERT INTO Payment (PaymentKey, BatchKey, AccountNumber, Amount, TraceNumber, Method) VALUES (399, 300, '100001', 1, 'T0399', 'CHECK')");
                app.Post("Close");
                Assert.StartsWith("/Search.aspx", app.Url);
                Assert.Contains(">T0399<", app.Html);

                app.Post("OnPaymentBatchInfoViewerClick", V + "grdSearch", "0");
                // The batch viewer page shows the applet moniker and the argument it was opened
                // with.
                Assert.Contains("Welririx.Billing.PaymentBatchInfoViewerApplet", app.Html);
                Assert.Contains(">1<", app.Html);
                app.Post("Close");

                app.Post("ClearForm");
                // ClearForm sets the batch status dropdown back to All.
                Assert.Equal("ALL", Regex.Match(app.Html, "<option value=\"([^\"]*)\" selected=\"selected\">All</option>").Groups[1].Value);
                Assert.Equal(All.Replace("T0302", "T0302 T0399"), Search(app));
            }
        }

        [Fact]
        public void EachFilterNarrowsTheList()
        {
            using (var app = new RunningApp())
            {
                app.Open("Welririx.Billing.LookUpPaymentApplet", "");
                // "None": payments in batches that are closed and unposted, or open; the group is ANDed with the rest.
                Assert.Equal("T0004 T0100 T0110 T0300 T0302 T0601 T0602", Search(app, "SearchCombo_ddBatchStatus", "None"));
                // Adding a lower amount bound of 70 narrows the seven traces of the None status to
                // three.
                Assert.Equal("T0300 T0302 T0602", Search(app, "SearchCombo_ddBatchStatus", "None", "ebPayAmountFrom", "70"));
                Assert.Equal("T0301", Search(app, "SearchCombo_ddBatchStatus", "V"));
                // An amount bound alone, and both.
                Assert.Equal("T0001 T0101 T0104 T0105 T0111 T0200 T0300 T0502", Search(app, "ebPayAmountFrom", "100"));
                Assert.Equal("T0003 T0100 T0103 T0106 T0110 T0301 T0503 T0601", Search(app, "ebPayAmountTo", "50"));
                Assert.Equal("T0002 T0004 T0100 T0102 T0107 T0108 T0109 T0200 T0302 T0501 T0601 T0602", Search(app, "ebPayAmountFrom", "50", "ebPayAmountTo", "100"));
                Assert.Equal("T0111 T0300 T0302", Search(app, "donationAmountFrom", "5"));
                Assert.Equal("T0300", Search(app, "donationAmountFrom", "6", "donationAmountTo", "10"));
                Assert.Equal("T0002 T0004 T0101 T0104 T0108 T0200 T0300 T0501 T0502", Search(app, "SearchCombo_ddPaymentMethod", "CHECK"));
                Assert.Equal("T0003 T0004 T0103 T0503", Search(app, "SearchCombo_ddPayStatus", "UNMATC"));
                Assert.Equal("T0302", Search(app, "SearchCombo_ddPendingState", "Late"));
                Assert.Equal("T0111 T0300", Search(app, "SearchCombo_ddPendingState", "Bankruptcy"));
                // The filters bound in the markup (each search also empties the one before).
                Assert.Equal("T0300", Search(app, "ebBatchNo", "B300"));
                Assert.Equal("T0002 T0302 T0502 T0602", Search(app, "ebBatchNo", "", "ebAccountNo", "100002"));
                Assert.Equal("T0100 T0101 T0102 T0103 T0104 T0105 T0106 T0107 T0108 T0109 T0110 T0111 T0300 T0301", Search(app, "ebAccountNo", "", "srPaymentReceivedDate_from", "11/05/2026", "srPaymentReceivedDate_to", "11/06/2026"));
                Assert.Equal("T0001 T0002 T0003 T0101 T0102 T0103 T0104 T0105 T0106 T0107 T0108 T0109 T0111 T0200 T0501 T0502 T0503", Search(app, "srPaymentReceivedDate_from", "", "srPaymentReceivedDate_to", "", "srPostDate_from", "11/02/2026"));
                Assert.Equal("T0101 T0104 T0108 T0301 T0602", Search(app, "srPostDate_from", "", "ebPaySource", "MAIL"));
            }
        }

        [Fact]
        public void LookupPopupsFillTheirBoxesAndAnUnknownBillTypeIsShown()
        {
            using (var app = new RunningApp())
            {
                app.Open("Welririx.Billing.LookUpPaymentApplet", "");
                // The typed account number is copied into the popup's own box, and choosing grid
                // row 1 writes 100003 back into the search view.
                app.Post("OnAccountNumberCustomPopupClick", V + "ebAccountNo", "10000", "__wxSource", "ebAccountNo");
                Assert.Equal("10000", app.Value(V + "ebAccountNumber"));
                app.Post("OnSearchSelect", V + "grdSearch", "1");
                Assert.Equal("100003", app.Value(V + "ebAccountNo"));

                // The typed text filters the batch list, so B301 appears and B1001 does not.
                app.Post("OnPaymentBatchNumberPopup", V + "ebBatchNo", "B30");
                Assert.Contains(">B301<", app.Html);
                Assert.DoesNotContain(">B1001<", app.Html);
                app.Post("OnSearchSelect", V + "grdSearch", "0");
                Assert.Equal("B300", app.Value(V + "ebBatchNo"));

                app.Post("OnBillTypePopupSelect");
                // Row 3 of the bill type list is SEWER.
                app.Post("OnSearchSelect", V + "grdSearch", "3");
                Assert.Equal("SEWER", app.Value(V + "ebBillType"));

                // An inactive bill type is as unknown as a wrong one.
                app.Post("OnBillTypeChange", V + "ebBillType", "REFUSE");
                // The rejected bill type stays in the box as it was typed.
                Assert.Contains("The bill type is not known or not active.", app.Html);
                Assert.Equal("REFUSE", app.Value(V + "ebBillType"));
            }
        }
    }
}
