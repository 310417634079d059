// Gives the namespace that the applicant CV controllers import; no member of it is used.
namespace ERPWeb.WebModels.ModelMapping.Recruitement
{
    internal static class RecruitementModelMappingNamespace
    {
    }
}
