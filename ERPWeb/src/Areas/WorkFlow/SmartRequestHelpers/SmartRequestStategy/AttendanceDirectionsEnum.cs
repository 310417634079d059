namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStategy
{
    /// <summary>Directions of a finger-print (attendance) record, by their look-up codes.</summary>
    public enum AttendanceDirectionsEnum
    {
        CheckIn = 0,
        CheckOut = 1
    }
}
