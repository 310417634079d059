// Gives the namespace that the training controllers import; no member of it is used.
namespace Portal
{
    internal static class TrainingPortalNamespace
    {
    }
}
