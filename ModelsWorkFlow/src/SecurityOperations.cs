namespace Models.WorkFlow
{
    /// <summary>
    /// Privilege ids of the work-flow request screens.
    /// </summary>
    public enum SecurityOperations
    {
        ProvideWorkflowAtAnyTime = 1132,
        WffrChangePaymentNo = 1133 // value not given by the first commit
    }
}
