namespace Models.WorkFlow
{
    /// <summary>
    /// The balance a vacation type is taken from (VacationCollectCode of the vacation type).
    /// </summary>
    public enum VacationCollectCodes : byte
    {
        Annual = 1,
        Normal = 2,
        Exceptional = 3,
        Other = 8
    }
}
