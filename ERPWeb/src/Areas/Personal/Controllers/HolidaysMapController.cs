/*
 * Runs the holidays map screen. Index puts religions on ViewBag for the page, HolidaysMap_Read
 * pages the grid, the Save overloads open and submit the form, Delete removes an entry, and
 * GetHolidaysMap returns the whole list. All data comes from the injected IApiPersonalService. On
 * every save the Hijri date is recomputed from DayDate before the model is sent. A non-null Serial
 * chooses edit over add.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Base;
using Models.Personal;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web;
using Models.Base.SignalR;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class HolidaysMapController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and used by every action for holiday and religion data.
        /// </summary>
        private readonly IApiPersonalService _apiPersonalService;


        public HolidaysMapController(IApiPersonalService apiPersonalService)
        {
            _apiPersonalService = apiPersonalService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4018 })]
        public async Task<ActionResult> Index()
        {
            // The religions go on ViewBag.Religions so the Index view can read them; the response
            // is used as it arrives.
            WebApiResponse<IList<ReligionModel>> res = await _apiPersonalService.GetReligions();
            ViewBag.Religions = res.Response;

            return View();
        }

        public async Task<ActionResult> HolidaysMap_Read([DataSourceRequest] DataSourceRequest request, PersonalSearchModel searchModel)
        {
            // The Kendo grid request is converted into the service's PagingRequest and carried on
            // the search model.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<HolidaysMapModel> result = (await _apiPersonalService.GetHolidaysMap_Read(searchModel)).Response;

            // This is Required if return Json is Empty
            if (result == null)
            {
                // With no result, an empty PagingResult is sent back as it is, without the
                // DataSourceResult conversion applied below.
                result = new PagingResult<HolidaysMapModel>();
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            // A non-null result is reshaped into the Kendo DataSourceResult layout.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4020, 4019 })]
        public async Task<ActionResult> Save(long? id)
        {
            HolidaysMapModel _mapoda;

            if (id != null)
            {
                // id cannot be null inside this branch, so ?? default(long) simply yields its
                // value.
                WebApiResponse<HolidaysMapModel> res = await _apiPersonalService.GetHolidaysMap(id ?? default(long));
                // A failed lookup ends here with an error response, not an empty form.
                if (!res.IsSucceded) return ResponseFailedMessage(res.Message, res.StatusCode);
                _mapoda = res.Response;
            }
            else
            {
                // No id means a blank form for a new entry.
                _mapoda = new HolidaysMapModel();
            }

            return PartialView(_mapoda);
        }

        [Audit]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4022 })]
        public async Task<ActionResult> Save(HolidaysMapModel model)
        {

            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, descr = GetModelError() });
            }

            try
            {
                // A Serial value marks an existing entry to edit; null marks a new one.
                if (model.Serial != null)
                {
                    // DayDate is cast to DateTime, so a null DayDate throws and ends in the catch
                    // below with the general error; the Hijri value sent is always derived here,
                    // never taken from the client.
                    model.DayDateHijri = DateUtilities.ConvertDateToHijri((DateTime)model.DayDate);
                    WebApiResponse<HolidaysMapModel> res = await _apiPersonalService.EditHolidaysMap(model.Serial, model);
                    return res.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(res.Message, res.StatusCode);

                }
                else
                {

                    // this is Method to Set Hijri Date 
                    model.DayDateHijri = DateUtilities.ConvertDateToHijri((DateTime)model.DayDate);

                    // Add path, run after the Hijri date has been set above.
                    WebApiResponse<HolidaysMapModel> res = await _apiPersonalService.AddHolidaysMap(model);
                    return res.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(res.Message, res.StatusCode);

                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a failed DayDate cast, are logged under CENTRAL and
                // answered with the general error.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Save Holidays Map Error", false);
                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });
            }
        }

        [Audit]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4021 })]
        public async Task<ActionResult> Delete(int id)
        {

            try
            {
                WebApiResponse<bool> response = await _apiPersonalService.RemoveHolidaysMap(id);
                // Success and failure use the same JSON and error-response shapes as Save.
                return response.IsSucceded ? Json(new { Success = true, descr = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.CENTRAL, "Delete Holidays Map Error", false);
                return Json(new { Success = false, descr = ValidationMessageRes.GeneralError });
            }


        }

        /// <summary>
        /// Clients may cache this list for 60 seconds, so changes made through Save or Delete can
        /// take that long to appear in it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetHolidaysMap()
        {
            var res = await _apiPersonalService.GetHolidaysMapsList();
            return Json(res.Response, JsonRequestBehavior.AllowGet);
        }
    }

}
