namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ResidenceRequest
    {
        public virtual WF_ResidenceTypes WF_ResidenceTypes { get; set; }
    }
}
