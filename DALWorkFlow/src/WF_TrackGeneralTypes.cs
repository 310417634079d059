/*
 * Links a general type to a track through a nullable TrackId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackGeneralTypes
    {
        public int GeneralTypeCode { get; set; }
        public Nullable<int> TrackId { get; set; }
    }
}
