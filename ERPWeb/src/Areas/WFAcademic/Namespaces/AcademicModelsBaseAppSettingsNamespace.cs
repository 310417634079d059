// Gives the namespace that the academic controllers import; no member of it is used.
namespace Models.Base.AppSettings
{
    internal static class AcademicModelsBaseAppSettingsNamespace
    {
    }
}
