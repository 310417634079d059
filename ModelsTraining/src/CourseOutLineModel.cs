using System;

namespace Models.Training
{
    /// <summary>
    /// One heading of a course's outline; a heading under another has its code as ParentCode.
    /// </summary>
    public class CourseOutLineModel
    {
        public Guid? CourseOutLineCode { get; set; }
        public Guid? ParentCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string NameTree { get; set; }
        public string Arabic_NameTree { get; set; }
    }
}
