/*
 * Job type lookup row holding its code and its display name.
 */
namespace Models.Recruitment
{
    public class JobTypeModel
    {
        public int JobTypeCode { get; set; }

        public string Name { get; set; }
    }
}
