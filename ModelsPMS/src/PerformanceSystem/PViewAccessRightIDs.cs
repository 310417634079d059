namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// Privilege ids of the performance setup screens (company goals, goal types, measure tools, objectives), from 43001.
    /// </summary>
    public enum PViewAccessRightIDs
    {
        CompanyGoal = 43001,
        CompanyGoalAdd = 43002,
        CompanyGoalEdit = 43003,
        CompanyGoalSave = 43004,
        CompanyGoalDelete = 43005,
        GoalType = 43006,
        GoalTypeAdd = 43007,
        GoalTypeEdit = 43008,
        GoalTypeSave = 43009,
        GoalTypeDelete = 43010,
        MeasureTool = 43011,
        MeasureToolAdd = 43012,
        MeasureToolEdit = 43013,
        MeasureToolSave = 43014,
        MeasureToolDelete = 43015,
        Objective = 43016,
        ObjectiveAdd = 43017,
        ObjectiveEdit = 43018,
        ObjectiveSave = 43019,
        ObjectiveDelete = 43020,
    }
}
