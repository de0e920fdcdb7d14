// Stand-in for the platform's system configuration (ServerApplication.SysConfig), written for this project: its
// culture is the request's culture (Web.config, globalization).
namespace Welririx.Core
{
    using System.Globalization;

    public class SystemConfiguration
    {
        internal static readonly SystemConfiguration Current = new SystemConfiguration();

        public SystemConfiguration Config { get { return this; } }

        /// <summary>The date and time patterns of the current culture (ShortDatePattern, ...).</summary>
        public DateTimeFormatInfo CultureInfo { get { return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat; } }
    }
}
