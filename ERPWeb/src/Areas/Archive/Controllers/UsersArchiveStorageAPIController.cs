/*
 * Lets users view and save the archive storage entries of an archive section through the injected
 * user archive service. The read action fetches the whole list for one section code, and Kendo
 * applies the grid's paging, sorting and filtering in memory. Save receives the edited list as
 * JSON and sends it to the service in one call, replying with a Success flag and a message.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Base;
using Models.Security;
using Models.Base.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class UsersArchiveStorageAPIController : BaseController
    {
        /// <summary>
        /// interface for user archive service
        /// </summary>
        private readonly IApiArchiveService _apiService;

        /// <summary>
        /// UsersArchiveStorageAPIController constructor
        /// </summary>
        /// <param name="apiPMSService">interface for user archive service</param>
        public UsersArchiveStorageAPIController(IApiArchiveService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        /// <summary>
        /// Index action of UsersArchiveStorageAPIController.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.UserArchiveSection_Edit })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }  

        /// <summary>
        /// Read User Archive Storage of a section
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.UserArchiveSection_Edit })]
        public async Task<ActionResult> UsersArchiveStorage_Read([DataSourceRequest]DataSourceRequest request, string sectionCode)
        {
            // sectionCode selects the section whose entries are read; a null response becomes an
            // empty list below.
            var apiResult = await _apiService.UsersArchiveStorage_Read(sectionCode);
            List<UserArchiveStorageModel> list = apiResult.Response;
            if (list == null)
            {
                list = new List<UserArchiveStorageModel>();
            }

            // ToDataSourceResult applies the grid request to the in-memory list, so the service
            // returns all rows and the requested page is cut here.
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save  User Archive
        /// </summary>
        [HttpPost]
        [JsonFilter(JsonDataType = typeof(List<UserArchiveStorageModel>), Param = "users")]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.UserArchiveSection_Save })]
        public async Task<ActionResult> Save(List<UserArchiveStorageModel>  users)
        {
            // The list arrives through the JsonFilter attribute, bound to the users parameter as a
            // list of UserArchiveStorageModel, and is saved as a whole in one service call.
            try
            {
                var response = await _apiService.UsersArchiveStorageSave(users);
                return response.IsSucceded
                    ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged, and the general error reply below is returned.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save User Archive Storage Error", false);
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
