// Gives the namespace that the e-mail template controller imports; no member of it is used.
namespace BLL.Base.Services.EntityHistory
{
    internal static class EntityHistoryNamespace
    {
    }
}
