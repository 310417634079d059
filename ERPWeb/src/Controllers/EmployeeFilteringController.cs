/*
 * Backs an employee filter editor for one type code and reference id pair. Index decrypts both
 * ids, loads the saved filter or starts a new active one, keeps it in TempData and renders it.
 * Each grid read action loads one lookup list, picks English or Arabic names and marks as selected
 * the codes held by that kept filter. Those reads depend on Index having stored the filter earlier
 * while TempData still holds it; otherwise they see an empty model and mark nothing. The save
 * action builds a search string, stores the filters and updates the conditions inside one
 * transaction, then reports success or a general error as JSON.
 */
using BLL.Common;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class EmployeeFilteringController : BaseController
    {
        /// <summary>
        /// Filter shared between Index and the grid reads through TempData. Peek reads it without
        /// marking it for removal, so several grid reads in later requests can each see it. When
        /// nothing is stored, a new empty model is returned, so the getter never yields null.
        /// </summary>
        EmployeeFilteringModel employeesFiltering
        {
            get => (EmployeeFilteringModel)TempData.Peek("employeesFiltering") ?? new EmployeeFilteringModel();
            set => TempData["employeesFiltering"] = value;
        }
        [Models.Common.Audit]
        public ActionResult Index(string typeCode, string referenceId)
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
            // text, so an id that does not decrypt to digits fails the request here.
            int TypeCode = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(typeCode));
            int ReferenceId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(referenceId));
            // A null result means no filter is saved yet for this pair.
            EmployeeFilteringModel model = new EmployeeFilteringRepository(ConnectionString, CurrentLanguage).ViewEmployeesFiltering(TypeCode, ReferenceId);
            if (model == null)
            {
                // A new filter starts active, with no codes chosen.
                model = new EmployeeFilteringModel
                {
                    IsActive = true
                };
            }
            // Storing the model here is what lets the grid reads that follow mark the saved codes
            // as selected.
            employeesFiltering = model;
            // The view gets the decrypted ids as plain integers, not the encrypted text.
            ViewBag.TypeCode = TypeCode;
            ViewBag.ReferenceId = ReferenceId;
            return View(employeesFiltering);
        }

        public ActionResult RequestTypeLocation_Read([DataSourceRequest] DataSourceRequest request)
        {
            var locationList = new LocationRepository(ConnectionString, CurrentLanguage).GetLocationsWithCodes();
            List<byte> locationCodes = new List<byte>();
            // The parsed list is used only when the stored code text is non-empty. Otherwise the
            // empty list leaves every location unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.LocationCodes))
            {
                locationCodes = employeesFiltering.LocationCodeLst;
            }
            // Names follow the current language: English gives Name, and any other language gives
            // Arabic_Name.
            var modelLocationViewModels = locationList.Select(s => new LocationViewModel
            {
                LocationCode = s.LocationCode,
                LocationName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = locationCodes.Contains(s.LocationCode) ? true : false
            }).ToList();
            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // full in-memory list. AllowGet lets the grid fetch it with GET.
            return Json(modelLocationViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Works like the location read, except that division codes are strings.
        /// </summary>
        public ActionResult RequestTypeDivision_Read([DataSourceRequest] DataSourceRequest request)
        {
            var divisionList = new DivisionRepository(ConnectionString, CurrentLanguage).GetDivisionsWithCodes();
            List<string> divisionCodes = new List<string>();
            // An empty DivisionCodes text leaves every division unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.DivisionCodes))
            {
                divisionCodes = employeesFiltering.DivisionCodeLst;
            }
            var modelDivisionViewModels = divisionList.Select(s => new DivisionViewModel
            {
                DivisionCode = s.DivisionCode,
                DivisionName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = divisionCodes.Contains(s.DivisionCode) ? true : false
            }).ToList();

            return Json(modelDivisionViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same pattern as the location read, over all departments with string codes.
        /// </summary>
        public ActionResult RequestTypeDepartment_Read([DataSourceRequest] DataSourceRequest request)
        {
            var departmentList = new DepartmentRepository(ConnectionString, CurrentLanguage).GetAllDepartments();
            List<string> departmentCodes = new List<string>();
            // An empty DepartmentCodes text leaves every department unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.DepartmentCodes))
            {
                departmentCodes = employeesFiltering.DepartmentCodeLst;
            }
            var modelDepartmentViewModels = departmentList.Select(s => new DepartmentViewModel
            {
                DepartmentCode= s.DepartmentCode,
                DepartmentName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = departmentCodes.Contains(s.DepartmentCode) ? true : false
            }).ToList();

            return Json(modelDepartmentViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same pattern over all sections with string codes.
        /// </summary>
        public ActionResult RequestTypeSection_Read([DataSourceRequest] DataSourceRequest request)
        {
            var sectionList = new SectionRepository(ConnectionString, CurrentLanguage).GetAllSections();
            List<string> sectionCodes = new List<string>();
            // An empty SectionCodes text leaves every section unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.SectionCodes))
            {
                sectionCodes = employeesFiltering.SectionCodeLst;
            }
            var modelSectionViewModels = sectionList.Select(s => new SectionViewModel
            {
                SectionCode = s.SectionCode,
                SectionName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected=sectionCodes.Contains(s.SectionCode) ? true : false
            }).ToList();

            return Json(modelSectionViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Positions are requested with the WithCodeFully text kind. The displayed name still comes
        /// from Name or Arabic_Name as in the other reads.
        /// </summary>
        public ActionResult RequestTypePosition_Read([DataSourceRequest] DataSourceRequest request)
        {
            var positionList = new PositionRepository(ConnectionString, CurrentLanguage).GetAllPositions(DropDownTextKinds.WithCodeFully);
            List<string> positionCodes = new List<string>();
            // An empty PositionCodes text leaves every position unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.PositionCodes))
            {
                positionCodes = employeesFiltering.PositionCodeLst;
            }
            var modelPositionViewModels = positionList.Select(s => new PositionViewModel
            {
                PositionCode = s.PositionCode,
                PositionName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = positionCodes.Contains(s.PositionCode) ? true : false
            }).ToList();

            return Json(modelPositionViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
        /// <summary>
        /// Level codes are bytes, as location codes are. The language is passed both to the
        /// repository and to GetLevels.
        /// </summary>
        public ActionResult RequestTypeLevel_Read([DataSourceRequest] DataSourceRequest request)
        {
           
            var levelList = new LookupRepository(ConnectionString, CurrentLanguage).GetLevels(CurrentLanguage, DropDownTextKinds.WithCodeFully);
            List<byte> LevelCodes = new List<byte>();
            // An empty LevelCodes text leaves every level unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.LevelCodes))
            {
                LevelCodes = employeesFiltering.LevelCodeLst;
            }
            var modelLevelViewModels = levelList.Select(s => new LevelViewModel
            {
                LevelCode = s.LevelCode,
                LevelName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = LevelCodes.Contains(s.LevelCode) ? true : false
            }).ToList();

            return Json(modelLevelViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Position group codes are ints, matched against PositionGroupCodeLst.
        /// </summary>
        public ActionResult RequestTypePositionGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            var positionGroupList = new PositionRepository(ConnectionString, CurrentLanguage).GetPositionsGroupList();
            List<int> positionGroupCodes = new List<int>();
            // An empty PositionGroupCodes text leaves every group unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.PositionGroupCodes))
            {
                positionGroupCodes = employeesFiltering.PositionGroupCodeLst;
            }
            var modelPositionGroupViewModels = positionGroupList.Select(s => new PositionGroupViewModel
            {
                PositionGroupCode = s.PositionGroupCode,
                PositionGroupName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = positionGroupCodes.Contains(s.PositionGroupCode) ? true : false
            }).ToList();
            return Json(modelPositionGroupViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Section group codes are ints, matched against SectionGroupCodeLst.
        /// </summary>
        public ActionResult RequestTypeSectionGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            var sectionGroupList = new SectionRepository(ConnectionString, CurrentLanguage).GetSectionsGroupList();
            List<int> sectionGroupCodes = new List<int>();
            // An empty SectionGroupCodes text leaves every section group unselected.
            if (employeesFiltering != null && !string.IsNullOrEmpty(employeesFiltering.SectionGroupCodes))
            {
                sectionGroupCodes = employeesFiltering.SectionGroupCodeLst;
            }
            var modelSectionGroupViewModels = sectionGroupList.Select(s => new SectionGroupViewModel
            {
                SectionGroupCode = s.SectionGroupCode,
                SectionGroupName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = sectionGroupCodes.Contains(s.SectionGroupCode) ? true : false
            }).ToList();

            return Json(modelSectionGroupViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Lists division groups with the usual language choice, but without reading the kept
        /// filter.
        /// </summary>
        public ActionResult RequestTypeDivisionGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            var divisionGroupList = new DivisionRepository(ConnectionString, CurrentLanguage).GetDivisionsGroupList();
            // The kept filter holds no division groups, so none is marked selected.
            List<int> divisionGroupCodes = new List<int>();
            var modelDivisionGroupViewModels = divisionGroupList.Select(s => new DivisionGroupViewModel
            {
                DivisionGroupCode = s.DivisionGroupCode,
                DivisionGroupName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = divisionGroupCodes.Contains(s.DivisionGroupCode) ? true : false
            }).ToList();

            return Json(modelDivisionGroupViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Lists department groups in the same way as the division group read, also without reading
        /// the kept filter.
        /// </summary>
        public ActionResult RequestTypeDepartmentGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            var departmentGroupList = new DepartmentRepository(ConnectionString, CurrentLanguage).GetDepartmentsGroupList();
            // The kept filter holds no department groups, so none is marked selected.
            List<int> departmentGroupCodes = new List<int>();
            var modelDepartmentGroupViewModels = departmentGroupList.Select(s => new DepartmentGroupViewModel
            {
                DepartmentGroupCode = s.DepartmentGroupCode,
                DepartmentGroupName = CurrentLanguage == Languages.English ? s.Name : s.Arabic_Name,
                IsSelected = departmentGroupCodes.Contains(s.DepartmentGroupCode) ? true : false
            }).ToList();

            return Json(modelDepartmentGroupViewModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The parameter has the same name as the TempData property and hides it, so this action
        /// neither reads nor updates the kept filter.
        /// </summary>
        [HttpPost]
        public ActionResult FilteringEmployeeSave(EmployeeFilteringModel employeesFiltering)
        {
            // Stays true unless an exception escapes the transactional block.
            bool result = true;
            try
            {
                // Required joins an ambient transaction or starts a new one. If Complete is not
                // reached, disposing the scope rolls back the save and the condition update
                // together.
                using (var transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    EmployeeFilteringRepository repository = new EmployeeFilteringRepository(ConnectionString, CurrentLanguage);
                    // The search string is built from the posted filter and the current country
                    // before the filters are saved. The update below uses it.
                    var strSearch = repository.GetEmployeesSearch(employeesFiltering, CurrentCountry);
                    repository.SaveEmployeesFilters(employeesFiltering);
                    // Conditions are updated only when the save reports a positive
                    // OperationResult. Otherwise the scope still completes, with only the save
                    // applied.
                    if (repository.OperationResult>0)
                    {
                        repository.UpdateEmployeeConditions(employeesFiltering.ReferenceId, strSearch, employeesFiltering.TypeCode);
                        
                    }
                    transaction.Complete();
                }
            }
            catch (Exception)
            {
                // Any exception is caught, and its details are not sent to the client. The caller
                // sees only the general error message.
                result = false;
                
            }
            // Both outcomes return a Result flag and a localised message, so the client checks
            // Result instead of the HTTP status.
            if (!result)
                return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
            else
                return Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess});
        }

        /// <summary>
        /// Returns the status lookup list from CommonHelper as JSON, readable by GET.
        /// </summary>
        public JsonResult GetEmployeeFilterStatus()
        {
            List<LookupModel> result = CommonHelper.GetEmployeeFilterStatus();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
