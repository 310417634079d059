/*
 * Wraps the attendance policy endpoints of the remote ACM API in typed async calls for each policy
 * kind: come early, come late, working out of work time, leave early, overtime and group policy. A
 * lookup of policies by type is also provided. Every method resolves the ACM base address from the
 * current user's client on each call, through CommonHelper.CurrentUser.Client.GetApiByKey. It then
 * asks IIntegrationManager to send a GET, POST, PUT or DELETE to a resource named after the policy
 * kind. Results come back unchanged as WebApiResponse values, so callers check success and read
 * data from that wrapper.
 */
using Models.Attendance.Policy;
using DALTATO.Integration;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Helper;
using Models.Attendance;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Attendance.Services
{
    public class PolicyService : IPolicyService
    {
        /// <summary>
        /// Integration manager that performs the HTTP calls. It is supplied through the constructor
        /// and shared by all methods of this service, and it is the only state the service holds.
        /// </summary>
        readonly IIntegrationManager _integrationManager;
        public PolicyService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }


        #region Policy Come Early

        /// <summary>
        /// Lists all come-early policies from the PolicyComeEarly resource. Because the address is
        /// looked up per call, a change of the current user's client takes effect on the next
        /// request.
        /// </summary>
        public async Task<WebApiResponse<IList<PolicyComeEarlyModel>>> GetPolicyComeEarly() => await (_integrationManager.Get<IList<PolicyComeEarlyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeEarly"));
        /// <summary>
        /// Fetches one come-early policy; key is handed to the integration manager as the record
        /// identifier.
        /// </summary>
        public async Task<WebApiResponse<PolicyComeEarlyModel>> GetPolicyComeEarly(object key) => await (_integrationManager.Get<PolicyComeEarlyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeEarly", key));
        /// <summary>
        /// Posts the model as a new record and returns the model read back from the response, typed
        /// as PolicyComeEarlyModel.
        /// </summary>
        public async Task<WebApiResponse<PolicyComeEarlyModel>> AddPolicyComeEarly(PolicyComeEarlyModel model) => await (_integrationManager.Post<PolicyComeEarlyModel, PolicyComeEarlyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeEarly", model));
        /// <summary>
        /// The identifier sent with the PUT comes from model.PolicyCode, so the model must carry
        /// the code of the record being edited.
        /// </summary>
        public async Task<WebApiResponse<PolicyComeEarlyModel>> EditPolicyComeEarly(PolicyComeEarlyModel model, object key) => await (_integrationManager.Put<PolicyComeEarlyModel, PolicyComeEarlyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeEarly", model, model.PolicyCode));
        /// <summary>
        /// Deletes by key; the response data is typed as a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePolicyComeEarly(object key) => await (_integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeEarly", key));
        #endregion


        #region Policy Come Late

        /// <summary>
        /// Same list, get, add, edit and remove pattern as the come-early calls, aimed at the
        /// PolicyComeLate resource.
        /// </summary>
        public async Task<WebApiResponse<IList<PolicyComeLateModel>>> GetPolicyComeLate() => await (_integrationManager.Get<IList<PolicyComeLateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeLate"));
        public async Task<WebApiResponse<PolicyComeLateModel>> GetPolicyComeLate(object key) => await (_integrationManager.Get<PolicyComeLateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeLate", key));
        public async Task<WebApiResponse<PolicyComeLateModel>> AddPolicyComeLate(PolicyComeLateModel model) => await (_integrationManager.Post<PolicyComeLateModel, PolicyComeLateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeLate", model));
        /// <summary>
        /// As with the other single-policy edits, the target record is identified by
        /// model.PolicyCode.
        /// </summary>
        public async Task<WebApiResponse<PolicyComeLateModel>> EditPolicyComeLate(PolicyComeLateModel model, object key) => await (_integrationManager.Put<PolicyComeLateModel, PolicyComeLateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeLate", model, model.PolicyCode));
        public async Task<WebApiResponse<bool>> RemovePolicyComeLate(object key) => await (_integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyComeLate", key));


        #endregion

        #region Policy Working Out Work Time

        /// <summary>
        /// All working-out-of-work-time calls use the PolicyWorkingOutWorkTime resource. This
        /// includes the Add, Edit and Remove methods whose names shorten it to WorkingOutWork.
        /// </summary>
        public async Task<WebApiResponse<IList<PolicyWorkingOutWorkTimeModel>>> GetPolicyWorkingOutWorkTime() => await (_integrationManager.Get<IList<PolicyWorkingOutWorkTimeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyWorkingOutWorkTime"));
        public async Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> GetPolicyWorkingOutWorkTime(object key) => await (_integrationManager.Get<PolicyWorkingOutWorkTimeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyWorkingOutWorkTime", key));
        public async Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> AddPolicyWorkingOutWork(PolicyWorkingOutWorkTimeModel model) => await (_integrationManager.Post<PolicyWorkingOutWorkTimeModel, PolicyWorkingOutWorkTimeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyWorkingOutWorkTime", model));
        /// <summary>
        /// The edit is addressed by model.PolicyCode, so that field selects which record the PUT
        /// updates.
        /// </summary>
        public async Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> EditPolicyWorkingOutWork(PolicyWorkingOutWorkTimeModel model, object key) => await (_integrationManager.Put<PolicyWorkingOutWorkTimeModel, PolicyWorkingOutWorkTimeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyWorkingOutWorkTime", model, model.PolicyCode));
        public async Task<WebApiResponse<bool>> RemovePolicyWorkingOutWork(object key) => await (_integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyWorkingOutWorkTime", key));

        #endregion

        #region Policy Leave Early

        /// <summary>
        /// Leave-early calls target PolicyLeaveEarly in the ACM API, with the same get, add, edit
        /// and remove shape.
        /// </summary>
        public async Task<WebApiResponse<IList<PolicyLeaveEarlyModel>>> GetPolicyLeaveEarly() => await (_integrationManager.Get<IList<PolicyLeaveEarlyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyLeaveEarly"));
        public async Task<WebApiResponse<PolicyLeaveEarlyModel>> GetPolicyLeaveEarly(object key) => await (_integrationManager.Get<PolicyLeaveEarlyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyLeaveEarly", key));
        public async Task<WebApiResponse<PolicyLeaveEarlyModel>> AddPolicyLeaveEarly(PolicyLeaveEarlyModel model) => await (_integrationManager.Post<PolicyLeaveEarlyModel, PolicyLeaveEarlyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyLeaveEarly", model));
        /// <summary>
        /// Like the other policy edits, the PUT identifier is model.PolicyCode.
        /// </summary>
        public async Task<WebApiResponse<PolicyLeaveEarlyModel>> EditPolicyLeaveEarly(PolicyLeaveEarlyModel model, object key) => await (_integrationManager.Put<PolicyLeaveEarlyModel, PolicyLeaveEarlyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyLeaveEarly", model, model.PolicyCode));
        public async Task<WebApiResponse<bool>> RemovePolicyLeaveEarly(object key) => await (_integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyLeaveEarly", key));

        #endregion

        #region Policy OverTime

        /// <summary>
        /// Overtime calls target PolicyOverTime; the nested region below holds its add, edit and
        /// remove methods.
        /// </summary>
        public async Task<WebApiResponse<IList<PolicyOverTimeModel>>> GetPolicyOverTime() => await (_integrationManager.Get<IList<PolicyOverTimeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyOverTime"));
        public async Task<WebApiResponse<PolicyOverTimeModel>> GetPolicyOverTime(object key) => await (_integrationManager.Get<PolicyOverTimeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyOverTime", key));

        #region OverTimePolicy
        public async Task<WebApiResponse<PolicyOverTimeModel>> AddPolicyOverTime(PolicyOverTimeModel model) => await (_integrationManager.Post<PolicyOverTimeModel, PolicyOverTimeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyOverTime", model));
        /// <summary>
        /// The overtime record to update is chosen by model.PolicyCode.
        /// </summary>
        public async Task<WebApiResponse<PolicyOverTimeModel>> EditPolicyOverTime(PolicyOverTimeModel model, object key) => await (_integrationManager.Put<PolicyOverTimeModel, PolicyOverTimeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyOverTime", model, model.PolicyCode));
        public async Task<WebApiResponse<bool>> RemovePolicyOverTime(object key) => await (_integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "PolicyOverTime", key));
        #endregion

        #endregion

        #region GroupPolicy

        /// <summary>
        /// Group policy calls target the GroupPolicy resource and exchange GroupPolicyModel values.
        /// </summary>
        public async Task<WebApiResponse<IList<GroupPolicyModel>>> GetGroupPolicy() => await (_integrationManager.Get<IList<GroupPolicyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "GroupPolicy"));
        public async Task<WebApiResponse<GroupPolicyModel>> GetGroupPolicy(object key) => await (_integrationManager.Get<GroupPolicyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "GroupPolicy", key));
        public async Task<WebApiResponse<GroupPolicyModel>> AddGroupPolicy(GroupPolicyModel model) => await (_integrationManager.Post<GroupPolicyModel, GroupPolicyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "GroupPolicy", model));
        /// <summary>
        /// Unlike the single-policy edits, the record to update is identified by
        /// model.GroupPolicyCode.
        /// </summary>
        public async Task<WebApiResponse<GroupPolicyModel>> EditGroupPolicy(GroupPolicyModel model, object key) => await (_integrationManager.Put<GroupPolicyModel, GroupPolicyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "GroupPolicy", model, model.GroupPolicyCode));
        /// <summary>
        /// Removes a group policy by key; the response data is typed as a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveGroupPolicy(object key) => await (_integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "GroupPolicy", key));


        #endregion
        /// <summary>
        /// Returns the policies of one type from the CommonList/GetPolicyByType endpoint of the ACM
        /// API, typed as a list of PolicyModel.
        /// </summary>
        public async Task<WebApiResponse<IList<PolicyModel>>> GetPolicyByType(int policyTypeCode)
        {
            // The type is sent as a named parameter. For example, policyTypeCode 2 becomes the
            // single pair policyTypeCode=2, handed to the integration manager's Get.
            var parameters = new Dictionary<string, object>
            {
                { "policyTypeCode",policyTypeCode }
            };
            return await (_integrationManager.Get<IList<PolicyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ACM), "CommonList/GetPolicyByType", parameters));
        }

    }
}
