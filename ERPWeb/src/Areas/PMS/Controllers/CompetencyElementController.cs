/*
 * Serves the competency element screens: a paged list grid, the add/edit form with its save,
 * delete and details, and the grids inside the form that manage which sections the element covers.
 * Data comes from the performance system API, and the section lookup comes from the PMS API. While
 * the form is open, section changes are kept in TempData under two keys: one list of sections
 * added and one list of sections deleted. The GET Save clears both lists, the section actions add
 * to them, and the section grids combine them with the saved data. TempData.Peek is used for
 * reading so the lists stay available across the several grid requests made while the form is
 * open.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Unity.Interception.Utilities;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class CompetencyElementController : BaseController
    {

        #region Intialization        
        /// <summary>
        /// Handles competency element reads and writes, and the sections, positions and levels
        /// grids.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiPerformanceService;
        /// <summary>
        /// Used only to fetch the section lookup in GetSections_Read.
        /// </summary>
        private readonly IApiPMSService _apiPMSService;

        public CompetencyElementController(IApiPerformanceSystemService apiPerformanceService, IApiPMSService apiPMSService)
        {
            _apiPerformanceService = apiPerformanceService;
            _apiPMSService = apiPMSService;
        }
        #endregion


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26049 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #region Grid Operation 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26049 })]
        public async Task<ActionResult> CompetencyElement_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // Turns the Kendo paging and sorting into the search's paging request, so the API does
            // the paging.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiPerformanceService.GetCompetencyElements_Read(search);
            // A null Response becomes an empty paging result, so the grid shows an empty page.
            var data = result.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<CompetencyElementModel>();
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }
        #endregion

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26050, 26051 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Both staged section lists are reset whenever the form opens, so additions or
            // deletions from an earlier editing session do not appear in this one's section grids.
            TempData["lstCompetencyElementSections"] = null;
            TempData["lstDeletedCompetencyElementSection"] = null;

            CompetencyElementModel model;
            // A value in id means an existing element is being edited; when the fetch fails, the
            // API's message and status code are returned.
            if (id.HasValue)
            {
                var repsonse = await _apiPerformanceService.GetCompetencyElement(id);
                if (!repsonse.IsSucceded)
                {
                    return ResponseFailedMessage(repsonse.Message, (System.Net.HttpStatusCode)repsonse.StatusCode);
                }
                model = repsonse.Response;
            }
            else
            {
                model = new CompetencyElementModel();
            }


            // Ajax callers get only the partial view; other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26053, 26051 })]
        public async Task<ActionResult> Save(CompetencyElementModel model)
        {
            // Invalid input is returned as a failure message, and the API is not called.
            if (!ModelState.IsValid)
            {
                return Json(new MessageModel(false, GetModelError()));
            }
            try
            {
                // Unless the element applies to all companies, it needs at least one section or
                // one level. A null list and an empty list both count as none. For example, no
                // sections but two levels passes this check.
                if (!model.ForAllCompany)
                {
                    if ((model.CompetencyElementSections == null || model.CompetencyElementSections.Count == 0) && (model.CompetencyElementLevels == null || model.CompetencyElementLevels.Count == 0))
                    {
                        return Json(new MessageModel(false, Models.PMS.Resources.PerformanceSystemCommonRes.MsgMustEnterData));
                    }
                }

                // A non-null CompetencyElementCode means the element already exists and is edited;
                // a null code means it is added.
                if (model.CompetencyElementCode != null)
                {

                    var result = await _apiPerformanceService.EditCompetencyElement(model);
                    return result.IsSucceded
                        ? Json(new MessageModel(true, Models.Base.Resources.ValidationMessageRes.SaveSuccess))
                        : ResponseFailedMessage(result.Message, (System.Net.HttpStatusCode)result.StatusCode);
                }
                else
                {
                    var result = await _apiPerformanceService.AddCompetencyElement(model);
                    return result.IsSucceded
                        ? Json(new MessageModel(true, Models.Base.Resources.ValidationMessageRes.SaveSuccess))
                        : ResponseFailedMessage(result.Message, (System.Net.HttpStatusCode)result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and execution falls through to the general error
                // response below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Competency Element Error");
            }
            return Json(new MessageModel(false, Models.Base.Resources.ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26052 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // An API failure returns its message and status code; a thrown exception ends in
                // the general error response.
                var result = await _apiPerformanceService.RemoveCompetencyElement(id);
                return result.IsSucceded
                    ? Json(new MessageModel(true, Models.Base.Resources.ValidationMessageRes.DeleteSuccess))
                    : ResponseFailedMessage(result.Message, (System.Net.HttpStatusCode)result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete  Competency Element Error");
            }
            return Json(new MessageModel(false, Models.Base.Resources.ValidationMessageRes.GeneralError));
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26051 })]
        public async Task<ActionResult> Details(int id)
        {
            // Response is passed to the view whether or not the call succeeded.
            var result = await _apiPerformanceService.GetCompetencyElementDetails(id);
            var data = result.Response;
            if (Request.IsAjaxRequest())
                return PartialView(data);
            return View(data);
        }


        /// <summary>
        /// The browser may reuse this response for 60 seconds. This action has no permission
        /// attribute, and a null Response becomes an empty list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCompetencyElementList()
        {
            var result = await _apiPerformanceService.GetCompetencyElementList();
            var data = result.Response ?? new List<CompetencyElementModel>();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26049 })]
        public async Task<ActionResult> GetSections_Read([DataSourceRequest] DataSourceRequest request, int? competencyElementCode)
        {
            // The section lookup is limited to the current user's sections.
            UserSectionList list = new UserSectionList();
            list.UserSections = CurrentUser.UserSections;

            var result = await _apiPMSService.GetSections(list);
            List<LookUpModel> listSections = result.Response;
            List<string> competencyElementSectionList = new List<string>();

            // For an existing element, its saved sections are excluded from the choices.
            if (competencyElementCode != null)
            {
                var specificSections = (await _apiPerformanceService.GetCompetencyElementSection((int)competencyElementCode)).Response;
                competencyElementSectionList = specificSections.Select(p => p.SectionCode).ToList();
            }
            // Staged additions are also excluded, and staged deletions are offered again. For
            // example: saved {A,B}, added {C}, deleted {B} leaves {A,C} excluded, so B can be
            // picked again.
            var TempSections = TempData.Peek("lstCompetencyElementSections") as List<CompetencyElementSectionModel>;
            if (TempSections != null)
            {
                competencyElementSectionList.AddRange(TempSections.Select(x => x.SectionCode).ToList());
            }
            var TempEmployees = TempData.Peek("lstDeletedCompetencyElementSection") as List<CompetencyElementSectionModel>;
            if (TempEmployees != null)
            {
                var specificDeltedEmployees = TempEmployees.Select(x => x.SectionCode).ToList();
                competencyElementSectionList = competencyElementSectionList.Where(x => !specificDeltedEmployees.Contains(x)).ToList();
            }

            // Lookup codes are matched against SectionCode by exact string comparison.
            listSections = listSections.Where(x => !competencyElementSectionList.Contains(x.LookUpCodeStr)).ToList();

            List<CompetencyElementSectionModel> lstSections = new List<CompetencyElementSectionModel>();

            foreach (var section in listSections)
            {
                lstSections.Add(new CompetencyElementSectionModel()
                {
                    SectionCode = section.LookUpCodeStr,
                    SectionName = CurrentLanguage == Models.Base.Languages.Arabic ? section.LookupNameAr : section.LookupName
                });

            }
            // Filtering and paging run in memory over the filtered list.
            return Json(lstSections.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        [HttpPost]
        [JsonFilter(Param = "lstCompetencySection", JsonDataType = typeof(List<CompetencyElementSectionModel>))]
        public ActionResult SaveToCompetencySection(List<CompetencyElementSectionModel> lstCompetencySection)
        {
            try
            {
                // The new selection is merged with any earlier staged additions, and the combined
                // list is stored back. Duplicates are not removed.
                List<CompetencyElementSectionModel> TempSections = TempData.Peek("lstCompetencyElementSections") as List<CompetencyElementSectionModel>;
                if (TempSections != null)
                {
                    lstCompetencySection.AddRange(TempSections);
                }
                TempData["lstCompetencyElementSections"] = lstCompetencySection;
                // A section added again is taken out of the staged deletions, so it is not counted
                // as both added and deleted.
                foreach (var item in lstCompetencySection)
                {
                    var TempEmployees = TempData.Peek("lstDeletedCompetencyElementSection") as List<CompetencyElementSectionModel>;
                    if (TempEmployees != null)
                    {
                        if (TempEmployees.Select(x => x.SectionCode).ToList().Contains(item.SectionCode))
                        {
                            // Only the first matching entry is removed, and the list from Peek is
                            // changed in place without being stored back.
                            TempEmployees.Remove(TempEmployees.FirstOrDefault(x => x.SectionCode == item.SectionCode));
                        }
                    }
                }



                return Json(new MessageModel(true, Models.Base.Resources.ValidationMessageRes.SaveSuccess));
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save To Competency Element Section  Error");
            }
            return Json(new MessageModel(false, Models.Base.Resources.ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        public ActionResult DeleteCompetencyElementSection(string sectionCode, int competencyElementCode)
        {
            try
            {
                // If the section was only staged as added, its first match is removed from the
                // additions, and the list is written back.
                var TempSections = TempData.Peek("lstCompetencyElementSections") as List<CompetencyElementSectionModel>;
                if (TempSections != null)
                {
                    if (TempSections.Select(x => x.SectionCode).ToList().Contains(sectionCode))
                    {
                        TempSections.Remove(TempSections.FirstOrDefault(x => x.SectionCode == sectionCode));
                        TempData["lstCompetencyElementSections"] = TempSections;
                    }
                }
                // The section is always recorded as deleted, with the element code, whether it was
                // saved or only staged.
                CompetencyElementSectionModel competencyElementSectionModel = new CompetencyElementSectionModel()
                {
                    SectionCode = sectionCode,
                    CompetencyElementCode = competencyElementCode,
                };


                // The deletion is appended to the existing list, or a new one-item list is
                // started.
                var TempEmployees = TempData.Peek("lstDeletedCompetencyElementSection") as List<CompetencyElementSectionModel>;
                if (TempEmployees != null)
                {
                    TempEmployees.Add(competencyElementSectionModel);
                    TempData["lstDeletedCompetencyElementSection"] = TempEmployees;
                }
                else
                {
                    TempData["lstDeletedCompetencyElementSection"] = new List<CompetencyElementSectionModel> { competencyElementSectionModel };
                }

                return Json(new MessageModel(true, Models.Base.Resources.ValidationMessageRes.DeleteSuccess));
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete  Competency Element Section");
            }
            return Json(new MessageModel(false, Models.Base.Resources.ValidationMessageRes.GeneralError));
        }

        public async Task<ActionResult> gridCompetencySection_Read([DataSourceRequest] DataSourceRequest request, int? competencyElementCode)
        {
            // A missing code is sent as 0.
            var result = await _apiPerformanceService.GetCompetencyElementSection(competencyElementCode.GetValueOrDefault());
            List<CompetencyElementSectionModel> data = result.Response;

            // Sections staged for deletion are hidden from the saved sections.
            var TempDataSession = TempData.Peek("lstDeletedCompetencyElementSection") as List<CompetencyElementSectionModel>;
            if (TempDataSession != null)
            {
                var specificDeltedEmployees = TempDataSession.Select(x => x.SectionCode).ToList();
                data = data.Where(x => !specificDeltedEmployees.Contains(x.SectionCode)).ToList();
            }


            // Staged additions are appended only when their code is not already among the
            // remaining sections.
            var TempDataSessionList = TempData.Peek("lstCompetencyElementSections") as List<CompetencyElementSectionModel>;
            if (TempDataSessionList != null && TempDataSessionList.Count > 0)
            {
                // create hash set for effective performance
                HashSet<string> existingCodes = new HashSet<string>(data.Select(x => x.SectionCode));

                var temp = TempDataSessionList.Where(x => !existingCodes.Contains(x.SectionCode)).ToList();
                data.AddRange(temp);

            }
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Positions load only when sections are sent; otherwise the grid gets an empty list.
        /// </summary>
        public async Task<ActionResult> CompetencyElementPositions_Read([DataSourceRequest] DataSourceRequest request, int? competencyElementCode, List<CompetencyElementSectionModel> lstSections)
        {

            var result = new List<CompetencyElementPositionModel>();
            if (lstSections != null && lstSections.Any())
            {

                var sectionCodeStr = lstSections.Select(p => p.SectionCode).ToList();
                // The section codes are sent as one comma-joined string, so ["S1","S2"] becomes
                // "S1,S2", and a missing element code becomes 0.
                result = (await _apiPerformanceService.CompetencyElementPositionsBySections(competencyElementCode.GetValueOrDefault(), sectionCodeStr.JoinStrings(","))).Response;
                // A null API response is replaced by an empty list so the grid conversion does not
                // fail.
                if (result == null)
                {
                    result = new List<CompetencyElementPositionModel>();
                }
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> CompetencyElementLevels_Read([DataSourceRequest] DataSourceRequest request, int? competencyElementCode)
        {
            // A missing code becomes 0, and Response goes straight to the grid conversion.
            var result = await _apiPerformanceService.CompetencyElementLevels(competencyElementCode.GetValueOrDefault());
            List<CompetencyElementLevelModel> data = result.Response;
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
