/*
 * A track with an optional code and its detail rows; the detail list starts empty rather than
 * null.
 */
using System.Collections.Generic;
using Models.Common;

namespace Models.AdminComm
{
    public class TrackModel
    {
        public int? TrackCode { get; set; }
        public List<TrackDetailModel> AC_TrackDetail { get; set; } = new List<TrackDetailModel>();
    }
}
