/*
 * Returns the list of question types as JSON for client-side lookups.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class RecruitmentLookupController : BaseController
    {

        readonly IApiRecruitmentService _recruitmentService;
        public RecruitmentLookupController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }

        /// <summary>
        /// The browser may reuse the response for 60 seconds. If the call fails, the reply holds
        /// the service's message string instead of a list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetQuestionTypes()
        {
            var questionTypes = await _recruitmentService.GetAllQuestionTypesList();
            return questionTypes.IsSucceded ? Json(questionTypes.Response, JsonRequestBehavior.AllowGet) : Json(questionTypes.Message, JsonRequestBehavior.AllowGet);
        }



    }
}
