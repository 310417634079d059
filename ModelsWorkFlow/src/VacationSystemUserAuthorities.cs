namespace Models.WorkFlow
{
    /// <summary>
    /// Privileges of the workflow screens checked by their id (the screen id times ten plus the action).
    /// </summary>
    public enum VacationSystemUserAuthorities
    {
        CompensationRequestFinalDayRestSignature = 41962, // value not given by the first commit
        CompensationRequestFinalDayRestSignatureEdit = 41963, // value not given by the first commit
        CompensationRequestFinalDayRestSignatureSave = 41964 // value not given by the first commit
    }
}
