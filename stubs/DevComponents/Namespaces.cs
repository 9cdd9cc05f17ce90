// Stand-in for DevComponents DotNetBar: the Charts and SuperGrid namespaces, which the project imports but
// does not use; an internal marker makes each namespace exist.
namespace DevComponents.DotNetBar.Charts { internal static class NamespaceMarker { } }
namespace DevComponents.DotNetBar.SuperGrid { internal static class NamespaceMarker { } }
