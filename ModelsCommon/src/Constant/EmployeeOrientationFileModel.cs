/*
 * One file of an employee's orientation: the orientation and file codes, the orientation name,
 * English and Arabic descriptions, the file name and its subtitles. IsFirstFile and IsLastFile
 * mark whether this file starts or ends the orientation's files.
 */
using System;
using System.Collections.Generic;

namespace Models.Common.Constant
{
    public class EmployeeOrientationFileModel
    {
        public int EmployeeCode { get; set; }
        public string FileDescriptionAr { get; set; }
        public string FileDescriptionEn { get; set; }
        public string FileName { get; set; }
        public bool IsFirstFile { get; set; }
        public bool IsLastFile { get; set; }
        public int OrientationCode { get; set; }
        public int OrientationFileCode { get; set; }
        public string OrientationName { get; set; }
        public List<global::Models.Common.OrientationsFilesSubtitleModel> OrientationsFilesSubtitles { get; set; }
    }
}
