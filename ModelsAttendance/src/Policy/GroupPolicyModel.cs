namespace Models.Attendance.Policy
{
    /// <summary>
    /// A group of attendance policies given to employees together; a GroupPolicyCode marks an existing group.
    /// </summary>
    public class GroupPolicyModel
    {
        public int? GroupPolicyCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
