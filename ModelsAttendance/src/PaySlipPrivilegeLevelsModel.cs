namespace Models.Attendance
{
    /// <summary>
    /// One employee level whose pay slips a pay slip privilege opens.
    /// </summary>
    public class PaySlipPrivilegeLevelsModel
    {
        public int LevelCode { get; set; }
    }
}
