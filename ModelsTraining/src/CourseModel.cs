using System.Collections.Generic;

namespace Models.Training
{
    public class CourseModel
    {
        public int? CourseCode { get; set; }
        public List<CourseOutLineModel> CourseOutLines { get; set; }
    }
}
