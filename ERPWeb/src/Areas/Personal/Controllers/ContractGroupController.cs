/*
 * Serves the contract group screen, working on SubContractGroupsModel records keyed by
 * SubContractGroupCode. Index returns the page, ContractGroup_Read pages a Kendo grid, the two
 * Save actions open and submit the form, Delete removes a record, and GetContractGroups returns
 * the whole list. Every data action calls the one injected IApiPersonalService. The POST actions
 * reply with a status and message JSON object rather than a redirect. The form load needs
 * privileges 4056 and 4057, while the submit checks a different privilege, 4059.
 */
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class ContractGroupController : BaseController
    {
        #region expression
        /// <summary>
        /// Service behind all data actions; it is set only by the constructor.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        #endregion
        #region Ctor
        public ContractGroupController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4055 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> ContractGroup_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo grid request is turned into the paging request on the search model, so the
            // service sees the search text and page window together.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<SubContractGroupsModel> resultResponse = (await _apiPersonlaService.ContractGroup_Read(searchModel)).Response;
            // When the service returns no Response, an empty PagingResult is used so the grid
            // renders as empty.
            if (resultResponse == null)
            {
                resultResponse = new PagingResult<SubContractGroupsModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(resultResponse), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4056, 4057 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id gives a blank SubContractGroupsModel for creating a record. Otherwise the
            // record is loaded, and a failed load returns the service's message and status code
            // instead of the form.
            if (id == null)
            {
                SubContractGroupsModel contractGroup = new SubContractGroupsModel();
                return PartialView(contractGroup);
            }
            else
            {
                var responseResult = await _apiPersonlaService.GetContractGroup(id);
                if (!responseResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

                return PartialView(responseResult.Response);
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4059 })]
        public async Task<ActionResult> Save(SubContractGroupsModel model)

        {
           try { 
            // Validation errors end the request before any service call, with status false and the
            // collected model errors.
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }
           
                DALTATO.Integration.Dto.WebApiResponse<SubContractGroupsModel> responseModelRResult;
                // SubContractGroupCode selects the call. A posted code of 12 leads to
                // EditContractGroup(model, 12), and a null code leads to AddContractGroup.
                if (model.SubContractGroupCode != null)
                {
                    responseModelRResult = await _apiPersonlaService.EditContractGroup(model, model.SubContractGroupCode);
                }
                else
                {
                    responseModelRResult = await _apiPersonlaService.AddContractGroup(model);
                }
                // A failure with the exact message "priorityExist" is turned into a message
                // through ResourceMessage<CommonRes>. Other failures keep the service's status
                // code through ResponseFailedMessage.
                if (!responseModelRResult.IsSucceded && responseModelRResult.Message == "priorityExist")
                {
                    return Json(new { status = false, message = ResourceMessage<CommonRes>(responseModelRResult.Message) }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return responseModelRResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(responseModelRResult.Message, responseModelRResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from validation or the service are logged under ERPWEB and answered
                // as a general error, so the page still receives status and message.
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Save ContractGroup  Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4058 })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveContractGroup(id);
                // Failure text for delete is resolved with OrganizationCategoryRes, not CommonRes.
                return responseResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Delete ContractGroup   Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }
       

        /// <summary>
        /// Unlike the list actions in the sibling controllers, this one has no OutputCache
        /// attribute, so each request reaches the service and reflects the latest saves.
        /// </summary>
        public async Task<JsonResult> GetContractGroups()
        {
            var result = (await _apiPersonlaService.GetContractGroupList()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }




        #endregion
    }
}
