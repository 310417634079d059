using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using ERPWeb.Hubs;
using ERPWeb.Helper;
using System.Data;
using BLL.Common;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using BLL.Base;
using ERPWeb.Areas.AdminComm.Controllers;
using Models.AdminComm;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Controller class for transaction reply.
    /// </summary>
    public class TransactionEnquiryReplyController : BaseController
    {
        #region Private Properties
        /// <summary>
        /// Privte object property for controller object(entity) model.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        #endregion
        
        #region Constructor

        /// <summary>
        /// Constructor for TransactionEnquiryReplyController class.
        /// </summary>
        /// <param name="adminCommService">represent adminComm service.</param>
        public TransactionEnquiryReplyController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        #endregion

        #region public Actions

        #region TransactionReply

        /// <summary>
        /// The return value for Index that represent a view.
        /// </summary>
        /// <param name="SrchNotificationCode">represents a quick search notification code object.</param>
        /// <returns>
        /// View of object model.
        /// </returns>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.TransactionEnquiryReplyDisplay })]

        public async Task<ActionResult> Index(string SrchNotificationCode)
        {
            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage", new global::Models.WindowMessage() { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });
            }
            ViewBag.IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.AdminComm);
            ViewBag.UserAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;

            DepartmentRepository _departmentRepository = new DepartmentRepository(ConnectionString, CurrentLanguage);
            ViewBag.Departments = _departmentRepository.GetDepartments(CurrentUser.LocationCode, DropDownTextKinds.ChooseOne);
            ViewBag.TransactionSerial = null;
            if (!String.IsNullOrEmpty(SrchNotificationCode))
            {
                NotificationRepository _notificationRepository = new NotificationRepository(ConnectionString, CurrentLanguage);
                string NotificationCode = EncryptionManager.DecryptUrl(SrchNotificationCode);
                var transactionCode = (await _apiService.GetTransactionSerialByNotificationCode(Convert.ToInt32(NotificationCode))).Response;

                ViewBag.TransactionSerial = transactionCode;
            }
            return View();
        }


        /// <summary>
        /// Calls methods to get <see cref="TransactionSearch"/> instance and transaction property  from model and convert TransactionSearch instance to json for enquiry replies via ajax used for kendoGrid.
        /// </summary>
        ///<param name="request">represent data source result.</param>
        /// <param name="search">represent object instance of <see cref="TransactionSearch"/> .</param>        
        /// <returns>returns json value for enquiry replies</returns>
        public async Task<ActionResult> TransactionEnquiry_Read([DataSourceRequest] DataSourceRequest request, TransactionSearch search)
        {
            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.AdminComm);
            search.LocationCode = this.CurrentUser.LocationCode.GetValueOrDefault();
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var dt = (await _apiService.GetTransactionEnquirySearch(search)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<TransactionEnquiryModel>();
            return Json(ConvertPagingResultToDataSourceResult(dt), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> TransEnquiryByAuthority_Read([DataSourceRequest] DataSourceRequest request, int? transactionCode)
        {
            TransactionSearch search = new TransactionSearch() { TransactionCode = transactionCode, PagingRequest = ConvertDataSourceRequestToPagingRequest(request) };
            var dt = (await _apiService.GetTransEnquiryByAuthority(search)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<TransactionEnquiryModel>();
            return Json(ConvertPagingResultToDataSourceResult(dt), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The return value for Save that returns a view of enquiry reply.
        /// </summary>
        /// <param name="transactionEnquiryId">represents a quick search transaction object.</param>
        /// <returns>
        /// View of object model.
        /// </returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.TransactionEnquiryReplyInsert })]
        public async Task<ActionResult> Save(int? transactionEnquiryId)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            var model = new TransactionEnquiryReplyModel();
            var prepareModel = (await _apiService.GetPrepareTransEnquiryReplyForSave(transactionEnquiryId)).Response ?? new TransEnquiryReplyPrepareSaveModel();
            model.ReplyList = prepareModel.ReplyList;
            model.TransactionEnquiryId = prepareModel.TransactionEnquiryId;
            model.Status = prepareModel.Status;
            ViewBag.IsCEO = prepareModel.IsCEO;
            model.CreationDate = clientDateTime;
            model.CreatedBy = CurrentUser.UserCode;
            model.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }
        /// <summary>
        /// Calls method to check model state,convert data from view model to business layer model and passing business layer model to server for save enquiry reply and returns appropriate response.
        /// </summary>
        /// <param name="model">represent object instance of <see cref="TransactionEnquiryReplyModel"/> .</param>                
        /// <returns>returns json value indicating success or failure of save</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.TransactionEnquiryReplyInsert })]
        public async Task<ActionResult> Save(TransactionEnquiryReplyModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            model.ACAuthorityCode = CurrentUser.ACAuthorityCode;
            model.UserAuthorityCode = CurrentUser.UserAuthorityCode;
            try
            {
                model.NotificationUrl = Url.Action("Index", "TransactionEnquiryReply", new { area = "AdminComm" });
                var response = await _apiService.SaveTransactionEnquiryReply(model);
                bool Issucceded;
                string message;
                if (response.Response)
                {
                    if (Issucceded = response.Response) AdminCommHub.GetEnquiryNotification(CommonHelper.GetEnquiryTransactionNotifications());
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    AdminCommHub.GetActiveInOutTransactions(true);
                }
                else
                {
                    Issucceded = false;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }
                return Json(new { success = Issucceded, message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Transaction Enquiry Reply  Error");
            }
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });

        }



        /// <summary>
        /// The return value for TransactionReplyDetails that returns a view of transaction reply detail.
        /// </summary>
        /// <param name="transactionEnquiryId">represent the quick search transaction enquiry.</param>
        /// <returns>
        /// If the request is an ajax request then a partial view is returned , if is not then a view is returned.
        /// </returns>
        public async Task<ActionResult> TransactionReplyDetails(int? transactionEnquiryId)
        {
            var model = new TransactionEnquiryReplyModel();
            model.ReplyList = (await _apiService.TransactionReplyDetails(transactionEnquiryId)).Response ?? new List<global::Models.AdminComm.Reply>();
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }



        #endregion
        #endregion
    }
}
