// Stand-in for the platform's logging (Welririx.Framework.Enterprise.Logging): only the result codes that components
// return and applets compare. Written for this project.
namespace Welririx.Framework.Enterprise.Logging
{
    public static class Logger
    {
        public enum ResultCode : long { NotFoundFile = 6001 }
    }
}
