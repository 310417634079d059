namespace Models.Personal.BasicData.JobOrg
{
    /// <summary>
    /// The VacationType look-up screen's privilege ids (from 42221).
    /// </summary>
    public static class VacationType
    {
        public enum SecurityPrivilegeIDs
        {
            Preview = 42221,
            Add = 42222,
            Modify = 42223,
            Delete = 42224
        }
    }
}
