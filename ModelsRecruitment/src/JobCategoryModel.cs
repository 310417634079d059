/*
 * Job category lookup row with an optional code and its name.
 */
namespace Models.Recruitment
{
    public class JobCategoryModel
    {
        public int? JobCategoryCode { get; set; }

        public string Name { get; set; }
    }
}
