namespace Models.Attendance.Policy
{
    /// <summary>
    /// The common part of every attendance policy: its key, kind and how many shift periods
    /// (1 to 3) it covers.
    /// </summary>
    public class PolicyModel
    {
        public int PolicyCode { get; set; }

        public byte PolicyTypeCode { get; set; }

        public int? SplitShiftsCount { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
