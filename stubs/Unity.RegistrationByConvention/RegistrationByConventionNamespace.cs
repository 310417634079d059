// Part of the Unity.RegistrationByConvention stand-in: gives the namespace UnityConfig imports; no member of it
// is called.
namespace Unity.RegistrationByConvention
{
    internal static class RegistrationByConventionNamespace
    {
    }
}
