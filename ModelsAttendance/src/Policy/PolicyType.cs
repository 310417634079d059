namespace Models.Attendance.Policy
{
    /// <summary>
    /// The kind of an attendance policy, stored as its PolicyTypeCode.
    /// </summary>
    public enum PolicyType : byte
    {
        ComeEarly = 1,
        ComeLate = 2,
        LeaveEarly = 3,
        OverTime = 4,
        WorkingOutWorkTime = 5,
    }
}
