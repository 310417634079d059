// Gives the namespace that the applicant CV controllers import; no member of it is used.
namespace Models.Recruitment.ViewModel
{
    internal static class ViewModelNamespace
    {
    }
}
