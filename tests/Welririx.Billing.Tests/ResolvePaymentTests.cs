namespace Welririx.Billing.Tests
{
    using Welririx.Core;
    using Xunit;

    [Collection("Database")]
    public class ResolvePaymentTests
    {
        [Fact]
        public void ResolvesAnUnmatchedPaymentFromTheDesktop()
        {
            using (var app = new RunningApp())
            {
                app.Open("Welririx.Billing.ResolvePaymentApplet", "3");
                Assert.StartsWith("/ResolvePayment.aspx", app.Url);
                Assert.Equal("B1001", app.Value("ebBatchNumber"));
                Assert.Equal("T0003", app.Value("ebTraceNumber"));
                Assert.Equal("42.75", app.Value("ebAmount"));
                Assert.Equal("UNMATC", app.Value("ebStatus"));
                Assert.Equal("E100", app.Value("ebResolvedBy"));
                Assert.NotEqual("", app.Value("ebResolvedOn"));

                app.Post("OnClickResolvePayment", "ebResoultionCode", "");
                Assert.Contains("Resolution Code is required.", app.Html);
                Assert.Equal("UNMATC", app.Scalar("SELECT Status FROM Payment WHERE PaymentKey = 3"));

                app.Post("OnClickClear");
                Assert.Equal("", app.Value("ebResolvedBy"));
                Assert.Equal("", app.Value("ebResolvedOn"));

                app.Post("OnClickResolvePayment", "ebResoultionCode", "VO", "ebResolvedBy", "E200", "ebResolvedOn", "12/01/2026 10:30 AM");
                Assert.StartsWith("/Desktop.aspx", app.Url);
                Assert.Contains("ResolvePaymentApplet closed with True, Save", app.Html);
                Assert.Equal("RESOLV|RES|VO|E200|2026-12-01 10:30:00", app.Scalar(
                    "SELECT Status || '|' || UnmatchedResolution || '|' || ResolutionCode || '|' || ResolvedByID || '|' || ResolvedDateTime FROM Payment WHERE PaymentKey = 3"));
            }
        }

        [Fact]
        public void RefusesWhatCannotBeResolved()
        {
            Repo.FreshDatabase();
            var missing = new Payment { PaymentKey = 999 };
            missing.Resolution.Code = "VO";
            Assert.Equal(Payment.ResultCodes.NOTFound, missing.ResolvePayment().Code);

            var applied = new Payment { PaymentKey = 1 };
            applied.LoadByKey();
            applied.Resolution.Code = "VO";
            applied.ResolvedBy.EmployeeID = "E100";
            Assert.Equal(Payment.ResultCodes.NOTUnmatched, applied.ResolvePayment().Code);

            var unmatched = new Payment { PaymentKey = 4 };
            unmatched.LoadByKey();
            unmatched.Resolution.Code = "NOPE";
            unmatched.ResolvedBy.EmployeeID = "E100";
            Result r = unmatched.ResolvePayment();
            Assert.False(r.IsSuccess);
            Assert.Equal(Payment.ResultCodes.UNKNOWNResolution, r.Code);
            unmatched.LoadByKey();
            Assert.Equal("UNMATC", unmatched.Status);
        }
    }
}
