namespace DAL.Base45
{
    /// <summary>
    /// The Turn value of the signature row that is waiting for the department manager now.
    /// </summary>
    public enum SignaturTurns
    {
        DepartmentManager = 0
    }
}
