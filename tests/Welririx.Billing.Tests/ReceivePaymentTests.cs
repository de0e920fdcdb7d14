namespace Welririx.Billing.Tests
{
    using System.Collections;
    using Welririx.Core;
    using Xunit;

    public class ReceivePaymentTests
    {
        [Fact]
        public void ChecksThePaymentAlertsOfTheAccount()
        {
            Repo.FreshDatabase();
            Assert.True(new Account { Number = "100900" }.ValidateAPAYAlertOnAccount().IsSuccess);
            Result ask = new Account { Number = "100901" }.ValidateAPAYAlertOnAccount();
            Assert.Equal(0x4355eb, ask.Code);
            Assert.Equal("Account 100901 has payment alerts: Ownership in dispute. Receive the payment anyway?", ask.Description);
            Result refused = new Account { Number = "100902" }.ValidateAPAYAlertOnAccount();
            Assert.False(refused.IsSuccess);
            Assert.Equal(0x4355ea, refused.Code);
        }

        [Fact]
        public void OffersTheHoldsOnTheAccountsBillsAndTheBackOfficeBatch()
        {
            Repo.FreshDatabase();
            var states = new ArrayList();
            new Account { AccountKey = 900 }.GetLineItemPendingStates(0, ref states);
            Assert.Equal(new object[] { PaymentPendingState.Bankruptcy }, states.ToArray());
            states.Clear();
            new Account { AccountKey = 200 }.GetLineItemPendingStates(0, ref states);
            Assert.Empty(states);

            IPaymentBatch batch;
            Assert.True(new PaymentBatch().GetBackOfficeBatch(out batch).IsSuccess);
            Assert.Equal("B9000", batch.Number);
            Assert.True(batch.IsPaymentBatchOpen);
            Assert.False(batch.IsAutoPost);
        }
    }
}
