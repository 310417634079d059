// Gives the namespace that the academic controllers import; no member of it is used.
namespace Models.ERPDto
{
    internal static class AcademicModelsERPDtoNamespace
    {
    }
}
