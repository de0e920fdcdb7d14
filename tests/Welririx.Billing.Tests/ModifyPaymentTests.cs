/*
 * Exercises the payment update applet end to end through a RunningApp, and calls Payment's cash
 * rounding and card checks directly. Each desktop test opens the applet on one seeded payment key
 * and posts an event name with field values. It then reads back the rendered HTML, a field value
 * or a SQL scalar to see what was shown or saved. The class belongs to the Repo.Serial xUnit
 * collection, so its tests do not run in parallel with other tests in that collection that share
 * the database.
 */
namespace Welririx.Billing.Tests
{
    using System;
    using Xunit;

    [Collection(Repo.Serial)]
    public class ModifyPaymentTests
    {
        /// <summary>
        /// Full type name of the applet that RunningApp.Open loads; the first test checks that it
        /// renders PaymentUpdate.aspx.
        /// </summary>
        private const string Applet = "Welririx.Billing.PaymentUpdateApplet";

        [Fact]
        public void ModifiesACashPaymentFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                // Payment 601 starts at 50.00, received by Pat Clerk; the later checks compare
                // against these seeded values.
                app.Open(Applet, "601");
                Assert.StartsWith("/PaymentUpdate.aspx", app.Url);
                Assert.Equal("50.00", app.Value("ebAmount"));
                Assert.Equal("Pat Clerk", app.Value("ebReceivedName"));

                // The arguments after the event name come in field, value pairs; an empty amount
                // is refused before anything is written.
                app.Post("OnClickSave", "ebAmount", "");
                Assert.Contains("Amount is required.", app.Html);
                // 12.32 is not a whole multiple of the smallest coin, so the save is refused and
                // names 12.30 as the nearest allowed amount; the stored amount stays 50.00.
                app.Post("OnClickSave", "ebAmount", "12.32");
                Assert.Contains("the nearest such amount is 12.30.", app.Html);
                Assert.Equal("50.00", app.Scalar("SELECT printf('%.2f', Amount) FROM Payment WHERE PaymentKey = 601"));
                // A month of 31 is not a date, and the stored received time keeps its seeded
                // value, so a refused save writes nothing.
                app.Post("OnClickSave", "ebAmount", "50.00", "ebReceivedDate", "31/31/2026");
                Assert.Contains("Received On must be a date.", app.Html);
                Assert.Equal("2026-11-03 11:00:00", app.Scalar("SELECT ReceivedDateTime FROM Payment WHERE PaymentKey = 601"));

                // Switching the method to CHECK brings in the check fields, such as
                // uccPaymentMode_view_ebCheckNumber, which is posted with the next event.
                app.Post("OnClickPaymentMethod", "ebAmount", "12.30", "ddPaymentMt", "CHECK");
                // GAS is refused as a bill type; WATER is then accepted and is saved as
                // BillTypeKey 300.
                app.Post("OnBillTypeChange", "ebBillType", "GAS", "uccPaymentMode_view_ebCheckNumber", "1001");
                Assert.Contains("The bill type is not known or not active.", app.Html);
                app.Post("OnBillTypeChange", "ebBillType", "WATER");
                // Ticking the donation box fills in a default donation of 5.00.
                app.Post("OnIncludeDonationCheckChange", "includeDonation", "true");
                Assert.Equal("5.00", app.Value("donationAmount"));
                // Each pop-up names its target field in __wxSource, and OnSearchSelect then picks
                // a grid row: row 3 gives source LOCKBOX, and row 2 gives receiver Lee Cashier,
                // saved as E600.
                app.Post("OnSourcePopUpClick", "__wxSource", "ebSource");
                app.Post("OnSearchSelect", "uccSearch_view_grdSearch", "3");
                app.Post("OnReceivedByPopUpClick", "__wxSource", "ebReceivedBy");
                app.Post("OnSearchSelect", "uccSearch_view_grdSearch", "2");
                Assert.Equal("Lee Cashier", app.Value("ebReceivedName"));

                // A valid date lets the save go through, so the applet closes with True and the
                // key; the query then checks every field changed above in one pipe-joined string.
                app.Post("OnClickSave", "ebReceivedDate", "11/20/2026");
                Assert.Contains("PaymentUpdateApplet closed with True, 601.", app.Html);
                Assert.Equal("12.30|CHECK|1001|300|5.00|LOCKBOX|E600|2026-11-20", app.Scalar("SELECT printf('%.2f', Amount) || '|' || Method || '|' || CheckNumber || '|' || BillTypeKey"
                    + " || '|' || printf('%.2f', DonationAmount) || '|' || SourceCode || '|' || ReceivedByID || '|' || date(ReceivedDateTime) FROM Payment WHERE PaymentKey = 601"));
            }
        }

        [Fact]
        public void ChangingTheAccountOfAnAllocatedPaymentAsksToDeleteTheAllocations()
        {
            using (var app = new RunningApp())
            {
                // Payment 602 is a card payment on account 100002 with 50.00 already allocated to
                // bills.
                app.Open(Applet, "602");
                Assert.Equal("12/29", app.Value("uccPaymentMode_view_ebExpirationDate"));
                // A card number that differs from a valid one only in its last digit is refused,
                // and posting MessageBox dismisses the message.
                app.Post("OnClickSave", "uccPaymentMode_view_ebCreditCardNumber", "4111111111111112");
                Assert.Contains("The credit card number is not valid.", app.Html);
                app.Post("MessageBox");
                // Lowering the amount below the allocated total only warns; the final check shows
                // that 40.00 is kept.
                app.Post("OnChangePaymentAmount", "ebAmount", "40.00", "uccPaymentMode_view_ebCreditCardNumber", "4111111111111111");
                Assert.Contains("below the 50.00 already allocated to bills.", app.Html);
                app.Post("MessageBox");

                // Moving an allocated payment to another account asks first: No restores the old
                // account number, and Yes saves with the allocations deleted.
                app.Post("OnClickSave", "ebAccountNo", "100003");
                Assert.Contains("Delete these allocations and save?", app.Html);
                app.Post("MessageBox", "__wxArg", "No");
                Assert.Equal("100002", app.Value("ebAccountNo"));
                app.Post("OnClickSave", "ebAccountNo", "100003");
                app.Post("MessageBox", "__wxArg", "Yes");
                Assert.Contains("PaymentUpdateApplet closed with True, 602.", app.Html);
                // Expected: account key 3, number 100003, amount 40.00 and no PaySpecificBill rows
                // left for the payment.
                Assert.Equal("3|100003|40.00|0", app.Scalar("SELECT AccountKey || '|' || AccountNumber || '|' || printf('%.2f', Amount)"
                    + " || '|' || (SELECT COUNT(*) FROM PaySpecificBill WHERE PaymentKey = 602) FROM Payment WHERE PaymentKey = 602"));
            }
        }

        [Fact]
        public void CashAmountsAreWholeMultiplesOfTheSmallestCoin()
        {
            // Resets the shared database before Payment is used without a running app.
            Repo.FreshDatabase();
            string rounded = "";
            // IsValidCashRounding is true for 12.35 and false for 12.32 and 12.33, filling rounded
            // with the nearest allowed amount: 12.32 goes down to 12.30 and 12.33 up to 12.35, so
            // the steps here are 0.05.
            Assert.True(new Payment { Amount = 12.35m }.IsValidCashRounding(ref rounded));
            Assert.False(new Payment { Amount = 12.32m }.IsValidCashRounding(ref rounded));
            Assert.Equal("12.30", rounded);
            Assert.False(new Payment { Amount = 12.33m }.IsValidCashRounding(ref rounded));
            Assert.Equal("12.35", rounded);
        }

        [Fact]
        public void CardNumbersTypesAndExpiryDatesAreChecked()
        {
            var payment = new Payment();
            bool ok = false;
            // ValidateCreditCardDigits returns a Result and also sets ok; spaces between digit
            // groups are accepted, while a wrong last digit or a letter sets ok to false.
            Assert.True(payment.ValidateCreditCardDigits("4111 1111 1111 1111", ref ok).IsSuccess && ok);
            payment.ValidateCreditCardDigits("4111111111111112", ref ok);
            Assert.False(ok);
            payment.ValidateCreditCardDigits("411111111111111x", ref ok);
            Assert.False(ok);

            string type = "";
            // Each entry pairs a well-known test card number with the type GetCreditCardType must
            // report, split on '='.
            foreach (var card in new[] { "4111111111111111=VISA", "5555555555554444=MASTERCARD", "378282246310005=AMEX", "6011111111111117=DISCOVER" })
            {
                payment.GetCreditCardType(card.Split('=')[0], ref type);
                Assert.Equal(card.Split('=')[1], type);
            }

            payment.IsValidExpirationMonthYear("12/99", ref ok);
            Assert.True(ok);
            // 01/20 is already past, 13/30 has no month 13, 1230 lacks the slash, and the empty
            // string is refused too.
            foreach (string bad in new[] { "01/20", "13/30", "1230", "" })
            {
                payment.IsValidExpirationMonthYear(bad, ref ok);
                Assert.False(ok, bad);
            }
            DateTime expires = DateTime.MinValue;
            string monthYear = "";
            // ConvertMMYYToDate gives the last day of the month, so 02/28 becomes 29 February
            // 2028, a leap year; ConvertDateToMMYY turns that date back into 02/28.
            payment.ConvertMMYYToDate("02/28", ref expires);
            Assert.Equal(new DateTime(2028, 2, 29), expires);
            payment.ConvertDateToMMYY(expires, ref monthYear);
            Assert.Equal("02/28", monthYear);
        }
    }
}
