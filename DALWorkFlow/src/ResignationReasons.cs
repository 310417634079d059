/*
 * Lists a resignation reason keyed by a byte code, with English and Arabic names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class ResignationReasons
    {
        public byte ResignationCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
