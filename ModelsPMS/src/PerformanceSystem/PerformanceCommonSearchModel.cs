/*
 * Reuses QuickSearchModel under a performance-system name and declares no members of its own.
 */
using Models.Base;

namespace Models.PMS.PerformanceSystem
{
    public class PerformanceCommonSearchModel : QuickSearchModel
    {
    }
}
