/*
 * Serves the religion lookup screen through IApiBasicDataService: the page, the grid read, the
 * add/edit dialog, save and delete. Each action first checks its own privilege with
 * CommonHelper.CheckAuthorization and returns the UnAuthorized view if the check fails. It then
 * calls the service and answers with JSON or the service's failure message through
 * ResponseFailedMessage. Save adds or edits depending on whether ReligionCode is set, and the
 * constructor stores the menu code in the session.
 */
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.BasicData;
using Models.BasicData.Resources;
using Models.Common;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class ReligionController : BaseController
    {
        private readonly IApiBasicDataService _apiBasicDataService;

        public ReligionController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            // Needs a current HttpContext with a session; stores the string "521".
            System.Web.HttpContext.Current.Session["CurrentMenuCode"] = 521.ToString();
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization((int)Models.Base.CommonPrivileges.BasicData_Religion_Page))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        public async Task<ActionResult> Religion_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiBasicDataService.GetReligion();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<ReligionRes>(response.Message, response.StatusCode);
            }

            // The service returns every religion, and Kendo pages, sorts and filters that list in
            // memory.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // The privilege depends on the mode: a null id checks the Add privilege, and any id
            // checks Update.
            if (!CommonHelper.CheckAuthorization(id == null ? (int)Models.Base.CommonPrivileges.BasicData_Religion_Add : (int)Models.Base.CommonPrivileges.BasicData_Religion_Update))
            {
                return View(UnAuthorized);
            }

            // A new religion needs no service call, so an empty model is returned at once.
            if (id == null)
            {
                return PartialView(new ReligionModel());
            }

            var response = await _apiBasicDataService.GetReligion(id);

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<ReligionRes>(response.Message, response.StatusCode);
            }

            return PartialView(response.Response);
        }

        [HttpPost]
        public async Task<ActionResult> Save(ReligionModel model)
        {
            if (!CommonHelper.CheckAuthorization((int)Models.Base.CommonPrivileges.BasicData_Religion_Save))
            {
                return View(UnAuthorized);
            }

            try
            {
                // Failed validation is answered as JSON with the collected model errors, before
                // any service call is made.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime now = GetClientDateTime(DateTime.UtcNow);

                global::DALTATO.Integration.Dto.WebApiResponse<ReligionModel> response;

                if (model.ReligionCode != null)
                {
                    // Update
                    response = await _apiBasicDataService.EditReligion(model, model.ReligionCode);
                }
                else
                {
                    // Insert
                    response = await _apiBasicDataService.AddReligion(model);
                }

                // The "priorityExist" message is turned into its ReligionRes text and returned as
                // a plain failure, without a status code.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<ReligionRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                }

                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<ReligionRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Logged under the EXCEPTION category; the general error reply below follows.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Save Religion Error");
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)Models.Base.CommonPrivileges.BasicData_Religion_Delete))
            {
                return View(UnAuthorized);
            }

            try
            {
                // The id goes straight to the service. Any exception it throws is logged below and
                // answered with the general error.
                var response = await _apiBasicDataService.RemoveReligion(id);

                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Delete Religion Error");
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
