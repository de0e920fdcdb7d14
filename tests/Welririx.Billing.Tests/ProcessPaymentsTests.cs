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
        [Fact]
        public void KeysPaymentsIntoABatchAndPostsIt()
        {
            Repo.FreshDatabase();
            var batch = new PaymentBatch { Description = "Counter", ControlCount = 3, ControlAmount = 60m };
            Assert.True(batch.Add().IsSuccess);
            Assert.Equal("B2003", batch.Number);

            Func<string, decimal, Result> add = (number, amount) =>
            {
                var p = new Payment { Amount = amount, DonationAmount = 1m, Method = "CASH" };
                p.PaymentBatch.BatchKey = batch.BatchKey;
                p.Account.Number = number;
                if (p.Account.LoadByID().IsNoDataFound) { p.AccountNumber = number; p.Account.AccountKey = 1; }
                return p.Add();
            };
            Result matched = add("100801", 10m), unmatched = add("777777", 20m), alerted = add("100804", 30m);
            Assert.True(matched.IsSuccess && unmatched.IsSuccess && alerted.IsSuccess);
            Assert.Equal(0, matched.Code);
            Assert.Equal((long)ResultCodes.AccountNotFound, unmatched.Code);
            Assert.Equal((long)ResultCodes.AccountIsAlert, alerted.Code);

            var payments = new PaymentCollection { PaymentBatch = batch.BatchKey };
            ((IComponent)payments).Load();
            double total = 0;
            int count = 0;
            payments.GetTotalAmount(ref total);
            payments.GetPaymentCount(ref count);
            Assert.Equal(60d, total);
            Assert.Equal(3, count);
            Assert.Equal("100801:,777777:UNMATC,100804:", string.Join(",", payments.Cast<Payment>().Select(p => p.AccountNumber + ":" + p.Status)));

            Assert.Equal(PaymentBatch.ResultCodes.NOTSaved, new PaymentBatch().Post(NullDefault.DateTimeDefault).Code);
            Assert.True(batch.Post(new DateTime(2026, 12, 1)).IsSuccess);
            Assert.Equal("APPL,UNMATC,ALERT", string.Join(",", Database.Query("SELECT Status FROM Payment WHERE BatchKey = @p0 ORDER BY PaymentKey", batch.BatchKey).Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
            Assert.Equal("801:9", Database.Query("SELECT AccountKey || ':' || Amount FROM AccountTransaction WHERE TransactionType = 'PAYMENT' ORDER BY AccountTransactionKey DESC").Rows[0][0]);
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
            var ops = new DBOperativeCollection { new IDOperativeByCommonID("Billing", "Account.LegacyAccountNumber", ComparisonOperator.Equal, "L-5501") };
            Assert.True(account.Load(ops).IsSuccess);
            Assert.Equal("100801", account.Number);
            Assert.True(account.CanAcceptPayment && account.IsAcceptChecks);
            ops[0] = new IDOperativeByCommonID("Billing", "Account.LegacyAccountNumber", ComparisonOperator.Equal, "L-0000");
            Assert.True(account.Load(ops).IsNoDataFound);
            Assert.Equal(0, account.AccountKey);

            account.Number = "100802";
            account.LoadByID();
            Assert.True(!account.IsAcceptChecks && account.IsAllowCheckOverrides);
            account.Number = "100803";
            account.LoadByID();
            Assert.False(account.CanAcceptPayment);
        }
    }
}
