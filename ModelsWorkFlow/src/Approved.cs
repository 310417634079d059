namespace Models.WorkFlow
{
    /// <summary>
    /// Values of a signature's Approved column as the signature screens post them: 0 awaiting (None, Pending),
    /// 1 approved (Yes), 2 refused (No), 3 the opinion returned to the previous step.
    /// </summary>
    public enum Approved
    {
        Pending = 0,
        None = Pending,
        Approved = 1,
        Yes = Approved,
        Refused = 2,
        No = Refused,
        InverseOpinion = 3
    }
}
