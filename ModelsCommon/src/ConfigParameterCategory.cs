/*
 * Configuration categories: dashboard (1) and work settings (2); ConfigParameterCategories gives
 * the same numbers other names.
 */
namespace Models.Common
{
    public enum ConfigParameterCategory
    {
        DashboardConfig = 1,
        WORKSETTINGS = 2
    }
}
