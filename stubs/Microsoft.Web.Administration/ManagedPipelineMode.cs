// Part of the IIS management stand-in: how a pool runs managed requests.
namespace Microsoft.Web.Administration
{
    public enum ManagedPipelineMode
    {
        Integrated,
        Classic
    }
}
