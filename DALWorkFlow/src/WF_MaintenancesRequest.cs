/*
 * Adds a maintenance type to the master request with the same MasterRequestCode, stored both as a
 * code and as a navigation reference.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MaintenancesRequest
    {
        public int MasterRequestCode { get; set; }
        public int MaintenanceTypeCode { get; set; }
        public virtual WF_MaintenanceType WF_MaintenanceType { get; set; }
    }
}
