/*
 * Serves a page and a form post that sends a services model to the workflow API service, then
 * answers the post with a JSON success or failure result.
 */
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using ERPWeb.Controllers;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class DALTATOServicesCallController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public DALTATOServicesCallController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> Index(global::Models.WorkFlow.ProcessDALTATO.DALTATOServicesModel model)
        {
            try
            {
                // A missing employee code is sent to the service as 0, not null.
                model.EmployeeCode = model.EmployeeCode ?? 0;
                var resp = await _apiWorkFlowService.DALTATOServicesExec(model);
                // On failure, the service's own message and status code are passed to
                // ResponseFailedMessage.
                return resp.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                                          : ResponseFailedMessage<WFCommonRes>(resp.Message, resp.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "DALTATO Services Exec Error");
            }
            // Reached only after an exception has been logged; it is not rethrown, so the client
            // gets the general-error JSON.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
