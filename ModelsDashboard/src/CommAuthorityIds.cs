namespace Models.Dashboard
{
    /// <summary>
    /// Privilege ids of the parts of the correspondence dashboard (from 1141, a range no
    /// other privilege takes): the dashboard itself and its counters.
    /// </summary>
    public enum CommAuthorityIds
    {
        DashBoard = 1141,
        OutgoingTransactions = 1142,
        IncomingTransactions = 1143,
        TransactionPending = 1144,
        DecisionRegistration = 1145
    }
}
