// Gives the namespace that the training controllers import; no member of it is used.
namespace Models.Common.DTOs
{
    internal static class TrainingModelsCommonDTOsNamespace
    {
    }
}
