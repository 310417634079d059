// Gives the type that the academic controllers import statically; no member of it is used.
namespace WFProcedure.DALTATOWebClients
{
    internal static class Client
    {
    }
}
