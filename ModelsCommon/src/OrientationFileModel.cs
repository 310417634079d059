/*
 * A file attached to an orientation, with its file name and Arabic and English descriptions.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class OrientationFileModel
    {
        public string FileDescriptionAr { get; set; }
        public string FileDescriptionEn { get; set; }
        public string FileName { get; set; }
        public int OrientationCode { get; set; }
        public int OrientationFileCode { get; set; }
    }
}
