// Gives the namespace that the training controllers import; no member of it is used.
namespace Portal.Resources
{
    internal static class TrainingPortalResourcesNamespace
    {
    }
}
