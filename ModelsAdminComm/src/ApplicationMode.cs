namespace Models.AdminComm
{
    /// <summary>
    /// The administrative communication mode of the branch (AppSettings.ACMode) as the employee
    /// correspondence screens name it: Education is the mode 26 of ACMode.
    /// </summary>
    public enum ApplicationMode
    {
        Education = 26,
        General = 1 // value not given by the first commit
    }
}
