namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ReimbursementDocument
    {
        public Nullable<int> MasterRequestCode { get; set; }
    }
}
