using AutoMapper;
using BLL.Appraisal;
using Domain.Appraisal;

namespace Appraisal.Tests
{
    /// <summary>
    /// The appraisal maps, set up once for the test run as the program sets them up at start; and a
    /// unit of work that counts its commits.
    /// </summary>
    internal static class AppraisalFixture
    {
        private static readonly object Gate = new object();
        private static bool _mapped;

        public static void Map()
        {
            lock (Gate)
            {
                if (_mapped) return;
                Mapper.Initialize(AppraisalAutoMapperConfig.Configure);
                _mapped = true;
            }
        }
    }

    internal class CountingUoW : IAppraisalUoW
    {
        public int Commits;

        public int Commit()
        {
            Commits++;
            return 1;
        }
    }
}
