// Part of the RazorEngine stand-in. A caller imports RazorEngine.Templating (the template services) and uses
// none of it, so this replacement only gives the namespace.
namespace RazorEngine.Templating
{
    internal static class TemplatingNamespace
    {
    }
}
