/*
 * Holds the general request type chosen for a master request, by code and by navigation.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_GeneralsRequest
    {
        public int MasterRequestCode { get; set; }
        public virtual WF_GeneralRequestType WF_GeneralRequestType { get; set; }
        public int GeneralRequestTypeCode { get; set; }
    }
}
