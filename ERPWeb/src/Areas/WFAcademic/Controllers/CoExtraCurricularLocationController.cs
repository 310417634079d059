/*
 * Backs the co-extra curricular location pages. Each action forwards to the injected academic
 * workflow service and turns the result into a view or JSON. Every service result is checked
 * through IsSucceded first. On failure, its Message and StatusCode go to the base controller's
 * ResponseFailedMessage and the action stops there. The GET and POST Save actions work as a pair:
 * the GET builds the form model, and the POST adds or edits depending on whether the posted code
 * is set. Writes are POST-only and answer with success/message JSON.
 */
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class CoExtraCurricularLocationController : BaseController
    {
        /// <summary>
        /// This is the only state the controller holds. Every action reads and writes records
        /// through it, so nothing is kept between requests.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        #region CTor

        public CoExtraCurricularLocationController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }
        #endregion

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicCoExtraCL_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Fetches the whole list. ToDataSourceResult then applies the grid request's paging,
            // sorting, filtering and grouping in memory, so every row comes from the service on
            // each read.
            var academicCoExtraCLResponse = await _apiWorkFlowAcademicService.GetAcademicCoExtraCL();
            if (!academicCoExtraCLResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(academicCoExtraCLResponse.Message, academicCoExtraCLResponse.StatusCode);

            // AllowGet lets MVC return JSON to a GET request, which it refuses by default.
            return Json(academicCoExtraCLResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicCoExtraCurricularLocationModel model;

            // A null id means a new record, so the form gets a blank model. Any value loads that
            // record first: id 3 fetches record 3, and a failed fetch returns the failure response
            // instead of a form.
            if (id != null)
            {
                var academicCoExtraCLResponse = await _apiWorkFlowAcademicService.GetAcademicCoExtraCL(id);
                if (!academicCoExtraCLResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(academicCoExtraCLResponse.Message, academicCoExtraCLResponse.StatusCode);

                model = academicCoExtraCLResponse.Response ;
            }
            else
                model = new AcademicCoExtraCurricularLocationModel ();

            // Ajax callers, recognised by the X-Requested-With header, get the form without the
            // layout. A normal navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicCoExtraCurricularLocationModel model)
        {
            // Validation errors return before any service call. They come back under errormessages
            // rather than message, so callers must check both keys.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errormessages = GetModelError() });
            }

            try
            {
                // The code picks the operation. A code of 7 sends an edit for record 7 with the
                // posted values, and a null code sends an add.
                if (model.CoExtraCurricularLocationCode != null)
                {
                    var academicCoExtraCLResponse = await _apiWorkFlowAcademicService.EditAcademicCoExtraCL (model, model.CoExtraCurricularLocationCode);
                    if (!academicCoExtraCLResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(academicCoExtraCLResponse.Message, academicCoExtraCLResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var academicCoExtraCLResponse = await _apiWorkFlowAcademicService.AddAcademicCoExtraCL (model);
                    if (!academicCoExtraCLResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(academicCoExtraCLResponse.Message, academicCoExtraCLResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });

                }
            }
            catch (Exception ex)
            {
                // Exceptions from either service call are logged under this label and fall through
                // to the general error below. Service-reported failures never get here because
                // they return early.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save  Co-Extra Curricular Location Error");
            }

            // Only reached after a caught exception, since every path inside the try returns.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// POST-only, so a plain link or GET request cannot delete. The reply uses the same
        /// success/message shape as Save, with the delete text.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var academicCoExtraCLResponse = await _apiWorkFlowAcademicService.RemoveAcademicCoExtraCL(id);
                if (!academicCoExtraCLResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(academicCoExtraCLResponse.Message, academicCoExtraCLResponse.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Co-Extra Curricular Location Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// No Location is set, so the default applies and the response may be cached on the server,
        /// proxies or the browser for 60 seconds. A record saved or deleted above can therefore be
        /// missing here for up to a minute.
        /// </summary>
        [OutputCache(Duration =60)]
        public async Task<ActionResult> GetAcademicCoExtraCL()
        {
            var academicCoExtraCLResponse = await _apiWorkFlowAcademicService.GetAcademicCoExtraCL();
            if (!academicCoExtraCLResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(academicCoExtraCLResponse.Message, academicCoExtraCLResponse.StatusCode);

            // Returns the raw list with no grid processing, unlike the Read action.
            return Json(academicCoExtraCLResponse.Response , JsonRequestBehavior.AllowGet);
        }
    }
}
