// Stands in for the KiltaMobiili.WebApi.Requests and .Responses namespaces that the first commit
// lacks: EvdanorApp.cs imports them and uses no type from them, so they only need to exist.
namespace KiltaMobiili.WebApi.Requests
{
    /// <summary>
    /// Keeps the namespace in the assembly; holds nothing.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace KiltaMobiili.WebApi.Responses
{
    /// <summary>
    /// Keeps the namespace in the assembly; holds nothing.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
