namespace Models.WorkFlow
{
    /// <summary>
    /// The time sheet part of a master request; a request that follows another shows its parent's.
    /// </summary>
    public class TimeSheetRequestDetailModel
    {
        public int? MasterRequestCode { get; set; }
    }
}
