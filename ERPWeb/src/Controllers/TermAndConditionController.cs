/*
 * Manages terms-and-conditions records through a TermAndConditionRepository built per action. The
 * POST Save accepts an optional attachment name that must resolve inside the current user's temp
 * archive folder. It renames the attachment to a fresh GUID and copies the file into a branch
 * folder named after the record id once the database save has produced that id. Editing is refused
 * when CheckAnyUserUseTermAndCondition reports true. A successful save calls
 * UpdateIsFirstLoginForAllUser. Two further reads list the users' approvals, one for a single
 * terms record and one filtered for the current user.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.Owin.BuilderProperties;
using Microsoft.Owin.Security;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Controllers
{
    public class TermAndConditionController : BaseController
    {
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.ViewTermAndCondition })]
        public ActionResult Index()
        {

            return View();
        }

        public ActionResult TermAndCondition_Read([DataSourceRequest]DataSourceRequest request)
        {
            // Paging happens in the repository through the converted paging request, and the paged
            // result is converted back for the grid.
            var result = new TermAndConditionRepository(this.ConnectionString, CurrentLanguage).GetAllTermAndCondition(ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.CreateAndEditTermAndCondition })]
        public ActionResult Save(int? id, bool isDetails = false)
        {
            TermAndConditionModel ent;

            DateTime dNow = GetClientDateTime(DateTime.UtcNow);
            var dataRepository = new TermAndConditionRepository(this.ConnectionString, CurrentLanguage);

            // The view receives two flags: whether older terms exist and whether the form opens in
            // details mode.
            ViewBag.HaveOldTermAndCondition = dataRepository.HaveOldTermAndCondition();
            ViewBag.IsDetails = isDetails;


            // An existing record is stamped with modification data, while a new one gets creation
            // data; only the new record's id stays null.
            if (id != null)
            {
                ent = dataRepository.GetById(id.GetValueOrDefault());

                ent.ModificationDate = dNow;
                ent.ModifiedBy = CurrentUser.UserCode;
                ent.ModificationDate = dNow;

            }
            else
            {

                ent = new TermAndConditionModel();


                ent.CreationDate = dNow;
                ent.CreatedBy = CurrentUser.UserCode;


            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(ent);
            }
            return View(ent);
        }

        [HttpPost]
        public ActionResult Save(TermAndConditionModel model)
        {
            if (!CommonHelper.CheckAuthorization((int)Privilege.CreateAndEditTermAndCondition))
            {
                return View(UnAuthorized);
            }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            var dataRepository = new TermAndConditionRepository(this.ConnectionString, CurrentLanguage);
            try
            {


                var refrenceId = "";
                var attachmentSourcePath = "";


                // Attachment holds a file name relative to the current user's temp archive folder;
                // an empty value skips all file handling.
                if (!string.IsNullOrEmpty(model.Attachment))
                {
                    var tempFolder = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
                    attachmentSourcePath = Path.GetFullPath(Path.Combine(tempFolder, model.Attachment));
                    var tempFolderPrefix = tempFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!attachmentSourcePath.StartsWith(tempFolderPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        return Json(new { success = false, message = ValidationMessageRes.GeneralError });
                    }
                    // The stored name becomes the GUID plus the original extension, so report.pdf
                    // becomes something like <guid>.pdf, and the record is saved holding that new
                    // name.
                    refrenceId = Guid.NewGuid().ToString();
                    model.Attachment = refrenceId + Path.GetExtension(model.Attachment);
                }


                if (model.TermsAndConditionsId != null)
                {
                    // An edit is rejected with MsgCantEditTermsAndConditions when
                    // CheckAnyUserUseTermAndCondition returns true, and neither the row nor the
                    // file changes.
                    if (dataRepository.CheckAnyUserUseTermAndCondition(model.TermsAndConditionsId.GetValueOrDefault()))
                    {
                        return Json(new { success = false, message = TermAndConditionRes.MsgCantEditTermsAndConditions });
                    }


                    DateTime dNow = GetClientDateTime(DateTime.UtcNow);
                    model.ModifiedBy = CurrentUser.UserCode;
                    model.ModificationDate = dNow;
                    dataRepository.Edit(model);

                }
                else
                {

                    // Add's return value becomes the id, which the attachment folder name below
                    // needs.
                    model.TermsAndConditionsId = dataRepository.Add(model);
                }


                if (!string.IsNullOrEmpty(refrenceId))
                {

                    // The file is copied only after the save, because the target folder is the id
                    // padded to seven digits, so id 42 gives 0000042 under TermsAndConditions.
                    AttachmentHelper.SaveRequestFile(Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/TermsAndConditions/"), model.TermsAndConditionsId.GetValueOrDefault().ToString("0000000")), attachmentSourcePath, refrenceId);
                }


                if (dataRepository.OperationResult > 0)
                {
                    // UpdateIsFirstLoginForAllUser runs only when OperationResult is positive, and
                    // the reply includes the record id.
                    dataRepository.UpdateIsFirstLoginForAllUser();
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess, id = model.TermsAndConditionsId });

                }
                else
                {
                    return Json(new { success = false, message = ValidationMessageRes.SaveFailed, id = model.TermsAndConditionsId });
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Save Terms And Conditions Error");

            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Only the id is handed to the view through ViewBag; SecurityUserApprove_Read loads the
        /// approval rows separately.
        /// </summary>
        public ActionResult SecurityUserApprove(int id)
        {
            ViewBag.TermsAndConditionsId = id;
            return PartialView();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.ViewTermAndCondition })]
        public ActionResult SecurityUserApprove_Read([DataSourceRequest] DataSourceRequest request, int id)
        {
            var dataRepository = new TermAndConditionRepository(this.ConnectionString, CurrentLanguage);

            var data = dataRepository.GetUserApproveTermAndCondition(id);

            // The approvals for this id are loaded in full, and the grid request is applied to
            // them in memory.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public ActionResult GetUserApproveTermAndConditionForArc_Read([DataSourceRequest]DataSourceRequest request, int? srchEmpcode)
        {
            var pagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The current user's code is always passed, together with an optional employee code
            // filter, and paging is done in the repository.
            var result = new TermAndConditionRepository(this.ConnectionString, CurrentLanguage).GetUserApproveTermAndConditionForArc(pagingRequest, CurrentUser.UserCode, srchEmpcode);
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
    }
}
