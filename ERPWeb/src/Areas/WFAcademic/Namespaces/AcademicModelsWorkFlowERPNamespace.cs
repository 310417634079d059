// Gives the namespace that the academic controllers import; no member of it is used.
namespace Models.WorkFlow.ERP
{
    internal static class AcademicModelsWorkFlowERPNamespace
    {
    }
}
