/*
 * A course category: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.Training
{
    public class CourseCategoryModel
    {
        public int? CourseCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
