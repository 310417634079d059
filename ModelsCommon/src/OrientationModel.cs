/*
 * Holds one orientation record: English and Arabic names, a closed flag, audit data, a hiring-date
 * display setting and its list of files.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class OrientationModel
    {
        public string Arabic_Name { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
        public DateTime DisplayFromHiringDate { get; set; }
        public string DisplayFromHiringDateHijri { get; set; }
        public bool IsClosed { get; set; }
        public string Name { get; set; }
        public int? OrientationCode { get; set; }
        public List<OrientationFileModel> OrientationFiles { get; set; }
    }
}
