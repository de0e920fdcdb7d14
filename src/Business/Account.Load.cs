namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Data;

    public partial class Account
    {
        public struct ResultCodes
        {
            public const long PICKAccount = 2016;
        }

        /// <summary>
        /// Loads the account whose number is Number (trimmed). When none is, but some begin with it, the account must
        /// be picked (PICKAccount); otherwise NoDataFound, keeping the number.
        /// </summary>
        public override Result Load()
        {
            string number = Converter.CastToString(Number).Trim();
            Result result = LoadBy("Number", number);
            if (!result.IsNoDataFound) return result;
            Number = number;
            if (Converter.CastToInt(Database.Scalar("SELECT COUNT(*) FROM Account WHERE Number LIKE @p0", number + "%")) > 0)
                return new Result(this, ResultCodes.PICKAccount, ResultSeverity.Error, "Account number \"" + number + "\" is not whole: pick the account.");
            return result;
        }
    }
}
