namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackGeneralTypes
    {
        public int GeneralTypeCode { get; set; }
        public int? TrackId { get; set; }
    }
}
