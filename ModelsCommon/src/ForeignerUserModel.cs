/*
 * A recruitment applicant account with its names, e-mail, phone, photo, user name and active flag.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class ForeignerUserModel : IAuditModel
    {
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, unlike the int code in ForeignerLoggedUser.
        /// </summary>
        public int? ForeignerUserCode { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public string PersonalPhoto { get; set; }
        public string PhoneNumber { get; set; }
        public string UserName { get; set; }
    }
}
