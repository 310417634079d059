/*
 * Maintains new-hire onboarding checklists. Index loads positions straight from a repository for
 * the view. The Read action lets the API do the paging and then reshapes the returned page into a
 * Kendo grid result. The GET Save action loads one checklist for editing. The POST Save action
 * reads attached files from the workflow attachment folder into base64 on the model, sends the
 * model to the API, and deletes those local files once the save succeeds. IsInsideAttachmentFolder
 * makes sure a file name resolves under that folder before the file is read.
 */
#region Using
using BLL.Base;
using BLL.Personal;
using BLL.WorkFlow;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewHireOnboardingChecklistController : WorkFlowBaseController
    {
        #region Fields
        private readonly IApiWorkFlowService _apiWorkFlowService;
        #endregion

        #region Constructors

        public NewHireOnboardingChecklistController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion

        #region Index

        [DALTATOPermissionAction(SecurityPrivilegeIDs =
          new[] { (int)SecurityPrivilege.NewHireOnboardingChecklist_Read })]
        [Audit]
        public ActionResult Index()
        {
            // Positions come from the repository with the connection string and current language,
            // not through the API service, using the English-name text kind.
            var positionRepository = new PositionRepository(ConnectionString, CurrentLanguage);
            var positions = positionRepository.GetAllPositions(Models.Base.DropDownTextKinds.EnName);
            ViewBag.Positions = positions;
            return View();
        }

        #endregion

        #region Get

        #region Read

        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new[] { (int)SecurityPrivilege.NewHireOnboardingChecklist_Read })]
        public async System.Threading.Tasks.Task<ActionResult> NewHireOnboardingChecklist_Read([DataSourceRequest] DataSourceRequest request,
            QuickSearchModel search)
        {
            // The grid's page, size and sorts become the API's paging request, so the API selects
            // the page.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var list = await _apiWorkFlowService.NewHireOnboardingChecklist_Read(search);
            return Json(ToDataSourceResultPaging(list.Response, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Turns one API page into a grid result. It puts the rows in reverse order, sorts them by
        /// Status, and takes Total from the API count.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(PagingResult<NewHireOnboardingChecklistGridModel> pagingResult, DataSourceRequest request)
        {
            // When Items is null, the result is empty with a Total of 0.
            if (pagingResult.Items == null)
            {
                return new DataSourceResult();
            }

            // Sorts by Status in ascending order, and this replaces any sort the grid asked for.
            var statusDescending = new List<SortDescriptor>
            {
                new SortDescriptor { Member = "Status", SortDirection = ListSortDirection.Ascending }
            };
            var list = pagingResult.Items.ToList();
            // The list is reversed before the Status sort is applied.
            list.Reverse();
            // Page is forced to 1 because the list already holds only the requested page. With
            // page 3 and size 10, paging the 10 rows again would skip 20 and return nothing. This
            // changes the request object passed in.
            request.Page = 1;
            request.Sorts = statusDescending;
            var res = list.ToDataSourceResult(request);
            // Total is replaced with the API's full count, so the pager can show 10 rows with a
            // Total of 57.
            res.Total = pagingResult.Count;
            return res;
        }
        #endregion
        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new[] { (int)SecurityPrivilege.NewHireOnboardingChecklist_Create, (int)SecurityPrivilege.NewHireOnboardingChecklist_Edit })]
        public async System.Threading.Tasks.Task<ActionResult> Save(int id)
        {
            // Create and edit share this action; the API's response for the id is the model in
            // either view.
            var model = (await _apiWorkFlowService.GetNewHireOnboardingChecklist(id)).Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }
        #endregion

        #endregion

        #region Post

        #region Save 
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new[] { (int)SecurityPrivilege.NewHireOnboardingChecklist_Create, (int)SecurityPrivilege.NewHireOnboardingChecklist_Edit })]
        public async System.Threading.Tasks.Task<ActionResult> Save(NewHireOnboardingChecklistModel model)
        {
            // An invalid model returns false with the model errors before any file or API work.
            if (!ModelState.IsValid)
            {
                return Json(new KeyValuePair<bool, string>(false, GetModelError()));
            }

            try
            {
                // Collects the local paths of embedded files so they can be deleted after a
                // successful save.
                var uploadedPaths = new List<string>();
                if (model.NewHireOnboardingChecklistFileNavigation?.Any() == true)
                {
                    var _localStorageManagement = new LocalStorageManagement();
                    model.NewHireOnboardingChecklistFileNavigation.ForEach(p =>
                    {
                        // Each attachment name is mapped into the workflow attachment folder.
                        // Files that fail the folder check or do not exist are skipped, and they
                        // are sent without Filebase64.
                        var physicalPath = GetWorkFlowSourceFileAttachment(p.FileName);
                        if (IsInsideAttachmentFolder(physicalPath) && System.IO.File.Exists(physicalPath))
                        {
                            var fileBytes = _localStorageManagement.ReadFile(physicalPath);
                            p.Filebase64 = Convert.ToBase64String(fileBytes, 0, fileBytes.Length);
                            uploadedPaths.Add(physicalPath);
                        }
                    });
                }

                // The second argument tells the API whether NewHireOnboardingChecklistCode has a
                // value. A failure with the message priorityExist returns the localized text for
                // that key.
                var result = await _apiWorkFlowService.EditNewHireOnboardingChecklist(model, model.NewHireOnboardingChecklistCode.HasValue); if (!result.IsSucceded && result.Message == "priorityExist")
                {
                    return Json(new KeyValuePair<bool, string>(false, ResourceMessage<CommonRes>(result.Message)), JsonRequestBehavior.AllowGet);
                }

                // Local files are deleted only after the API accepted the save; after a failure
                // they stay on disk.
                if (result.IsSucceded)
                {
                    uploadedPaths.ForEach(System.IO.File.Delete);
                }

                return result.IsSucceded ?
                    Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.SaveSuccess)) :
                    ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception is logged and falls through to the general error response. This
                // includes an error thrown while deleting files after a successful save.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save New Hire Onboarding Checklist  Error");
            }
            return Json(new KeyValuePair<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Returns false for an empty path and for any path whose full form lies outside the
        /// attachment folder, such as a name with ..\ segments.
        /// </summary>
        private bool IsInsideAttachmentFolder(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath))
            {
                return false;
            }

            // The base folder is the attachment path for an empty name, made absolute. A trailing
            // separator is added so that a sibling folder such as Attachments2 does not pass as
            // being inside Attachments.
            var baseFolder = System.IO.Path.GetFullPath(GetWorkFlowSourceFileAttachment(string.Empty));
            if (!baseFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += System.IO.Path.DirectorySeparatorChar;
            }

            var fullPath = System.IO.Path.GetFullPath(physicalPath);
            // The comparison ignores case, so C:\Files\a.pdf counts as inside a base of c:\files\.
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
        #endregion
    }
}
