/*
 * Three int constants, 1 to 3, whose names start with PMS_; callers compile the values in.
 */
namespace Models.Common
{
    public static class SecurityIdsEnum
    {
        public const int PMS_CompetencySettings_CompetencyManagerEvaluation = 1;
        public const int PMS_CompetencySettings_SaveCompetencyManagerEvaluation = 2;
        public const int PMS_Monitoing_Objective_KPI = 3;
    }
}
