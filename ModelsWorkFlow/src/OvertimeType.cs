namespace Models.WorkFlow
{
    /// <summary>
    /// Overtime type codes (WF_OvertimeType) the final signature screen tells apart: the morning window (8), the
    /// evening window (9) and the code 11 row that blends the morning and evening factors (OvertimeTypeRepository).
    /// </summary>
    public enum OvertimeType
    {
        Morning_Overtime = 8,
        Evening_Overtime = 9,
        Morning_Evening_Overtime = 11
    }
}
