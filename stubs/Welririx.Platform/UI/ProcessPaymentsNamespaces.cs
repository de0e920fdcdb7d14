// Namespaces of the platform that the batch-entry applet imports but takes no type from; written for this project.
namespace Welririx.Core.Collections { internal static class ProcessPaymentsNamespaceMarker { } }
namespace Welririx.Search.SearchLib { internal static class ProcessPaymentsNamespaceMarker { } }
namespace Welririx.UI.Reporting { internal static class ProcessPaymentsNamespaceMarker { } }
namespace Welririx.UI.Web.Base { internal static class ProcessPaymentsNamespaceMarker { } }
namespace Welririx.UI.Web.Resources { internal static class ProcessPaymentsNamespaceMarker { } }
namespace Welririx.UI.Web.UCCs.SearchBox { internal static class ProcessPaymentsNamespaceMarker { } }
