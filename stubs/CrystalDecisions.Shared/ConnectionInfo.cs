// Part of the Crystal Reports stand-in: the database logon of a report's tables (named by the code only).
namespace CrystalDecisions.Shared
{
    public class ConnectionInfo
    {
    }
}
