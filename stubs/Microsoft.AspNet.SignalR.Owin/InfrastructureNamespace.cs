// Part of the Microsoft.AspNet.SignalR.Owin stand-in: gives the namespace a controller imports; no member is
// called.
namespace Microsoft.AspNet.SignalR.Owin.Infrastructure
{
    internal static class InfrastructureNamespace
    {
    }
}
