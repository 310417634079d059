namespace Models.Common
{
    public enum SecurityIdsEnum
    {
        PMS_CompetencySettings_CompetencyManagerEvaluation = 1,
        PMS_CompetencySettings_SaveCompetencyManagerEvaluation = 2,
        PMS_Monitoing_Objective_KPI = 3
    }
}
