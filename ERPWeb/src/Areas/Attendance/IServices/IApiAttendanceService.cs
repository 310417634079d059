using Models.Attendance;
using Models.Attendance.Policy;
using Models.Base;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Attendance.IServices
{
    /// <summary>
    /// The api attendance service interface.
    /// </summary>
    public interface IApiAttendanceService
    {

        #region Holidays map

        /// <summary>
        /// Get the holidays map
        /// </summary>
        Task<WebApiResponse<IList<HolidaysMapModel>>> GetHolidaysMap();

        /// <summary>
        /// Gets the holidays map.
        /// </summary>
        /// <param name="searchModel">The search model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;IList&lt;HolidaysMapModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<IList<HolidaysMapModel>>> GetHolidaysMap(SearchAttendance searchModel);

        /// <summary>
        /// Gets the Holidays Map based on Holidays Map identifier.
        /// </summary>
        /// <param name="key">The Holidays Map identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;HolidaysMapModel &gt;&gt;.</returns>
        Task<WebApiResponse<HolidaysMapModel>> GetHolidaysMap(object key);

        /// <summary>
        /// Adds the HolidaysMapList.
        /// </summary>
        /// <param name="holidaysMapList">The Holidays list of model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;HolidaysMapModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<HolidaysMapModel>>> AddHolidaysMap(List<HolidaysMapModel> holidaysMapList);

        /// <summary>
        /// Edits the HolidaysMap.
        /// </summary>
        /// <param name="model">The Holidays map model.</param>
        /// <param name="key">The Holidays map identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;HolidaysMapModel&gt;&gt;.</returns>
        Task<WebApiResponse<HolidaysMapModel>> EditHolidaysMap(HolidaysMapModel model, object key);

        /// <summary>
        /// Deletes the HolidaysMap based on Holidays map identifier.
        /// </summary>
        /// <param name="key">The Holidays identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemoveHolidaysMap(object key);

        #endregion

        #region Wifi Network

        /// <summary>
        /// Get the Wifi Network based on the Wifi Network code
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<WebApiResponse<WifiNetworkModel>> GetWifiNetwork(object key);

        /// <summary>
        /// Gets the Wifi Network list.
        /// </summary>
        /// <param name="search">The quick search.</param>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;WifiNetworkModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<WifiNetworkModel>>> GetWifiNetwork_Read(QuickSearchModel search);

        /// <summary>
        /// Adds the Wifi Network.
        /// </summary>
        /// <param name="thesisTypeCode">The Wifi Network model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;WifiNetworkModel&gt;&gt;.</returns>
        Task<WebApiResponse<WifiNetworkModel>> AddWifiNetwork(WifiNetworkModel thesisTypeCode);

        /// <summary>
        /// Edits the Wifi Network.
        /// </summary>
        /// <param name="model">The WifiNetworkModel.</param>
        /// <param name="key">The key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;WifiNetworkModel&gt;&gt;.</returns>
        Task<WebApiResponse<WifiNetworkModel>> EditWifiNetwork(WifiNetworkModel model, object key);

        /// <summary>
        /// Remove the Wifi Network.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemoveWifiNetwork(object key);

        #endregion

        #region FingerAreaProject

        /// <summary>
        /// Get finger area project based on the finger area project code.
        /// </summary>
        /// <param name="key">The key value.</param>
        /// <returns></returns>
        Task<WebApiResponse<FingerAreaProjectsModel>> GetFingerAreaProjects(object key);

        /// <summary>
        /// Gets the all finger area projects by finger area code.
        /// </summary>
        /// <param name="fingerAreaCode">The finger area code.</param>
        /// <returns></returns>
        Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetAllFingerAreaProjectsByFingerAreaCode(int fingerAreaCode);

        /// <summary>
        /// Gets the finger area projects read.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetFingerAreaProjects_Read(FingerAreaProjectsSerchModel search);

        /// <summary>
        /// Gets the finger area projects list.
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<List<FingerAreaProjectsModel>>> GetFingerAreaProjectsList();

        /// <summary>
        /// Add finger area projects.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        Task<WebApiResponse<FingerAreaProjectsModel>> AddFingerAreaProjects(FingerAreaProjectsModel model);

        /// <summary>
        /// Edit finger area projects.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        Task<WebApiResponse<FingerAreaProjectsModel>> EditFingerAreaProjects(FingerAreaProjectsModel model, object key);

        /// <summary>
        /// Remove finger area project based on finger area project identifier.
        /// </summary>
        /// <param name="key">The identifier key.</param>
        /// <returns></returns>
        Task<WebApiResponse<bool>> RemoveFingerAreaProjects(object key);
        #region Documents
        /// <summary>
        /// Upload finger area project file.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        Task<WebApiResponse<int>> UploadProjectFile( byte[] bytes);
        /// <summary>
        /// Uploads the project unit file.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        Task<WebApiResponse<int>> UploadProjectUnitFile(byte[] bytes);

        #endregion
        #endregion
    }

    /// <summary>
    /// The policy service interface.
    /// </summary>
    public interface IPolicyService
    {
        #region Policy

        #region Policy Come Early

        /// <summary>
        /// Get the Policy ComeEarly.
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<IList<PolicyComeEarlyModel>>> GetPolicyComeEarly();

        /// <summary>
        /// Gets the Policy ComeEarly based on Policy Come Early identifier.
        /// </summary>
        /// <param name="key">The Policy Come Early identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyComeEarlyModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyComeEarlyModel>> GetPolicyComeEarly(object key);

        /// <summary>
        /// Adds the Policy ComeEarly.
        /// </summary>
        /// <param name="policyComeEarly">The Policy ComeEarly model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyComeEarlyModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyComeEarlyModel>> AddPolicyComeEarly(PolicyComeEarlyModel policyComeEarly);

        /// <summary>
        /// Edits the Policy ComeEarly.
        /// </summary>
        /// <param name="model">The Policy ComeEarly model.</param>
        /// <param name="key">The Policy ComeEarly identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyComeEarlyModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyComeEarlyModel>> EditPolicyComeEarly(PolicyComeEarlyModel model, object key);

        /// <summary>
        /// Removes the Policy ComeEarly based on Policy Come Early identifier.
        /// </summary>
        /// <param name="key">The Policy Come Early identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemovePolicyComeEarly(object key);
        #endregion

        #region Policy Come Late

        /// <summary>
        /// Get the Policy ComeLate.
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<IList<PolicyComeLateModel>>> GetPolicyComeLate();

        /// <summary>
        /// Gets the Policy ComeLate based on Policy Come Late identifier.
        /// </summary>
        /// <param name="key">The Policy Come Late identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyComeLateModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyComeLateModel>> GetPolicyComeLate(object key);

        /// <summary>
        /// Adds the Policy ComeLate.
        /// </summary>
        /// <param name="model">The Policy ComeLate model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyComeLateModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyComeLateModel>> AddPolicyComeLate(PolicyComeLateModel model);

        /// <summary>
        /// Edits the Policy ComeLate.
        /// </summary>
        /// <param name="model">The Policy ComeLate model.</param>
        /// <param name="key">The Policy ComeLate identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyComeLateModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyComeLateModel>> EditPolicyComeLate(PolicyComeLateModel model, object key);

        /// <summary>
        /// Removes the Policy ComeLate based on Policy Come Late identifier.
        /// </summary>
        /// <param name="key">The Policy Come Late identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemovePolicyComeLate(object key);
        #endregion

        #region Policy Working Time

        /// <summary>
        /// Get the Policy Working Out Work Time.
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<IList<PolicyWorkingOutWorkTimeModel>>> GetPolicyWorkingOutWorkTime();

        /// <summary>
        /// Gets the Policy Working Out Work Time based on Policy Working Out Work Time identifier.
        /// </summary>
        /// <param name="key">The Policy Working Out Work Time identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyWorkingOutWorkTimeModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> GetPolicyWorkingOutWorkTime(object key);

        /// <summary>
        /// Adds the Policy WorkingOutWorkTime.
        /// </summary>
        /// <param name="policyWorkingOutWorkTime">The Policy WorkingOutWorkTime model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyWorkingOutWorkTimeModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> AddPolicyWorkingOutWork(PolicyWorkingOutWorkTimeModel policyWorkingOutWorkTime);

        /// <summary>
        /// Edits the PolicyWorkingOutWork.
        /// </summary>
        /// <param name="model">The Policy WorkingOutWorkTime model.</param>
        /// <param name="key">The Policy WorkingOutWorkTime identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyWorkingOutWorkTimeModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> EditPolicyWorkingOutWork(PolicyWorkingOutWorkTimeModel model, object key);

        /// <summary>
        /// Removes the PolicyWorkingOutWork based on Policy Working Out Work Time identifier.
        /// </summary>
        /// <param name="key">The Policy Working Out Work Time identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemovePolicyWorkingOutWork(object key);
        #endregion

        #region Policy Leave Early

        /// <summary>
        /// Get the Policy Leave Early.
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<IList<PolicyLeaveEarlyModel>>> GetPolicyLeaveEarly();

        /// <summary>
        /// Gets the Policy Leave Early based on Policy Leave Early identifier.
        /// </summary>
        /// <param name="key">The Policy Leave Early Time identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyLeaveEarlyModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyLeaveEarlyModel>> GetPolicyLeaveEarly(object key);

        /// <summary>
        /// Adds the Policy Leave Early.
        /// </summary>
        /// <param name="policyLeaveEarlyModel">The Policy Leave Early model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyLeaveEarlyModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyLeaveEarlyModel>> AddPolicyLeaveEarly(PolicyLeaveEarlyModel policyLeaveEarlyModel);

        /// <summary>
        /// Edits the Policy Leave Early.
        /// </summary>
        /// <param name="model">The Policy Leave Early model.</param>
        /// <param name="key">The Policy Leave Early identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyLeaveEarlyModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyLeaveEarlyModel>> EditPolicyLeaveEarly(PolicyLeaveEarlyModel model, object key);

        /// <summary>
        /// Removes the Policy Leave Early based on Policy Leave Early identifier.
        /// </summary>
        /// <param name="key">The Policy Leave Early identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemovePolicyLeaveEarly(object key);
        #endregion
        
        #region Policy OverTime

        /// <summary>
        /// Get the Policy OverTime.
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<IList<PolicyOverTimeModel>>> GetPolicyOverTime();

        /// <summary>
        /// Gets the Policy OverTime based on the Policy Over Time identifier.
        /// </summary>
        /// <param name="key">The Policy OverTime identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyOverTimeModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyOverTimeModel>> GetPolicyOverTime(object key);

        /// <summary>
        /// Adds the Policy OverTime.
        /// </summary>
        /// <param name="model">The Policy OverTime model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyOverTimeModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyOverTimeModel>> AddPolicyOverTime(PolicyOverTimeModel model);

        /// <summary>
        /// Edits the Policy OverTime.
        /// </summary>
        /// <param name="model">The Policy OverTime model.</param>
        /// <param name="key">The Policy OverTime identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;PolicyOverTimeModel&gt;&gt;.</returns>
        Task<WebApiResponse<PolicyOverTimeModel>> EditPolicyOverTime(PolicyOverTimeModel model, object key);

        /// <summary>
        /// Removes the Policy OverTime based on the Policy Over Time identifier.
        /// </summary>
        /// <param name="key">The Policy Over Time identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemovePolicyOverTime(object key);
        #endregion

        #region Policy Group Policy

        /// <summary>
        /// Get the Group Policy.
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<IList<GroupPolicyModel>>> GetGroupPolicy();

        /// <summary>
        /// Gets the Group Policy based on Group Policy identifier.
        /// </summary>
        /// <param name="key">The Group Policy identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;GroupPolicyModel&gt;&gt;.</returns>
        Task<WebApiResponse<GroupPolicyModel>> GetGroupPolicy(object key);

        /// <summary>
        /// Adds the Group Policy.
        /// </summary>
        /// <param name="model">The Group Policy model.</param>
        /// <returns>Task&lt;WebApiResponse&lt;GroupPolicyModel&gt;&gt;.</returns>
        Task<WebApiResponse<GroupPolicyModel>> AddGroupPolicy(GroupPolicyModel model);

        /// <summary>
        /// Edits the Group Policy.
        /// </summary>
        /// <param name="model">The Group Policy model.</param>
        /// <param name="key">The Group Policy identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;GroupPolicyModel&gt;&gt;.</returns>
        Task<WebApiResponse<GroupPolicyModel>> EditGroupPolicy(GroupPolicyModel model, object key);

        /// <summary>
        /// Removes the Group Policy based on Group Policy identifier.
        /// </summary>
        /// <param name="key">The Group Policy identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemoveGroupPolicy(object key);

        /// <summary>
        /// Gets the Policy.
        /// </summary>
        /// <param name="policyTypeCode">The policy type code.</param>
        /// <returns></returns>
        Task<WebApiResponse<IList<PolicyModel>>> GetPolicyByType( int policyTypeCode);
        #endregion

        #endregion
    }

    /// <summary>
    /// The shifts service interface.
    /// </summary>
    public interface IShiftsService
    {
        #region ShiftType

        /// <summary>
        /// Get the ShiftType
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<IList<ShiftTypeModel>>> GetShiftType();

        /// <summary>
        /// Gets the ShiftType.
        /// </summary>
        /// <param name="key">The identifier.</param>
        /// <returns></returns>
        Task<WebApiResponse<ShiftTypeModel>> GetShiftType(object key);

        /// <summary>
        /// Adds the ShiftType.
        /// </summary>
        /// <param name="ShiftTypeModel">The ShiftType model.</param>
        /// <returns></returns>
        Task<WebApiResponse<ShiftTypeModel>> AddShiftType(ShiftTypeModel ShiftTypeModel);

        /// <summary>
        /// Edits the ShiftType.
        /// </summary>
        /// <param name="model">The ShiftType model.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        Task<WebApiResponse<ShiftTypeModel>> EditShiftType(ShiftTypeModel model, object key);

        /// <summary>
        /// Deletes the ShiftType based on identifier.
        /// </summary>
        /// <param name="key">The identifier key.</param>
        /// <returns></returns>
        Task<WebApiResponse<bool>> RemoveShiftType(object key);

        #endregion

        #region Static List
        /// <summary>
        /// Get shift time types.
        /// </summary>
        /// <returns>The <see cref="Task"/>.</returns>
        Task<WebApiResponse<IList<LookupModel>>> GetShiftTimeType();
        #endregion
    }
}
