/*
 * A query for detail questions that holds a required detail code, an optional question type filter
 * and a paging request from the architecture base library. The paging request is null until it is
 * assigned.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class AppraisalSettingDetailQuestionSearchModel
    {
        public int? QuestionTypeCode { get; set; }
        public int AppraisalSettingDetailCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
