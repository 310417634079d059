// Gives the namespace that the training controllers import; no member of it is used.
namespace ERPWeb.Common
{
    internal static class TrainingCommonNamespace
    {
    }
}
