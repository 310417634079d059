// Gives the namespace that the applicant-portal controllers import; no member of it is used.
namespace BLL.Recruitment.Managers
{
    internal static class ManagersNamespace
    {
    }
}
