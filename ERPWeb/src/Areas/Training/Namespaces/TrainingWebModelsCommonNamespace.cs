// Gives the namespace that the training controllers import; no member of it is used.
namespace ERPWeb.WebModels.Common
{
    internal static class TrainingWebModelsCommonNamespace
    {
    }
}
