// Gives the namespace that the academic controllers import; no member of it is used.
namespace DALTATO.Integration.Services.Interfaces
{
    internal static class AcademicDALTATOIntegrationServicesInterfacesNamespace
    {
    }
}
