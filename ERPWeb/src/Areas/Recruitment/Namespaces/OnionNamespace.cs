// Gives the namespace that the recruitment setup controllers import; no member of it is used.
namespace Onion
{
    internal static class OnionNamespace
    {
    }
}
