// Stand-in for the platform's logging (Welririx.Framework.Enterprise.Logging): only the result codes that components
// return and applets compare; and namespaces the modify-payment applet imports but takes no type from. Written for
// this project.
namespace Welririx.Framework.Enterprise.Logging
{
    public static class Logger
    {
        public enum ResultCode : long { NotFoundFile = 6001 }
    }
}

namespace Welririx.Core.Exceptions { internal static class ModifyNamespaceMarker { } }
namespace Welririx.Core.Serialization { internal static class ModifyNamespaceMarker { } }
namespace Welririx.UI.Web.Commands { internal static class ModifyNamespaceMarker { } }
