/*
 * Carries one course media item: a file as name plus raw bytes, an optional link and description,
 * a selection flag, and client and branch ids.
 */
namespace Models.Training
{
    public class CourseMediaModel
    {
        public int? CourseMediaCode { get; set; }
        public int? CourseCode { get; set; }
        public string Title { get; set; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
        /// <summary>
        /// Unlike the nullable codes above, ClientCode and BranchId default to 0 when unset.
        /// </summary>
        public int ClientCode { get; set; }
        public int BranchId { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public bool IsSelected { get; set; }
    }
}
