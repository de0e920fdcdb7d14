/*
 * Tests that drive payment allocation through the running web app and then call the billing
 * collections directly against the database. The first test opens the payment update applet for
 * payment 200, then moves through the allocation tree, the amount editor and the save
 * confirmations. After each post it checks the page URL, the page HTML and, at the end, the
 * PaySpecificBill rows. The second test loads account 200's bills, its unbilled charges, the
 * pending states and a saved allocation table without any page.
 */
namespace Welririx.Billing.Tests
{
    using System.Data;
    using System.Linq;
    using Welririx.Core;
    using Xunit;

    /// <summary>
    /// xUnit does not run tests of one collection in parallel, so these tests and the lookup tests
    /// never share the database at the same time.
    /// </summary>
    [Collection(Repo.Serial)]
    public class AllocationTests
    {
        /// <summary>
        /// A tree check box is posted as State plus the node id; "1" marks that node for payment
        /// and "0" clears it.
        /// </summary>
        private const string Tree = "trPayToSpecificBill", State = "trPayToSpecificBill_s_";
        private const string Sewer207 = "BILLCHILDNODE_203_1_2_False_2_1001", Adjustments = "BILLCHILDNODE_0_3_0_False_0_1007";

        [Fact]
        public void AllocatesAPaymentToSpecificBillsFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                // The desktop opens the applet with the argument "200", which the parser turns
                // into the int 200, the payment key.
                app.Open("Welririx.Billing.PaymentSpecificBillsUpdateApplet", "200");
                Assert.Equal("100200", app.Value("ebAccount"));
                app.Post("OnClickManageToSpecificBills");
                Assert.StartsWith("/ModifyPaymentAllocation.aspx", app.Url);
                Assert.Contains("Water Reading Based #206 ( UnPaid Amount: 37.00; Allocated Amount: 30.00 )", app.Html);
                Assert.DoesNotContain("Water Reading Based #203", app.Html);

                // After each display choice, a message box must be answered with OK before the
                // next post.
                app.Post("OnClickDisplayBills", "grpBills", "radLastOneBill");
                Assert.Contains("Bill#203", app.Html);
                Assert.DoesNotContain("Bill#202", app.Html);
                app.Post("MessageBox", "__wxArg", "OK");
                app.Post("OnClickDisplayBills", "grpBills", "radAllBills");
                app.Post("MessageBox", "__wxArg", "OK");
                app.Post("OnChangePaidDebit", "chkPaidDebits", "true");
                app.Post("MessageBox", "__wxArg", "OK");
                app.Post("OnClickStaticNodes", "__wxSource", Tree, "__wxArg", "BILLNODE_202");
                Assert.Contains("One-Off Charges #205", app.Html);

                // Checks the node the page later shows as Sewer Fixed Charges #207 and opens its
                // amount editor.
                app.Post("OnClickAllocatedAmount", State + Sewer207, "1", "__wxSource", Tree, "__wxArg", Sewer207);
                Assert.StartsWith("/PaymentAllocation.aspx", app.Url);
                // An empty amount is refused with a message, and 23.01 is refused because the
                // unpaid amount is 23.00; 20 is accepted.
                app.Post("OnSaveAllocatedAmountClick", "edNewAllocatedAmount", "");
                Assert.Contains("New Allocated Amount is required.", app.Html);
                app.Post("OnSaveAllocatedAmountClick", "edNewAllocatedAmount", "23.01");
                Assert.Contains("cannot be more than the unpaid amount", app.Html);
                app.Post("MessageBox", "__wxArg", "OK");
                app.Post("OnSaveAllocatedAmountClick", "edNewAllocatedAmount", "20");
                Assert.Contains("Sewer Fixed Charges  #207 ( UnPaid Amount: 23.00; Allocated Amount: 20.00 )", app.Html);

                app.Post("OnClickStaticNodes", "__wxSource", Tree, "__wxArg", "UNBILLEDDEBITS");
                app.Post("OnSavePaymentToSpecificBill", State + Adjustments, "1", State + "BILLNODE_201", "1");
                // Checking the adjustments node and bill 201 brings the allocated total to 105.00
                // against a 100.00 payment.
                Assert.Contains("The amount allocated, 105.00, is more than the payment amount, 100.00.", app.Html);
                // Answering No keeps the tree open with nothing saved, so bill 201 can be
                // unchecked and the save tried again.
                app.Post("MessageBox", "__wxArg", "No");
                app.Post("OnSavePaymentToSpecificBill", State + "BILLNODE_201", "0");
                Assert.StartsWith("/PaymentToSpecificBill.aspx", app.Url);
                app.Post("OnSavePaymentToSpecificBill");
                Assert.StartsWith("/PaymentSpecificBillsUpdate.aspx", app.Url);
                Assert.Contains("<td>20.00</td>", app.Html);
                // The page already shows 20.00, but the table still sums to 30 from the 206
                // allocation, so the new amounts are written only by the next save.
                Assert.Equal(30m, Converter.CastToDecimal(app.Scalar("SELECT SUM(OriginalPayAllocationAmount) FROM PaySpecificBill WHERE PaymentKey = 200")));

                app.Post("OnSavePaySpecificBill");
                Assert.StartsWith("/Desktop.aspx", app.Url);
                // PayOrder rows are 30 + 20 + 7.5 + 2.5 = 60; the two unbilled adjustments keep
                // empty bill and line item keys.
                Assert.Equal("1:203:206:30|2:203:207:20|3:::7.5|4:::2.5", app.Scalar("SELECT GROUP_CONCAT(PayOrder || ':' || IFNULL(BillKey, '') || ':' || IFNULL(LineItemKey, '')"
                    + " || ':' || OriginalPayAllocationAmount, '|') FROM (SELECT * FROM PaySpecificBill WHERE PaymentKey = 200 ORDER BY PayOrder)"));
            }
        }

        [Fact]
        public void FindsTheDebitsThatAPaymentMayPay()
        {
            Repo.FreshDatabase();
            var bills = new BillCollection { Account = 200 };
            Assert.True(bills.ApplyDiscountLineItemsForAccount().IsSuccess);
            bills.ApplyDiscountLineItemsForAccount();
            bills.LoadAccountBills();
            // Bills come back with the highest key first.
            Assert.Equal(new[] { 203, 202, 201, 200 }, bills.Cast<IBill>().Select(b => b.BillKey));
            ILineItem water = bills.Cast<IBill>().First().LineItems.Cast<ILineItem>().First();
            Assert.Equal(37.00m, water.AccountTransactions.Cast<IAccountTransaction>().Sum(t => t.Amount));

            DataSet unbilled = null;
            new AccountTransactionCollection().LoadUnBilledCharges(200, ref unbilled);
            // Each unbilled row is shown as line item and unpaid amount; the two ADJ amounts are
            // the 7.5 and 2.5 allocated in the desktop test.
            Assert.Equal("METER:12|ADJ:7.5|ADJ:2.5", string.Join("|", unbilled.Tables[0].Rows.Cast<DataRow>().Select(r => r["Lineitem"] + ":" + r["UNPAIDAMT"])));

            var pending = new LineItemPendingStatesCollection();
            ILineItemPendingStates states = new LineItemPendingStates();
            pending.GetLatestLineItemPendingStates(203, ref states);
            Assert.Equal(200, states.Dispute.DisputeKey);
            pending.GetLatestLineItemPendingStates(207, ref states);
            Assert.True(states.LineItemPendingStatesKey > 1 && states.Bankruptcy == 0);
            // The same states object is passed by ref again: after 207 its key was above 1, and a
            // key with no data resets it to 0.
            Assert.True(pending.GetLatestLineItemPendingStates(206, ref states).IsNoDataFound);
            Assert.Equal(0, states.LineItemPendingStatesKey);

            var payment = new Payment { PaymentKey = 200 };
            payment.LoadByKey();
            var table = new DataTable();
            foreach (string c in new[] { "gcBillKey", "gcLineItemKey", "gcAdjustmentKey", "gcOneoffChargeKey", "gcDepositChargeKey", "gcDepositAdjustmentKey", "gcApplicationFeeKey" })
                table.Columns.Add(c, typeof(int));
            table.Columns.Add("gcAllocatedAmount", typeof(decimal));
            // Columns are in the order added above: a one-off charge 202 for 12, then bill 201
            // line item 201 for 40.
            table.Rows.Add(null, null, null, 202, null, null, null, 12m);
            table.Rows.Add(201, 201, null, null, null, null, null, 40m);
            Assert.True(payment.ManagePaySpecificBill(table).IsSuccess);
            var parts = new PaySpecificBillCollection { Payment = 200 };
            parts.Load();
            // A missing bill or one-off key loads as 0, so the rows read 0:202:12 and 201:0:40.
            Assert.Equal("0:202:12|201:0:40", string.Join("|", parts.Cast<IPaySpecificBill>().Select(p => p.Bill.BillKey + ":" + p.OneoffCharge.OneoffChargeKey + ":" + p.OriginalPayAllocationAmount)));
        }
    }
}
