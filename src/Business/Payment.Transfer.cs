namespace Welririx.Billing
{
    using System;
    using Welririx.Core;

    public partial class Payment
    {
        public partial struct ResultCodes
        {
            public const long UNKNOWNAccount = 7512007;
        }

        public const string StatusTransferred = "XFER";

        /// <summary>
        /// An unmatched payment moves to the account whose number Account holds; it takes the status XFER and the
        /// unmatched resolution XFER, and keeps who transferred it and when (the time given, else the one set, else now).
        /// </summary>
        public Result TransferUnMatchedPayment(DateTime p_dtTransfer)
        {
            Payment stored;
            Result result = Stored(out stored);
            if (!result.IsSuccess) return result;
            if (stored.Status != StatusUnmatched)
                return new Result(this, ResultCodes.NOTUnmatched, ResultSeverity.Error, "Only an unmatched payment can be transferred; this one is " + stored.Status + ".");
            result = Account.Load();
            if (!result.IsSuccess) return result;
            if (result.IsNoDataFound)
                return new Result(this, ResultCodes.UNKNOWNAccount, ResultSeverity.Error, "There is no account \"" + Account.Number + "\".");
            if (ResolvedBy.LoadByKey().IsNoDataFound)
                return new Result(this, ResultCodes.UNKNOWNEmployee, ResultSeverity.Error, "There is no employee \"" + ResolvedBy.EmployeeID + "\".");
            if (p_dtTransfer != NullDefault.DateTimeDefault) ResolvedDateTime = p_dtTransfer;
            else if (ResolvedDateTime == NullDefault.DateTimeDefault) ResolvedDateTime = ServerApplication.GetDateNow();
            Status = StatusTransferred;
            UnmatchedResolution = StatusTransferred;
            return base.Update(); // the payment keeps the number it was keyed in with
        }
    }
}
