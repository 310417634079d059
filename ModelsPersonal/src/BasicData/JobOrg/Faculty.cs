namespace Models.Personal.BasicData.JobOrg
{
    /// <summary>
    /// The Faculty look-up screen's privilege ids (from 42201).
    /// </summary>
    public static class Faculty
    {
        public enum SecurityPrivilegeIDs
        {
            Preview = 42201,
            Add = 42202,
            Modify = 42203,
            Delete = 42204
        }
    }
}
