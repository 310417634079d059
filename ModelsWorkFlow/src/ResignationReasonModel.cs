/*
 * A resignation reason: its byte code, its name and Arabic name, and whether it has a different
 * track.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ResignationReasonModel
    {
        public bool HaveDifferentTrack { get; set; }
        public byte ResignationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
