// Stand-in for the platform's Welririx.Core basics (Result, Converter, NullDefault), written for this project.
namespace Welririx.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Gives the stubbed platform's outcome type and the sentinels and conversions that components
    /// and controls use for empty values. A Result joined with + collects the parts of both sides,
    /// takes the highest severity, and copies its code, sender and description from the first error
    /// or, failing that, the first part with a code. NullDefault holds one "nothing" value per
    /// type: MinValue stands for an empty date, and Converter turns such a date back into the empty
    /// string. Each Converter cast gives that value for null or DBNull, and for text that will not
    /// parse. ChangeType picks the cast by the target type, looking through Nullable. For an enum
    /// it reads numeric text as the value, other text as a name in any case, and empty text as the
    /// enum's default.
    /// </summary>
    public enum ResultSeverity { Information, Warning, Error, Severe, Fatal }

    /// <summary>One outcome, or several combined with +. Error or worse makes the whole not a success.</summary>
    public class Result
    {
        private readonly List<Result> m_parts = new List<Result>();
        private bool m_noData;

        public Result(object sender, long code, ResultSeverity severity, string description)
        {
            Sender = sender;
            Code = code;
            Severity = severity;
            Description = description;
        }

        /// <summary>An outcome caused by an exception; its message follows the description.</summary>
        public Result(object sender, long code, ResultSeverity severity, string description, Exception exception)
            : this(sender, code, severity, exception == null ? description : description + " (" + exception.Message + ")")
        {
            Exception = exception;
        }

        private Result() { Severity = ResultSeverity.Information; }

        /// <summary>A fresh success every time: callers add to it with +=.</summary>
        public static Result Success { get { return new Result(); } }

        /// <summary>A success that says the row asked for was not there.</summary>
        public static Result NoDataFound { get { return new Result { m_noData = true }; } }

        public object Sender { get; private set; }
        public long Code { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Description { get; private set; }
        public Exception Exception { get; private set; }

        public bool IsSuccess { get { return Severity < ResultSeverity.Error; } }
        public bool HasFailed { get { return !IsSuccess; } }
        public bool IsNoDataFound { get { return m_noData; } }

        /// <summary>The error parts, first one first.</summary>
        public IEnumerable<Result> Errors { get { return m_parts.Where(p => !p.IsSuccess); } }

        public static Result operator +(Result a, Result b)
        {
            if (a == null) return b ?? Success;
            if (b == null) return a;
            Result r = new Result();
            foreach (Result x in new[] { a, b })
            {
                if (x.m_parts.Count > 0) r.m_parts.AddRange(x.m_parts);
                else if (x.Sender != null || x.Severity != ResultSeverity.Information) r.m_parts.Add(x);
                r.m_noData |= x.m_noData;
            }
            // The first error speaks for the whole; with none, the first part that carries a code (a warning) does.
            Result first = r.m_parts.FirstOrDefault(p => !p.IsSuccess) ?? r.m_parts.FirstOrDefault(p => p.Code != 0);
            if (first != null)
            {
                r.Severity = r.m_parts.Max(p => p.Severity);
                r.Code = first.Code;
                r.Sender = first.Sender;
                r.Description = first.Description;
            }
            return r;
        }

        /// <summary>Codes that the platform's components give.</summary>
        public enum DefaultResultCode : long { UpdateFailureRecordModified = 6006 }

        public override string ToString()
        {
            return IsSuccess ? "Success" : string.Join("; ", Errors.Select(e => e.Description));
        }
    }

    /// <summary>The values that stand for "nothing" in components and controls.</summary>
    public static class NullDefault
    {
        public const string StringDefault = "";
        public const int IntDefault = 0;
        public const long LongDefault = 0;
        public const double DoubleDefault = 0;
        public const decimal DecimalDefault = 0m;
        public const bool BoolDefault = false;
        public static readonly DateTime DateTimeDefault = DateTime.MinValue;
    }

    /// <summary>Null-safe conversions between control values, cells and component properties.</summary>
    public static class Converter
    {
        public static string CastToString(object value)
        {
            if (value == null || value is DBNull) return NullDefault.StringDefault;
            if (value is DateTime) return (DateTime)value == NullDefault.DateTimeDefault ? NullDefault.StringDefault : ((DateTime)value).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static int CastToInt(object value)
        {
            int i;
            if (value is int) return (int)value;
            if (value == null || value is DBNull) return NullDefault.IntDefault;
            if (value is IConvertible && !(value is string)) return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            return int.TryParse(value.ToString().Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out i) ? i : NullDefault.IntDefault;
        }

        public static long CastToLong(object value)
        {
            long l;
            if (value == null || value is DBNull) return NullDefault.LongDefault;
            if (value is IConvertible && !(value is string)) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return long.TryParse(value.ToString().Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out l) ? l : NullDefault.LongDefault;
        }

        public static double CastToDouble(object value)
        {
            double d;
            if (value == null || value is DBNull) return NullDefault.DoubleDefault;
            if (value is IConvertible && !(value is string)) return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return double.TryParse(value.ToString().Trim().TrimStart('$'), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : NullDefault.DoubleDefault;
        }

        public static decimal CastToDecimal(object value)
        {
            decimal d;
            if (value == null || value is DBNull) return NullDefault.DecimalDefault;
            if (value is IConvertible && !(value is string)) return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            return decimal.TryParse(value.ToString().Trim().TrimStart('$'), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : NullDefault.DecimalDefault;
        }

        public static decimal ConvertToDecimal(object value) { return CastToDecimal(value); }

        public static DateTime CastToDateTime(object value)
        {
            DateTime d;
            if (value is DateTime) return (DateTime)value;
            if (value == null || value is DBNull) return NullDefault.DateTimeDefault;
            return DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : NullDefault.DateTimeDefault;
        }

        public static bool CastToBool(object value)
        {
            if (value is bool) return (bool)value;
            if (value == null || value is DBNull) return NullDefault.BoolDefault;
            return StringToBoolean(value.ToString());
        }

        /// <summary>"True", "true", "on", "1", "Y" are true; anything else, the empty string included, is false.</summary>
        public static bool StringToBoolean(string value)
        {
            if (value == null) return false;
            switch (value.Trim().ToLowerInvariant())
            {
                case "true": case "on": case "1": case "y": case "yes": case "checked": return true;
                default: return false;
            }
        }

        /// <summary>Turns a text or cell value into the given property type.</summary>
        public static object ChangeType(object value, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (value != null && t.IsInstanceOfType(value)) return value;
            if (t == typeof(string)) return CastToString(value);
            if (t == typeof(int)) return CastToInt(value);
            if (t == typeof(long)) return CastToLong(value);
            if (t == typeof(double)) return CastToDouble(value);
            if (t == typeof(decimal)) return CastToDecimal(value);
            if (t == typeof(DateTime)) return CastToDateTime(value);
            if (t == typeof(bool)) return CastToBool(value);
            if (t == typeof(char)) { string s = CastToString(value); return s.Length > 0 ? s[0] : '\0'; }
            if (t.IsEnum)
            {
                string s = CastToString(value);
                if (s.Length == 0) return Activator.CreateInstance(t);
                int i;
                if (int.TryParse(s, out i)) return Enum.ToObject(t, i);
                return Enum.Parse(t, s, true);
            }
            return value;
        }
    }
}
