// Namespaces of the platform that the module's files import but take no type from. Each holds one marker type so
// that its using directive compiles; written for this project.
namespace Welririx.UI.Web.Events { internal static class NamespaceMarker { } }
namespace Welririx.Core.ClassBuilder { internal static class NamespaceMarker { } }
namespace Welririx.Core.Framework { internal static class NamespaceMarker { } }
namespace Welririx.Core.ListBuilder { internal static class NamespaceMarker { } }
namespace Welririx.Core.ProcessForm { internal static class NamespaceMarker { } }
namespace Welririx.Core.Search { internal static class NamespaceMarker { } }
namespace Welririx.Core.SqlQuery { internal static class NamespaceMarker { } }
namespace Welririx.Core.StateManagement { internal static class NamespaceMarker { } }
namespace Welririx.Core.Validation { internal static class NamespaceMarker { } }
namespace Welririx.Presentation { internal static class NamespaceMarker { } }
namespace Welririx.UI.Web.Framework { internal static class NamespaceMarker { } }
namespace Welririx.Core.Logging { internal static class NamespaceMarker { } }
