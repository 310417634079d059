/*
 * Links a nationality code to a track by TrackId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackNationalities
    {
        public int NationalityCode { get; set; }
        public int TrackId { get; set; }
    }
}
