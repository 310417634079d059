// Gives the namespace that the training controllers import; no member of it is used.
namespace ERPWeb.WebModels.Shared
{
    internal static class TrainingWebModelsSharedNamespace
    {
    }
}
