/*
 * Describes one level of a course plan with Arabic and English descriptions and a selection flag.
 */
namespace Models.Training
{
    public class CoursePlanLevelModel
    {
        /// <summary>
        /// A byte code, so level codes range from 0 to 255.
        /// </summary>
        public byte LevelCode { get; set; }
        public int CoursePlanCode { get; set; }
        public string LevelName { get; set; }
        public bool IsSelected { get; set; }
        public string DescriptionAr { get; set; }
        public string DescriptionEn { get; set; }
    }
}
