/*
 * Carries one recruitment job code with an array of selected ids.
 */
namespace Models.Recruitment
{
    public class SaveJobDocumentTypeModel
    {
        public int recruitJobCode { get; set; }
        /// <summary>
        /// Stays null until set, and nothing here checks it for duplicates.
        /// </summary>
        public int[] selectedIds { get; set; }
    }
}
