namespace ERPWeb.Helper
{
    /// <summary>
    /// The HRApproval of a request: 0 while HR has not confirmed it.
    /// </summary>
    public enum HrApproval
    {
        NotConfirmed = 0,
        NotApproved = NotConfirmed
    }
}
