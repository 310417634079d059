/*
 * Holds only a nullable course category code, which stays null until set.
 */
namespace Models.Training
{
    public class CourseCategoryModel
    {
        public int? CourseCategoryCode { get; set; }
    }
}
