namespace Welririx.Billing
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.ConfigurationNew.Derived.Billing;
    using Welririx.Framework.Enterprise.Logging;

    /// <summary>How the payment was made (card, check, miscellaneous details), received and noted; and its update.</summary>
    public partial class Payment
    {
        public partial struct ResultCodes
        {
            /// <summary>Update found no payment to write over.</summary>
            public const long NODATAFound = 6007;
            public const long UNKNOWNSource = 7512008;
        }

        [Column] public string CardBank { get; set; }

        private static BillingConfig Config { get { return ServerApplication.ConfigContext.GetConfig("Billing") as BillingConfig; } }

        /// <summary>
        /// Writes the payment for the account whose number it carries (a screen may change only the number); an
        /// unknown number, source or receiving employee is refused, and a payment that is no longer there gives NODATAFound.
        /// </summary>
        public override Result Update()
        {
            string sNumber = Converter.CastToString(Account.Number);
            if (sNumber.Length > 0)
            {
                Result load = Account.Load();
                if (!load.IsSuccess || load.IsNoDataFound)
                {
                    Account.Number = sNumber;
                    return new Result(this, ResultCodes.UNKNOWNAccount, ResultSeverity.Error, "There is no account " + sNumber + ".");
                }
                AccountNumber = sNumber;
            }
            Result known = CheckSourceAndReceiver();
            if (!known.IsSuccess) return known;
            Result result = base.Update();
            return result.IsSuccess ? result : new Result(this, ResultCodes.NODATAFound, ResultSeverity.Error, result.Description);
        }

        /// <summary>A payment source or receiving employee that is given must exist.</summary>
        private Result CheckSourceAndReceiver()
        {
            if (Converter.CastToString(Source.Code).Length > 0 && Source.LoadByID().IsNoDataFound)
                return new Result(this, ResultCodes.UNKNOWNSource, ResultSeverity.Error, "There is no payment source " + Source.Code + ".");
            if (Converter.CastToString(ReceivedBy.EmployeeID).Length > 0 && ReceivedBy.LoadByKey().IsNoDataFound)
                return new Result(this, ResultCodes.UNKNOWNEmployee, ResultSeverity.Error, "There is no employee " + ReceivedBy.EmployeeID + ".");
            return Result.Success;
        }

        /// <summary>The configured list "PaymentMethod".</summary>
        public Result GetPaymentMethodList(ref DataTable p_dtMethods)
        {
            BillingConfig config = Config;
            if (config == null) return new Result(this, (long)Logger.ResultCode.NotFoundFile, ResultSeverity.Error, "The billing configuration file was not found.");
            TypesConfigElement methods = config.Config.Items.GetTypesElement("PaymentMethod");
            if (methods == null || methods.Types.Count == 0)
                return new Result(this, LPConstants.NODEPAYMENTMETHOD, ResultSeverity.Warning, "The billing configuration names no payment method.");
            p_dtMethods = new DataTable();
            p_dtMethods.Columns.Add("id");
            p_dtMethods.Columns.Add("value");
            foreach (TypeConfigElement method in methods.Types) p_dtMethods.Rows.Add(method.ID, method.Value);
            return Result.Success;
        }

        /// <summary>The smallest coin is the least value of the configured list "CashDenomination" (a cent without one).</summary>
        public bool IsValidCashRounding(ref string p_sRoundedAmount)
        {
            BillingConfig config = Config;
            TypesConfigElement coins = config == null ? null : config.Config.Items.GetTypesElement("CashDenomination");
            decimal dCoin = (coins == null ? Enumerable.Empty<decimal>() : coins.Types.Select(t => Converter.CastToDecimal(t.Value)).Where(v => v > 0))
                .DefaultIfEmpty(0.01m).Min();
            decimal dRounded = Math.Round(Amount / dCoin, MidpointRounding.AwayFromZero) * dCoin;
            p_sRoundedAmount = dRounded.ToString("0.00", CultureInfo.InvariantCulture);
            return dRounded == Amount;
        }

        /// <summary>The digits of a card number (spaces and dashes between them allowed), or "" when it holds anything else.</summary>
        private static string CardDigits(string p_sCardNumber)
        {
            string s = Converter.CastToString(p_sCardNumber).Replace(" ", "").Replace("-", "");
            return s.All(c => c >= '0' && c <= '9') ? s : NullDefault.StringDefault;
        }

        /// <summary>A card number has 12 to 19 digits and passes the Luhn check.</summary>
        public Result ValidateCreditCardDigits(string p_sCardNumber, ref bool p_bValid)
        {
            string s = CardDigits(p_sCardNumber);
            int iSum = 0;
            for (int i = 0; i < s.Length; i++)
            {
                int d = s[s.Length - 1 - i] - '0';
                if (i % 2 == 1) d = d * 2 > 9 ? d * 2 - 9 : d * 2;
                iSum += d;
            }
            p_bValid = s.Length >= 12 && s.Length <= 19 && iSum % 10 == 0;
            return Result.Success;
        }

        /// <summary>The card's issuer by the number's prefix: VISA, MASTERCARD, AMEX, DISCOVER, or OTHER.</summary>
        public Result GetCreditCardType(string p_sCardNumber, ref string p_sCardType)
        {
            string s = CardDigits(p_sCardNumber);
            Func<int, int> prefix = n => s.Length >= n ? int.Parse(s.Substring(0, n)) : 0;
            if (s.StartsWith("4")) p_sCardType = "VISA";
            else if ((prefix(2) >= 51 && prefix(2) <= 55) || (prefix(4) >= 2221 && prefix(4) <= 2720)) p_sCardType = "MASTERCARD";
            else if (prefix(2) == 34 || prefix(2) == 37) p_sCardType = "AMEX";
            else if (prefix(4) == 6011 || prefix(2) == 65 || (prefix(3) >= 644 && prefix(3) <= 649)) p_sCardType = "DISCOVER";
            else p_sCardType = s.Length > 0 ? "OTHER" : NullDefault.StringDefault;
            return Result.Success;
        }

        /// <summary>MM/YY of a month that has not ended yet (a card is good through the last day of its month).</summary>
        public Result IsValidExpirationMonthYear(string p_sMonthYear, ref bool p_bValid)
        {
            DateTime dtDate = NullDefault.DateTimeDefault;
            p_bValid = ConvertMMYYToDate(p_sMonthYear, ref dtDate).IsSuccess && dtDate >= ServerApplication.GetDateNow().Date;
            return Result.Success;
        }

        /// <summary>The last day of the month that MM/YY names.</summary>
        public Result ConvertMMYYToDate(string p_sMonthYear, ref DateTime p_dtDate)
        {
            Match m = Regex.Match(Converter.CastToString(p_sMonthYear).Trim(), "^(0[1-9]|1[0-2])/([0-9]{2})$");
            if (!m.Success) return new Result(this, 1, ResultSeverity.Error, "\"" + p_sMonthYear + "\" is no month and year MM/YY.");
            p_dtDate = new DateTime(2000 + int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value), 1).AddMonths(1).AddDays(-1);
            return Result.Success;
        }

        public Result ConvertDateToMMYY(DateTime p_dtDate, ref string p_sMonthYear)
        {
            p_sMonthYear = p_dtDate == NullDefault.DateTimeDefault ? NullDefault.StringDefault : p_dtDate.ToString("MM/yy", CultureInfo.InvariantCulture);
            return Result.Success;
        }
    }
}
