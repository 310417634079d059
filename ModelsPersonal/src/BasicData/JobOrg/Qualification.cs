namespace Models.Personal.BasicData.JobOrg
{
    /// <summary>
    /// The Qualification look-up screen's privilege ids (from 42211).
    /// </summary>
    public static class Qualification
    {
        public enum SecurityPrivilegeIDs
        {
            Preview = 42211,
            Add = 42212,
            Modify = 42213,
            Delete = 42214
        }
    }
}
