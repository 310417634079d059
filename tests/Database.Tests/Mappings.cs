using AutoMapper;
using BLL.Common;
using BLL.WorkFlow;

namespace Database.Tests
{
    /// <summary>
    /// The AutoMapper mappings the web start configures, set up once for every test class that maps through the
    /// program's repositories (Mapper.Initialize may be called only once a process).
    /// </summary>
    internal static class Mappings
    {
        static Mappings()
        {
            Mapper.Initialize(cfg =>
            {
                CommonAutoMapperConfig.Configure(cfg);
                WorkFlowAutoMapperConfig.Configure(cfg);
            });
        }

        /// <summary>Runs the static constructor (once).</summary>
        public static void Initialize()
        {
        }
    }
}
