/*
 * A stage for one recruit job and one foreigner user, with a nullable interview stage code and its
 * names.
 */
namespace Models.Recruitment
{
    public class ForeignerJobStagesModel
    {
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public int? PersonalInterviewStageCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
