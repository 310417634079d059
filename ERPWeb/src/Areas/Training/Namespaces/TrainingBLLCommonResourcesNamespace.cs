// Gives the namespace that the training controllers import; no member of it is used.
namespace BLL.Common.Resources
{
    internal static class TrainingBLLCommonResourcesNamespace
    {
    }
}
