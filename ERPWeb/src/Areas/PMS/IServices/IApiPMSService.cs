/*
 * Declares the asynchronous contract the PMS area uses for work goals: measure types,
 * how-to-measure entries, target value types, measure settings with their employee assignations,
 * measure categories and user section lookups. Most groups offer a list, a lookup by object key,
 * add, edit and remove, and some also offer a paged read. All results come inside a
 * WebApiResponse. Measure settings carry the most calls: they can be filtered by type and category
 * codes, read for employees and assigned in bulk. Their assignation codes are also passed as a
 * string to GetEmployeeTarget.
 */
#region Using
using Models.Base;
using Models.PMS;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
#endregion

namespace ERPWeb.Areas.PMS.IServices
{
    public interface IApiPMSService
    {
        #region เป้าหมายงาน

        #region MeasureTypes เป้าหมายงาน

        /// <summary>
        /// GetMeasureTypes and GetMeasureTypeList both take no arguments and return an IList of
        /// MeasureTypeModel, and this interface sets no difference between them.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<MeasureTypeModel>>> GetMeasureTypes();
        Task<WebApiResponse<PagingResult<MeasureTypeModel>>> GetMeasureTypes_Read(QuickSearchModel search);
        Task<WebApiResponse<MeasureTypeModel>> GetMeasureTypes(object key);
        Task<WebApiResponse<MeasureTypeModel>> AddMeasureType(MeasureTypeModel model);
        Task<WebApiResponse<MeasureTypeModel>> EditMeasureType(MeasureTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveMeasureType(object key);
        Task<WebApiResponse<System.Collections.Generic.IList<MeasureTypeModel>>> GetMeasureTypeList();

        #endregion

        #region HowToMeasures วิธีการวัด

        /// <summary>
        /// The how-to-measure and target value type groups have no paged read, so callers get only
        /// the full list or single items by key.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<HowToMeasureModel>>> GetHowToMeasures();
        Task<WebApiResponse<HowToMeasureModel>> GetHowToMeasure(object key);
        Task<WebApiResponse<HowToMeasureModel>> AddHowToMeasure(HowToMeasureModel model);
        Task<WebApiResponse<HowToMeasureModel>> EditHowToMeasures(HowToMeasureModel model, object key);
        Task<WebApiResponse<bool>> RemoveHowToMeasures(object key);

        #endregion

        #region TargetValueTypes รูปแบบการตั้งเป้าหมาย

        Task<WebApiResponse<System.Collections.Generic.IList<TargetValueTypeModel>>> GetTargetValueTypes();
        Task<WebApiResponse<TargetValueTypeModel>> GetTargetValueType(object key);
        Task<WebApiResponse<TargetValueTypeModel>> AddTargetValueType(TargetValueTypeModel model);
        Task<WebApiResponse<TargetValueTypeModel>> EditTargetValueType(TargetValueTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveTargetValueType(object key);

        #endregion

        #region MeasureSetting ตั้งเป้าหมายงาน

        /// <summary>
        /// Both codes are nullable, so a caller can leave either filter out. What a null filter
        /// means is left to the implementation.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<MeasureSettingModel>>> GetMeasureSetting(int? measureTypeCode, int? measureCategoryCode);
        /// <summary>
        /// Takes its own SearchMeasureSettingModel rather than the QuickSearchModel that the other
        /// paged reads take.
        /// </summary>
        Task<WebApiResponse<PagingResult<MeasureSettingModel>>> GetMeasureSetting_Read(SearchMeasureSettingModel search);
        Task<WebApiResponse<MeasureSettingModel>> GetMeasureSetting(object key);
        Task<WebApiResponse<MeasureSettingModel>> AddMeasureSetting(MeasureSettingModel model);
        Task<WebApiResponse<MeasureSettingModel>> EditMeasureSetting(MeasureSettingModel model, object key);
        Task<WebApiResponse<bool>> RemoveMeasureSetting(object key);

        Task<WebApiResponse<System.Collections.Generic.List<MeasureSettingEmployeeModel>>> GetMeasureSettingEmployees(int id);
        /// <summary>
        /// locationCode is a nullable byte, so callers can omit the location filter.
        /// </summary>
        Task<WebApiResponse<MeasureSettingAssignEmpsModel>> GetMeasureSettingAssignation(int measureSettingCode, byte? locationCode);
        /// <summary>
        /// Saves a whole list in one call and returns a list of MeasureSettingAssignationModel in
        /// the response.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.List<MeasureSettingAssignationModel>>> SaveMeasureSettingAssignation(System.Collections.Generic.List<MeasureSettingAssignationModel> settingAssignList);
        Task<WebApiResponse<bool>> DeleteMeasureSettingAssignation(object key);

        /// <summary>
        /// Returns the assignation codes for one measure setting as a List of int.
        /// </summary>
        Task<WebApiResponse<List<int>>> GetMeasureSettingAssignationCodes(int measureSettingCode);
        
        /// <summary>
        /// Takes the assignation codes as a single string rather than the List of int that
        /// GetMeasureSettingAssignationCodes returns. A caller must therefore turn that list into
        /// the string form the implementation expects.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<EmployeeTargetModel>>> GetEmployeeTarget(int employeeCode, int measureCategoryCode, string measureSettingAssignationCodes);


        #endregion

        #region MeasureCategorys หมวดหมู่เป้าหมายงาน

        /// <summary>
        /// Filters categories by a request date and an employee code, unlike GetMeasureCategorys,
        /// which takes no arguments.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<MeasureCategoryModel>>> GetMeasureCategoryByEmployee(DateTime requestDate, int employeeCode);
        Task<WebApiResponse<System.Collections.Generic.IList<MeasureCategoryModel>>> GetMeasureCategorys();
        Task<WebApiResponse<PagingResult<MeasureCategoryModel>>> GetMeasureCategorys_Read(QuickSearchModel search);
        Task<WebApiResponse<MeasureCategoryModel>> GetMeasureCategory(object key);
        Task<WebApiResponse<MeasureCategoryModel>> AddMeasureCategory(MeasureCategoryModel model);
        Task<WebApiResponse<MeasureCategoryModel>> EditMeasureCategory(MeasureCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveMeasureCategory(object key);

        #endregion

        #region User Dept

        /// <summary>
        /// Returns LookUpModel items for the sections described by the given UserSectionList.
        /// </summary>
        Task<WebApiResponse<List<LookUpModel>>> GetSections(UserSectionList userSectionList);

        #endregion
        #endregion
    }
}
