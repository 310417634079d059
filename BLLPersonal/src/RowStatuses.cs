namespace BLL.Personal
{
    /// <summary>
    /// The RowStatusCode of a delegation row: Active is in force; InActive (as DAL.WorkFlow.RowStatus)
    /// is not, a deleted delegation or one that waits for its delegation request.
    /// </summary>
    public enum RowStatuses
    {
        Active = 1, // value not given by the first commit
        InActive = (int)DAL.WorkFlow.RowStatus.InActive
    }
}
