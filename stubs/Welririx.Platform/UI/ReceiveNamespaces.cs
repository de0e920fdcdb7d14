// Namespaces of the platform that the receive-payment applet imports but takes no type from; written for this project.
namespace Welririx.Core.Reporting { internal static class ReceiveNamespaceMarker { } }
namespace Welririx.Core.Storage { internal static class ReceiveNamespaceMarker { } }
namespace Welririx.Core.Transaction { internal static class ReceiveNamespaceMarker { } }
namespace Welririx.Security.Cryptography { internal static class ReceiveNamespaceMarker { } }
