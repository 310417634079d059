using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The disclaimer conditions chosen for a user type.
    /// </summary>
    public class SaveUserTypeDisclaimerConditionModel
    {
        public int UserTypeCode { get; set; }
        public int[] SelectedIds { get; set; }
    }
}
