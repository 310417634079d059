/*
 * Serves the employee rule filter screens: a Kendo grid read, a create/edit form, delete, and
 * dropdown feeds, all backed by the workflow API service. Save (GET) loads or creates a model and
 * stores it in TempData through the employeesRuleFilter property. The RequestType*_Read actions
 * then peek that stored model to mark which locations, divisions, departments, position groups,
 * sections, positions and levels it already holds. The form should therefore be opened through
 * Save (GET) before its lookup grids are read, or the lookups are matched against a fresh empty
 * model. Save (POST) and Delete answer with JSON success flags and localized messages, log
 * exceptions, and fall back to a general error.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using DALTATO.Integration.Dto;
using DALTATO.Web.DApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Threading.Tasks;
using ERPWeb.Areas.WorkFlow;
using Models.WorkFlow;
using BLL.Common;
using BLL.Personal;
using Models.Base;
using Models.Common;
using Models.Personal;
using SectionModel = Models.BasicData.SectionModel;

namespace ERPWeb.Controllers
{
    public class EmployeeRuleFilterController : BaseController
    {
        #region PrivateMember

        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// The getter uses TempData.Peek, so the stored model survives the several grid reads that
        /// follow one form load; a plain indexer read would mark it for removal after the request.
        /// When nothing is stored, or null was stored, the getter returns a new model rather than
        /// null, so the null checks in the read actions are never true.
        /// </summary>
        private EmployeeRuleFilterModel employeesRuleFilter
        {
            get { return (EmployeeRuleFilterModel)(TempData.Peek("employeesRuleFilter") ?? new EmployeeRuleFilterModel()); }
            set { TempData["employeesRuleFilter"] = value; }
        }

        #endregion

        #region Constructor

        public EmployeeRuleFilterController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion

        #region Index

        [Audit]
        public ActionResult Index()
        {
            // Users who fail this permission check get the UnAuthorized view instead of the index
            // page.
            if (CheckAuthorization(1440))
                return View();
            return View(UnAuthorized);
        }

        #endregion

        #region Methods
        public async Task<ActionResult> EmployeeRuleFilter_Read(
            [DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // A null Response from the service is replaced by an empty list, so the grid still
            // gets a valid paged result with no rows.
            var employeesRuleFilter = (await _apiWorkFlowService.EmployeeRuleFilter_Read(search)).Response;
            if (employeesRuleFilter == null)
                employeesRuleFilter = new List<EmployeeRuleFilterModel>();
            return Json(employeesRuleFilter.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(string strId)
        {
            EmployeeRuleFilterModel employeeRuleFilterModel;

            // Id starts at 0, and a decrypted value of 0 is treated like a missing id; both become
            // null and select the create branch. For example, an empty strId gives 0, then null,
            // then a new active model.
            int? Id = 0;
            if (!string.IsNullOrEmpty(strId))
                Id = GetDecryptedParam(strId);
            Id = Id == 0 ? null : Id;

            SecurityGroupRepository securityGroupRepo = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            // The security groups are passed to the view through ViewBag, apart from the model.
            ViewBag.Groups = securityGroupRepo.GetAll();

            if (Id.HasValue)
            {
                // If the service returns nothing for an existing id, the form falls back to a
                // blank active model. Either way, the model is stored in TempData so the lookup
                // grids can preselect its codes.
                employeeRuleFilterModel = (await _apiWorkFlowService.GetEmployeeRuleFilter(Id.GetValueOrDefault())).Response;
                if (employeeRuleFilterModel == null)
                    employeeRuleFilterModel = new EmployeeRuleFilterModel { IsActive = true };
                employeesRuleFilter = employeeRuleFilterModel;
            }
            else
            {
                employeeRuleFilterModel = new EmployeeRuleFilterModel();
                employeeRuleFilterModel.IsActive = true;
                employeesRuleFilter = employeeRuleFilterModel;
            }
            // Ajax requests get the form as a partial view; other requests get the full view.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(employeeRuleFilterModel) : View(employeeRuleFilterModel);
        }
        [HttpPost]
        public async Task<ActionResult> Save(EmployeeRuleFilterModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errorMessage = GetModelError() });
            }
            try
            {
                WebApiResponse<EmployeeRuleFilterModel> response;
                // A present EmployeeRuleFilterId means edit, and an absent one means add. The
                // second argument to EditEmployeeRuleFilter repeats the same HasValue test, so
                // within this branch it is always true.
                if (model.EmployeeRuleFilterId.HasValue)
                    response = await _apiWorkFlowService.EditEmployeeRuleFilter(model,model.EmployeeRuleFilterId.HasValue);
                else
                    response = await _apiWorkFlowService.AddEmployeeRuleFilter(model);
                if (!response.IsSucceded)
                {
                    // Only the priorityExist failure is translated here through CommonRes. Every
                    // other failure goes through ResponseFailedMessage on the next statement.
                    if (response.Message == "priorityExist")
                        return Json(new { success = false, errorMessage = ResourceMessage<Models.Base.Resources.CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                }
                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<Models.Base.Resources.CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown; control falls through to the
                // general-error JSON after the catch.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Employee Rule Filters  Error");
            }
            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiWorkFlowService.RemoveEmployeeRuleFilter(id);
                // Failure text is resolved against OrganizationCategoryRes, while Save uses
                // CommonRes.
                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Remove Employee Rule Filter  Error");
            }
            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may cache this result for 60 seconds, so a list read right after a save or
        /// delete can be up to a minute old.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEmployeeRuleFilters()
        {
            var data = (await _apiWorkFlowService.GetEmployeeRuleFilterDropDown()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the same service data as GetEmployeeRuleFilters, under the same 60-second client
        /// cache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEmployeeRuleFilterDropDown()
        {
            var data = (await _apiWorkFlowService.GetEmployeeRuleFilterDropDown()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Read

        public ActionResult RequestTypeLocation_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Every location is returned, not only the chosen ones; IsSelected marks those whose
            // code appears in the stored model's LocationCodeLst. For example, with stored codes 2
            // and 5 and locations 1 to 6, only rows 2 and 5 come back selected.
            List<LocationModel> locationsCodes = new LocationRepository(ConnectionString, CurrentLanguage).GetLocationsWithCodes();
            List<byte> locationCodes = new List<byte>();

            // The raw LocationCodes string is tested before LocationCodeLst is read, so a null or
            // empty string leaves the selection list empty.
            if(employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.LocationCodes))
            {
                locationCodes = employeesRuleFilter.LocationCodeLst;
            }

            // Names follow the current language: English uses Name, and any other language uses
            // Arabic_Name.
            List<LocationViewModel> locations = locationsCodes.Select(s => new LocationViewModel
            {
                LocationCode = s.LocationCode,
                LocationName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = locationCodes.Contains(s.LocationCode) ? true : false,
            }).ToList();
            return Json(locations.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult RequestTypeDivision_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Division codes are strings, so matching against DivisionCodeLst is an exact,
            // case-sensitive string comparison.
            List<DivisionModel> list = new DivisionRepository(ConnectionString, CurrentLanguage).GetDivisionsWithCodes((byte?)null);
            List<string> divisionCodes = new List<string>();

            // As with locations, DivisionCodeLst is read only when the DivisionCodes string is
            // non-empty.
            if (employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.DivisionCodes))
            {
                divisionCodes = employeesRuleFilter.DivisionCodeLst;
            }

            List<DivisionViewModel> divisions = list.Select(s => new DivisionViewModel
            {
                DivisionCode = s.DivisionCode,
                DivisionName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = divisionCodes.Contains(s.DivisionCode) ? true : false,
            }).ToList();
            return Json(divisions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult RequestTypeDepartment_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Every department is listed, and IsSelected is true for codes found in the stored
            // model's DepartmentCodeLst.
            List<DepartmentModel> list = new DepartmentRepository(ConnectionString, CurrentLanguage).GetAllDepartments();
            List<string> departmentCodes = new List<string>();

            // An empty or null DepartmentCodes string leaves every department unselected.
            if (employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.DepartmentCodes))
            {
                departmentCodes = employeesRuleFilter.DepartmentCodeLst;
            }

            List<DepartmentViewModel> departments = list.Select(s => new DepartmentViewModel
            {
                DepartmentCode = s.DepartmentCode,
                DepartmentName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected =departmentCodes.Contains(s.DepartmentCode) ? true : false,
            }).ToList();
            return Json(departments.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult RequestTypePositionGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Position groups are matched by integer code against PositionGroupCodeLst.
            List<PositionsGroupModel> list = new PositionRepository(ConnectionString, CurrentLanguage).GetPositionsGroupList();
            List<int> positionGroupCodes = new List<int>();

            // PositionGroupCodeLst is consulted only when the PositionGroupCodes string has
            // content.
            if (employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.PositionGroupCodes))
            {
                positionGroupCodes = employeesRuleFilter.PositionGroupCodeLst;
            }

            List<PositionGroupViewModel> positionGroups = list.Select(s => new PositionGroupViewModel
            {
                PositionGroupCode = s.PositionGroupCode,
                PositionGroupName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = positionGroupCodes.Contains(s.PositionGroupCode) ? true : false,
            }).ToList();
            return Json(positionGroups.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult RequestTypeSectionGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Section groups come from the same repository type as sections, but through its group
            // list, and are matched by integer code.
            List<SectionsGroupModel> list = new SectionRepository(ConnectionString, CurrentLanguage).GetSectionsGroupList();
            List<int> sectionGroupCodes = new List<int>();

            // SectionGroupCodeLst is read only when SectionGroupCodes is non-empty; otherwise no
            // section group is selected.
            if (employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.SectionGroupCodes))
            {
                sectionGroupCodes = employeesRuleFilter.SectionGroupCodeLst;
            }

            List<SectionGroupViewModel> sectionGroups = list.Select(s => new SectionGroupViewModel
            {
                SectionGroupCode = s.SectionGroupCode,
                SectionGroupName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = sectionGroupCodes.Contains(s.SectionGroupCode) ? true : false,
            }).ToList();
            return Json(sectionGroups.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult RequestTypeSection_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Every section is listed, with string codes matched against the stored
            // SectionCodeLst.
            List<SectionModel> list = new SectionRepository(ConnectionString, CurrentLanguage).GetAllSections();
            List<string> sectionCodes = new List<string>();

            // An empty or null SectionCodes string leaves the selection list empty.
            if (employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.SectionCodes))
            {
                sectionCodes = employeesRuleFilter.SectionCodeLst;
            }

            List<SectionViewModel> sections = list.Select(s => new SectionViewModel
            {
                SectionCode = s.SectionCode,
                SectionName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = sectionCodes.Contains(s.SectionCode) ? true : false,
            }).ToList();
            return Json(sections.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public ActionResult RequestTypePosition_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Positions are requested with DropDownTextKinds.Code, and each row is selected when
            // its string code is in PositionCodeLst.
            List<PositionModel> list = new PositionRepository(ConnectionString, CurrentLanguage).GetAllPositions(DropDownTextKinds.Code);
            List<string> positionCodes = new List<string>();

            // PositionCodeLst is read only when the PositionCodes string is non-empty.
            if (employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.PositionCodes))
            {
                positionCodes = employeesRuleFilter.PositionCodeLst;
            }

            List<PositionViewModel> positions = list.Select(s => new PositionViewModel
            {
                PositionCode = s.PositionCode,
                PositionName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = positionCodes.Contains(s.PositionCode) ? true : false,
            }).ToList();
            return Json(positions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public ActionResult RequestTypeLevel_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Levels come from the lookup repository with the current language and
            // DropDownTextKinds.Code, and are matched by byte code against LevelCodeLst.
            List<LevelModel> list = new LookupRepository(ConnectionString, CurrentLanguage).GetLevels(CurrentLanguage, DropDownTextKinds.Code);
            List<byte> LevelCodes = new List<byte>();

            // As in the other reads, an empty LevelCodes string means no level is marked selected.
            if (employeesRuleFilter != null && !string.IsNullOrEmpty(employeesRuleFilter.LevelCodes))
            {
                LevelCodes = employeesRuleFilter.LevelCodeLst;
            }

            List<LevelViewModel> levels = list.Select(s => new LevelViewModel
            {
                LevelCode = s.LevelCode,
                LevelName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = LevelCodes.Contains(s.LevelCode) ? true : false,
            }).ToList();
            return Json(levels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
