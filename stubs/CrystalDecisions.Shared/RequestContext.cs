// Part of the Crystal Reports stand-in: the request a cached report is built for.
namespace CrystalDecisions.Shared
{
    public class RequestContext
    {
    }
}
