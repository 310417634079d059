using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// Privileges of the user checked by the request screens.
    /// </summary>
    public enum UserPrivileges
    {
        /// <summary>Adding a request dated in a closed month (the privilege to change a transaction date).</summary>
        PrvAddBackMonthes = (int)CommonPrivileges.ChangeTransactionDate
    }
}
