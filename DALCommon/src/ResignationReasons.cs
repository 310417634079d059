/*
 * Resignation reason record keyed by a byte code, with an optional general terminated code, a
 * nullable turnover flag and two required flags.
 */
namespace DAL.Common
{
    using System;
    
    public partial class ResignationReasons
    {
        public byte ResignationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<int> GeneralTerminatedCode { get; set; }
        public Nullable<bool> NotCalculatedWithTurnover { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public bool HideFromRequest { get; set; }
    }
}
