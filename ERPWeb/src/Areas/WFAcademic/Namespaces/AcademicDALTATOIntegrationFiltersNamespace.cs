// Gives the namespace that the academic controllers import; no member of it is used.
namespace DALTATO.Integration.Filters
{
    internal static class AcademicDALTATOIntegrationFiltersNamespace
    {
    }
}
