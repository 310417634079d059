/*
 * Assigns an AC_Authority to a user with an optional start and end date, a default flag and a
 * notification-sent flag. IsDeleted, DeletedBy and DeletedDate let a row be marked deleted while
 * it is still stored, so readers need to filter on IsDeleted to skip such rows.
 */
namespace DAL.Common
{
    using System;
    
    public partial class SecurityUserAuthority
    {
        public int SecurityUserAuthorityCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int AuthorityCode { get; set; }
        public bool IsDefault { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public bool NotificationSent { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<int> DeletedBy { get; set; }
        public Nullable<System.DateTime> DeletedDate { get; set; }
    
        public virtual AC_Authority AC_Authority { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}
