namespace Welririx.Billing.Tests
{
    using Welririx.Core;
    using Xunit;

    public class ResultTests
    {
        [Fact]
        public void CombiningKeepsTheFirstErrorAndTheNoDataFlag()
        {
            Result r = Result.Success;
            r += Result.Success;
            Assert.True(r.IsSuccess);
            Assert.True(Result.Success.IsSuccess);

            r += Result.NoDataFound;
            Assert.True(r.IsSuccess);
            Assert.True(r.IsNoDataFound);

            r += new Result(this, 7512997, ResultSeverity.Error, "first");
            r += new Result(this, 2016, ResultSeverity.Error, "second");
            Assert.False(r.IsSuccess);
            Assert.True(r.IsNoDataFound);
            Assert.Equal(7512997, r.Code);
            Assert.True(Result.Success.IsSuccess);

            Result warning = Result.Success + new Result(this, 5, ResultSeverity.Warning, "only a warning");
            Assert.True(warning.IsSuccess);
        }
    }
}
