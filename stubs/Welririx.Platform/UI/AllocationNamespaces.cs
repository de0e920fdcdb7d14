// Namespaces of the platform that the allocation applets import but take no type from; written for this project.
namespace Welririx.UI.Web.Server { internal static class AllocationNamespaceMarker { } }
namespace Welririx.UI.Web.ServerControls { internal static class AllocationNamespaceMarker { } }
