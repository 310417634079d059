// Part of the IIS management stand-in: an application pool's settings.
namespace Microsoft.Web.Administration
{
    public class ApplicationPool
    {
        public string Name { get; set; }

        public string ManagedRuntimeVersion { get; set; }

        public bool Enable32BitAppOnWin64 { get; set; }

        public ManagedPipelineMode ManagedPipelineMode { get; set; }
    }
}
