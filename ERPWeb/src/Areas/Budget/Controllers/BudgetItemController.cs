/*
 * Serves the budget item screens and forwards every data operation to the injected budget API
 * client. Each action that calls the service awaits it and checks IsSucceded. On failure it
 * returns the service message through ResponseFailedMessage; on success it returns JSON, a view or
 * a partial view. The POST actions catch any exception, log it, and return the GeneralError
 * message with IsSuccessful false. When Save is given CalculatedWayCode 3, it reads an Excel file
 * from the current user's temporary folder, sends its bytes with the model, and deletes the file
 * afterwards. The lookup actions turn service items into code and name pairs, taking the Arabic or
 * English name from the current language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using ERPWeb.Helper;
using Models.Budget;
using Models.Common;
using Models.Base;
using Resources = Models.Budget.Resources.BudgetHeadRes;
using ERPResources = Models.Base.Resources.ValidationMessageRes;
using System.IO;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Budget.Controllers
{
    public class BudgetItemController : BaseController
    {
        /// <summary>
        /// This is the only channel through which the actions here reach the budget service;
        /// actions that do not call it only render views or read the template file.
        /// </summary>
        private readonly IApiBudgetService _apiBudgetService;

        public BudgetItemController(IApiBudgetService apiBudgetService)
        {
            _apiBudgetService = apiBudgetService;
        }
        
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12021 })]
        [Audit]
        public ActionResult Index(int? budgetHeadCode)
        {
            // A missing head code is turned into 0, so the view always receives an int and never
            // null.
            ViewBag.BudgetHeadCode = budgetHeadCode.GetValueOrDefault();
            return View();
        }

        public async Task<ActionResult> BudgetItem_Read([DataSourceRequest] DataSourceRequest request, int? budgetHeadCode)
        {
            // Without a head code the grid gets a JSON null and no service call is made.
            if (!budgetHeadCode.HasValue)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            // Passes null for the exclusion list, while GetBudgetItemByHeadCode forwards whatever
            // comma-separated list the caller supplies under the same key.
            WebApiResponse<IList<BudgetItemModel>> response =
                await _apiBudgetService.GetBudgetItems(new Dictionary<string, object>
                {
                    { "budgetHeadCode", budgetHeadCode },
                    { "excludedCodesCommaSep", null }
                });
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message,response.StatusCode);
            }

            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // full list that the service returned.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This GET action lists two privilege IDs, but the POST Save below lists only 12023.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12022, 12023 })]
        public ActionResult Save(int id)
        {
            return View(id);
        }

        /// <summary>
        /// Loads the item and sets its audit modification fields to the current user and client
        /// time before the partial view receives it.
        /// </summary>
        public async Task<ActionResult> Configure1(int id)
        {
            // One client timestamp is taken, and both the Gregorian and the Hijri modification
            // dates are derived from it, so the two dates agree.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            var response = await _apiBudgetService.GetBudgetItem(id);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
            }

            var model = response.Response;

            model.Audit.ModificationDate = clientDateTime;
            model.Audit.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            model.Audit.ModifiedBy = CurrentUser.UserCode;

            ViewBag.ExcelFileName = model.FileName;

            return PartialView("_Configure1", model);
        }

        /// <summary>
        /// No service call is made here; the partial view receives only the id.
        /// </summary>
        public ActionResult Configure2(int id)
        {
            return PartialView("_Configure2", id);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12023 })]
        public async Task<ActionResult> Save(BudgetItemModel model)
        {
            try
            {
                // An invalid model is rejected before any file access or service call, and the
                // response carries the collected model error text.
                if (!ModelState.IsValid)
                {
                    return Json(new { IsSuccessful = false, Message = GetModelError() });
                }

                // This stays null unless a file was actually read, and it alone decides whether
                // the delete step after the service call runs.
                string readFileName = null;
                // A null CalculatedWayCode counts as 0, so only an explicit 3 triggers the file
                // read.
                if (model.CalculatedWayCode.GetValueOrDefault() == 3)
                {
                    // The folder is built from the selected branch's temp archive folder plus the
                    // current user's folder name, then normalised by GetFullPath so it can be
                    // prefix-compared.
                    var userFolder = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
                    // GetFullPath resolves any ".." segments in the posted FileName, so the check
                    // below sees the real target. For example, "..\\x.xlsx" resolves into the
                    // parent folder and fails. An absolute FileName replaces userFolder entirely
                    // in Path.Combine, so it also fails unless it already points inside the
                    // folder.
                    var fileName = Path.GetFullPath(Path.Combine(userFolder, model.FileName));
                    // If the path falls outside the folder or the file is missing, the save still
                    // goes ahead, just without attached bytes and with no error returned.
                    if (IsInsideFolder(fileName, userFolder) && System.IO.File.Exists(fileName))
                    {
                        // The whole workbook is loaded into memory and travels inside the model to
                        // the service.
                        byte[] excelByte = System.IO.File.ReadAllBytes(fileName);
                        model.AttachedExcelFileBytes = excelByte;
                        // The temp copy is deleted only after the service call below succeeds,
                        // so a failed save can be retried with the same file.
                        readFileName = fileName;
                    }
                }

                // Sends the model and its own BudgetItemCode as the key to edit.
                var response = await _apiBudgetService.EditBudgetItem(model, model.BudgetItemCode);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
                }

                if (readFileName != null)
                {
                    System.IO.File.Delete(readFileName);
                }

                return Json(new { IsSuccessful = true, Message = ERPResources.SaveSuccess });
            }
            catch (Exception exp)
            {
                // This also catches file read and delete failures. After logging, control falls
                // through to the GeneralError response below, so the client never sees exception
                // details.
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Budget Item Error");
            }

            return Json(new { IsSuccessful = false, Message = ERPResources.GeneralError });
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            string root = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12025 })]
        public async Task<ActionResult> CloseBudgetItem(int id)
        {
            try
            {
                var response = await _apiBudgetService.CloseBudgetItem(new BudgetItemModel
                {
                    BudgetItemCode = id,
                    Audit = FillAuditProperty(CreateModifyModel.FillOptions.ModificationProps)
                });
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
                }

                return Json(new { IsSuccessful = true, Message = ERPResources.SaveSuccess });
            }
            catch (Exception expn)
            {
                BLL.Base.LogInterface.WriteLog(expn.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Close Budget Item Error");
            }

            return Json(new { IsSuccessful = false, Message = ERPResources.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12033 })]
        public async Task<ActionResult> OpenBudgetItem(int id)
        {
            try
            {
                var response = await _apiBudgetService.OpenBudgetItem(new BudgetItemModel
                {
                    BudgetItemCode = id,
                    Audit = FillAuditProperty(CreateModifyModel.FillOptions.ModificationProps)
                });
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
                }

                return Json(new { IsSuccessful = true, Message = ERPResources.SaveSuccess });
            }
            catch (Exception expn)
            {
                BLL.Base.LogInterface.WriteLog(expn.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Open Budget Item Error");
            }

            return Json(new { IsSuccessful = false, Message = ERPResources.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12041 })]
        public async Task<ActionResult> CalculateBudgetItem(int id)
        {
            try
            {
                var response = await _apiBudgetService.CalculateBudgetItem(new BudgetItemModel
                {
                    BudgetItemCode = id,
                    Audit = FillAuditProperty(CreateModifyModel.FillOptions.ModificationProps)
                });
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
                }

                return Json(new { IsSuccessful = true, Message = ERPResources.SaveSuccess });
            }
            catch (Exception expn)
            {
                BLL.Base.LogInterface.WriteLog(expn.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Calculate Item Error");
            }

            return Json(new { IsSuccessful = false, Message = ERPResources.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12026 })]
        public async Task<ActionResult> CancelBudgetItemCalculation(int id)
        {
            try
            {
                var response = await _apiBudgetService.CancelBudgetItemCalculation(new BudgetItemModel
                {
                    BudgetItemCode = id,
                    Audit = FillAuditProperty(CreateModifyModel.FillOptions.ModificationProps)
                });
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
                }

                return Json(new { IsSuccessful = true, Message = ERPResources.SaveSuccess });
            }
            catch (Exception expn)
            {
                BLL.Base.LogInterface.WriteLog(expn.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Budget Item Calculation Error");
            }

            return Json(new { IsSuccessful = false, Message = ERPResources.GeneralError });
        }

        #region ManualEdit
        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12024 })]
        public async Task<ActionResult> ManualEditBudgetItems(int? id)
        {
            ViewBag.BudgetItemCode = id.GetValueOrDefault();
            return PartialView();
        }

        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12037 })]
        public ActionResult Details(int? id)
        {
            ViewBag.BudgetItemCode = id.GetValueOrDefault();
            return PartialView();
        }

        public async Task<ActionResult> BudgetEmployeeDetail_Read([DataSourceRequest] DataSourceRequest request, SearchManualEditBudgetItem model)
        {
            // The service receives 1 for Arabic and 0 for every other language.
            int languageId = CurrentLanguage == Languages.Arabic ? 1 : 0;

            // Every search field is forwarded as is, null values included; no filtering happens in
            // this controller.
            var param = new Dictionary<string, object>() {
                {"id", model.BudgetItemCode},
                {"languageId", languageId},
                { "sectionCode", model.SrchSection},
                {"positionCode", model.SrchPositionCode},
                {"employeeId", model.SrchEmployeeId},
                {"endEffectMonth",model.SrchEndEffectMonth},
                {"endEffectYear",model.SrchEndEffectYear},
                {"oldAmount",model.SrchOldAmount},
                {"month",model.SrchMonth}
            };

            var response = await _apiBudgetService.GetBudgetEmployeeDetail(param);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
            }

            var dataResponse = response.Response;

            return Json(dataResponse.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12024 })]
        [JsonFilter(Param = "lstBudgetEmployeeDetail", JsonDataType = typeof(List<BudgetEmployeeDetailModel>))]
        public async Task<ActionResult> SaveManualEditBudgetItems(List<BudgetEmployeeDetailModel> lstBudgetEmployeeDetail)
        {
            try
            {
                // A single client timestamp is shared by every row, so all rows saved together
                // carry the same modification time.
                var currentDateTime = GetClientDateTime(DateTime.UtcNow);
                // The three passes could be merged; as written, the Hijri date is recomputed for
                // each item from the same timestamp.
                lstBudgetEmployeeDetail.ForEach(i => { i.Audit.ModificationDate = currentDateTime; });
                lstBudgetEmployeeDetail.ForEach(i => { i.Audit.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime); });
                lstBudgetEmployeeDetail.ForEach(i => { i.Audit.ModifiedBy = CurrentUser.UserCode; });

                var response = await _apiBudgetService.SaveBudgetEmployeeDetails(lstBudgetEmployeeDetail);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
                }

                return Json(new { IsSuccessful = true, Message = ERPResources.SaveSuccess });
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Manual Edit Budget Items Error");
            }

            return Json(new { IsSuccessful = false, Message = ERPResources.GeneralError });
        }
        #endregion ManualEdit

        #region Load Budget Items
        /// <summary>
        /// A head code of 0 returns JSON null without calling the service. The optional
        /// excludedBudgetItemCode is passed through even when it is null.
        /// </summary>
        public async Task<ActionResult> GetCalculatedBudgetItems(int budgetHeadCode, int? excludedBudgetItemCode = null)
        {
            if (budgetHeadCode == 0)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            var response = await _apiBudgetService.GetCalculatedBudgetItems(new Dictionary<string, object>
            {
                {"id", budgetHeadCode},
                {"excludedBudgetItemCode", excludedBudgetItemCode}
            });

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
            }

            // A null BudgetItemCode becomes lookup code 0, and the display name is CodeNameAr when
            // the language is Arabic, otherwise CodeNameEn.
            var returnValue = response.Response
                    .Select(p => new LookupModel
                    {
                        LookupCode = p.BudgetItemCode.GetValueOrDefault(),
                        LookupName = (CurrentLanguage == Languages.Arabic ? p.CodeNameAr : p.CodeNameEn)
                    })
                    .ToList();

            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Mirrors GetCalculatedBudgetItems, including the 0 guard, but asks the service for closed
        /// items.
        /// </summary>
        public async Task<ActionResult> GetClosedBudgetItems(int budgetHeadCode, int? excludedBudgetItemCode = null)
        {
            if (budgetHeadCode == 0)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            var response = await _apiBudgetService.GetClosedBudgetItems(new Dictionary<string, object>
            {
                {"id", budgetHeadCode},
                {"excludedBudgetItemCode", excludedBudgetItemCode}
            });

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
            }

            var returnValue = response.Response
                    .Select(p => new LookupModel
                    {
                        LookupCode = p.BudgetItemCode.GetValueOrDefault(),
                        LookupName = (CurrentLanguage == Languages.Arabic ? p.CodeNameAr : p.CodeNameEn)
                    })
                    .ToList();

            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the two lookups above, this one has no guard for 0 and always calls the service.
        /// </summary>
        public async Task<ActionResult> GetBudgetItemsNotBasedOnSalary(int budgetHeadCode)
        {
            var response = await _apiBudgetService.GetBudgetItemsNotBasedOnSalary(budgetHeadCode);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
            }

            var returnValue = response.Response
                    .Select(p => new LookupModel
                    {
                        LookupCode = p.BudgetItemCode.GetValueOrDefault(),
                        LookupName = (CurrentLanguage == Languages.Arabic ? p.CodeNameAr : p.CodeNameEn)
                    })
                    .ToList();

            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Both codes are required ints and are forwarded unchecked; the result uses the same
        /// lookup projection as the other loaders.
        /// </summary>
        public async Task<ActionResult> GetBudgetItemsComparedToActualCost(int budgetHeadCode, int budgetItemCategoryCode)
        {
            var param = new Dictionary<string, object>
            {
                { "budgetHeadCode", budgetHeadCode },
                { "budgetItemCategoryCode", budgetItemCategoryCode }
            };
            var response = await _apiBudgetService.GetBudgetItemsComparedToActualCost(param);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
            }

            var returnValue = response.Response
                    .Select(p => new LookupModel
                    {
                        LookupCode = p.BudgetItemCode.GetValueOrDefault(),
                        LookupName = (CurrentLanguage == Languages.Arabic ? p.CodeNameAr : p.CodeNameEn)
                    })
                    .ToList();

            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A null head code returns JSON null. Otherwise the caller's comma-separated exclusion
        /// string is forwarded unparsed under the same key that BudgetItem_Read sets to null.
        /// </summary>
        public async Task<ActionResult> GetBudgetItemByHeadCode(int? budgetHeadCode, string excludingBudgetItemCodesCommaSep)
        {
            if (!budgetHeadCode.HasValue)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            var response = await _apiBudgetService.GetBudgetItems(new Dictionary<string, object>
            {
                { "budgetHeadCode", budgetHeadCode },
                { "excludedCodesCommaSep", excludingBudgetItemCodesCommaSep }
            });
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.Budget.Resources.BudgetHeadRes>(response.Message, response.StatusCode);
            }

            var returnValue = response.Response
                    .Select(p => new LookupModel
                    {
                        LookupCode = p.BudgetItemCode.GetValueOrDefault(),
                        LookupName = (CurrentLanguage == Languages.Arabic ? p.CodeNameAr : p.CodeNameEn)
                    })
                    .ToList();

            return Json(returnValue, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Show Template File
        /// <summary>
        /// Serves a fixed template workbook from the site's Template folder, with the MIME type
        /// derived from the .xlsx extension.
        /// </summary>
        public ActionResult ShowUploadFile()
        {
            try
            {
                string filePath = Server.MapPath("~/Template/Budget/BudgetTemplate.xlsx");
                // An inline disposition lets the browser try to display the file rather than
                // forcing a download, while still suggesting the file name.
                Response.AppendHeader("content-disposition", "inline; filename=" + "BudgetTemplate.xlsx");
                return new FileContentResult(System.IO.File.ReadAllBytes(filePath), MimeMapping.GetMimeMapping("BudgetTemplate.xlsx"));
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Show Budget Template File Error");
            }

            // Reached only after a failure such as a missing template; the client gets an empty
            // body instead of an error page.
            return Content(string.Empty);
        }
        #endregion
    }
}
