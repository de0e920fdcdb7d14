// Namespaces of the platform that the payment viewer imports but takes no type from; each holds one marker type so
// that its using directive compiles. Written for this project.
namespace Welririx.Core.Connections { internal static class ViewerNamespaceMarker { } }
namespace Welririx.Core.Xml { internal static class ViewerNamespaceMarker { } }
namespace Welririx.Security { internal static class ViewerNamespaceMarker { } }
namespace Welririx.Security.Authentication { internal static class ViewerNamespaceMarker { } }
namespace Welririx.Data { internal static class ViewerNamespaceMarker { } }
namespace Welririx.EDMS { internal static class ViewerNamespaceMarker { } }
