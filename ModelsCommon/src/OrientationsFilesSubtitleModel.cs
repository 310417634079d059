using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// A subtitle file of an orientation's file, kept under OrientationFils/&lt;orientation&gt;/&lt;file&gt;.
    /// </summary>
    public class OrientationsFilesSubtitleModel
    {
        public int? OrientationCode { get; set; }
        public int? OrientationFileCode { get; set; }
        public string FileName { get; set; }
    }
}
