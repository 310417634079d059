/*
 * Search criteria for question templates, holding only the paging request.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    public class QuestionTemplateSearchModel
    {
        public PagingRequest PagingRequest { get; set; }
    }
}
