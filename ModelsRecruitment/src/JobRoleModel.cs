/*
 * Job role lookup row holding its code and its display name.
 */
namespace Models.Recruitment
{
    public class JobRoleModel
    {
        public int JobRoleCode { get; set; }

        public string Name { get; set; }
    }
}
