namespace BLL.Personal
{
    /// <summary>
    /// How the other-employee-track screen saves the tracks of a section's employees: Add adds rows,
    /// Edit adds or changes them, AddIfFlowClear fills only the rows that have no track yet.
    /// </summary>
    public enum OtherEmployeeTrackStatus
    {
        Add = 1, // value not given by the first commit
        Edit = 2, // value not given by the first commit
        AddIfFlowClear = 3 // value not given by the first commit
    }
}
