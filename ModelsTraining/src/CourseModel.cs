/*
 * A course with its outline list, its client and branch, and its names. The cover photo is held
 * both as a file name and as raw bytes.
 */
using System.Collections.Generic;

namespace Models.Training
{
    public class CourseModel
    {
        public int? CourseCode { get; set; }
        public List<CourseOutLineModel> CourseOutLines { get; set; }
        /// <summary>
        /// ClientCode and BranchId are plain ints, so they are 0 when unset. CourseOutLines has no
        /// initializer and is null until it is assigned.
        /// </summary>
        public int ClientCode { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string CoverPhotoFileName { get; set; }
        public byte[] CoverPhotoContent { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
