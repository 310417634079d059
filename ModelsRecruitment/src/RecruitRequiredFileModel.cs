/*
 * Required file lookup row holding its code and its display name.
 */
namespace Models.Recruitment
{
    public class RecruitRequiredFileModel
    {
        public int RecruitRequiredFileCode { get; set; }

        public string Name { get; set; }
    }
}
