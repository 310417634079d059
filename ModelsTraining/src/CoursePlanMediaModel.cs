/*
 * Carries one course plan media item as a file name plus bytes, with client and branch ids, an
 * edit flag, a status number and a selection flag.
 */
namespace Models.Training
{
    public class CoursePlanMediaModel
    {
        public int? CoursePlanMediaCode { get; set; }
        public int? CoursePlanCode { get; set; }
        public string Title { get; set; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
        public int ClientCode { get; set; }
        public int BranchId { get; set; }
        public bool IsAllowedEdit { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Nullable, and it shares its name and type with CourseMediaModel's code.
        /// </summary>
        public int? CourseMediaCode { get; set; }
        public bool IsSelected { get; set; }
    }
}
