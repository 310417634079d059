/*
 * Implements IPolicyService for tests with no network. Each method appends an array to Calls that
 * starts with the method's own name and is followed by its arguments in order. It then returns an
 * already-completed task whose response has IsSucceded true and nothing else set. Tests read Calls
 * afterwards: call[0] shows which operation ran, and the later slots hold the model and key that
 * were sent.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.Attendance.IServices;
using Models.Attendance;
using Models.Attendance.Policy;
using Models.Base;
using Models.WorkFlow;

namespace People.Tests
{
    /// <summary>
    /// Stands in for the attendance REST back end: answers every call as succeeded and records
    /// what the controller sent.
    /// </summary>
    public class RecordingPolicyService : IPolicyService
    {
        /// <summary>
        /// All methods on one instance share this list. Create a fresh service for each test, so
        /// one test's calls never spoil another test's Assert.Single.
        /// </summary>
        public List<object[]> Calls { get; } = new List<object[]>();

        /// <summary>
        /// The list overload records only its name, a one-element array. That length is how it
        /// differs in Calls from the keyed Get of the same name.
        /// </summary>
        public Task<WebApiResponse<IList<PolicyComeEarlyModel>>> GetPolicyComeEarly()
        {
            Calls.Add(new object[] { "GetPolicyComeEarly" });
            // Task.FromResult is already complete, so a controller awaiting it carries on at once,
            // and a test's Wait or Result returns without waiting on anything.
            return Task.FromResult(new WebApiResponse<IList<PolicyComeEarlyModel>> { IsSucceded = true });
        }

        /// <summary>
        /// The key is stored as given, boxed if it is a value type. Assert.Equal on objects treats
        /// an int 4 and a byte 4 as different, so asserts must use the type the controller passed.
        /// </summary>
        public Task<WebApiResponse<PolicyComeEarlyModel>> GetPolicyComeEarly(object key)
        {
            Calls.Add(new object[] { "GetPolicyComeEarly", key });
            return Task.FromResult(new WebApiResponse<PolicyComeEarlyModel> { IsSucceded = true });
        }

        /// <summary>
        /// Records the model instance itself, so a test can read the changes the controller made to
        /// it or compare it with Assert.Same.
        /// </summary>
        public Task<WebApiResponse<PolicyComeEarlyModel>> AddPolicyComeEarly(PolicyComeEarlyModel policyComeEarly)
        {
            Calls.Add(new object[] { "AddPolicyComeEarly", policyComeEarly });
            return Task.FromResult(new WebApiResponse<PolicyComeEarlyModel> { IsSucceded = true });
        }

        /// <summary>
        /// The model comes before the key in the record, so call[1] is the model and call[2] is the
        /// key.
        /// </summary>
        public Task<WebApiResponse<PolicyComeEarlyModel>> EditPolicyComeEarly(PolicyComeEarlyModel model, object key)
        {
            Calls.Add(new object[] { "EditPolicyComeEarly", model, key });
            return Task.FromResult(new WebApiResponse<PolicyComeEarlyModel> { IsSucceded = true });
        }

        /// <summary>
        /// Reports success for any key, even one never added. Nothing here keeps state beyond
        /// Calls.
        /// </summary>
        public Task<WebApiResponse<bool>> RemovePolicyComeEarly(object key)
        {
            Calls.Add(new object[] { "RemovePolicyComeEarly", key });
            return Task.FromResult(new WebApiResponse<bool> { IsSucceded = true });
        }

        public Task<WebApiResponse<IList<PolicyComeLateModel>>> GetPolicyComeLate()
        {
            Calls.Add(new object[] { "GetPolicyComeLate" });
            return Task.FromResult(new WebApiResponse<IList<PolicyComeLateModel>> { IsSucceded = true });
        }

        public Task<WebApiResponse<PolicyComeLateModel>> GetPolicyComeLate(object key)
        {
            Calls.Add(new object[] { "GetPolicyComeLate", key });
            return Task.FromResult(new WebApiResponse<PolicyComeLateModel> { IsSucceded = true });
        }

        /// <summary>
        /// An add records no key, so an array of two marks an add and an array of three marks an
        /// edit.
        /// </summary>
        public Task<WebApiResponse<PolicyComeLateModel>> AddPolicyComeLate(PolicyComeLateModel model)
        {
            Calls.Add(new object[] { "AddPolicyComeLate", model });
            return Task.FromResult(new WebApiResponse<PolicyComeLateModel> { IsSucceded = true });
        }

        /// <summary>
        /// PolicyComeLateSaveTests reads this record to see the model after the controller filled
        /// its Policy and cleared the unticked period.
        /// </summary>
        public Task<WebApiResponse<PolicyComeLateModel>> EditPolicyComeLate(PolicyComeLateModel model, object key)
        {
            Calls.Add(new object[] { "EditPolicyComeLate", model, key });
            return Task.FromResult(new WebApiResponse<PolicyComeLateModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<bool>> RemovePolicyComeLate(object key)
        {
            Calls.Add(new object[] { "RemovePolicyComeLate", key });
            return Task.FromResult(new WebApiResponse<bool> { IsSucceded = true });
        }

        /// <summary>
        /// Each recorded name keeps its method's spelling. Tests look for
        /// GetPolicyWorkingOutWorkTime here but AddPolicyWorkingOutWork and
        /// EditPolicyWorkingOutWork below, without Time.
        /// </summary>
        public Task<WebApiResponse<IList<PolicyWorkingOutWorkTimeModel>>> GetPolicyWorkingOutWorkTime()
        {
            Calls.Add(new object[] { "GetPolicyWorkingOutWorkTime" });
            return Task.FromResult(new WebApiResponse<IList<PolicyWorkingOutWorkTimeModel>> { IsSucceded = true });
        }

        public Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> GetPolicyWorkingOutWorkTime(object key)
        {
            Calls.Add(new object[] { "GetPolicyWorkingOutWorkTime", key });
            return Task.FromResult(new WebApiResponse<PolicyWorkingOutWorkTimeModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> AddPolicyWorkingOutWork(PolicyWorkingOutWorkTimeModel policyWorkingOutWorkTime)
        {
            Calls.Add(new object[] { "AddPolicyWorkingOutWork", policyWorkingOutWorkTime });
            return Task.FromResult(new WebApiResponse<PolicyWorkingOutWorkTimeModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<PolicyWorkingOutWorkTimeModel>> EditPolicyWorkingOutWork(PolicyWorkingOutWorkTimeModel model, object key)
        {
            Calls.Add(new object[] { "EditPolicyWorkingOutWork", model, key });
            return Task.FromResult(new WebApiResponse<PolicyWorkingOutWorkTimeModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<bool>> RemovePolicyWorkingOutWork(object key)
        {
            Calls.Add(new object[] { "RemovePolicyWorkingOutWork", key });
            return Task.FromResult(new WebApiResponse<bool> { IsSucceded = true });
        }

        public Task<WebApiResponse<IList<PolicyLeaveEarlyModel>>> GetPolicyLeaveEarly()
        {
            Calls.Add(new object[] { "GetPolicyLeaveEarly" });
            return Task.FromResult(new WebApiResponse<IList<PolicyLeaveEarlyModel>> { IsSucceded = true });
        }

        public Task<WebApiResponse<PolicyLeaveEarlyModel>> GetPolicyLeaveEarly(object key)
        {
            Calls.Add(new object[] { "GetPolicyLeaveEarly", key });
            return Task.FromResult(new WebApiResponse<PolicyLeaveEarlyModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<PolicyLeaveEarlyModel>> AddPolicyLeaveEarly(PolicyLeaveEarlyModel policyLeaveEarlyModel)
        {
            Calls.Add(new object[] { "AddPolicyLeaveEarly", policyLeaveEarlyModel });
            return Task.FromResult(new WebApiResponse<PolicyLeaveEarlyModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<PolicyLeaveEarlyModel>> EditPolicyLeaveEarly(PolicyLeaveEarlyModel model, object key)
        {
            Calls.Add(new object[] { "EditPolicyLeaveEarly", model, key });
            return Task.FromResult(new WebApiResponse<PolicyLeaveEarlyModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<bool>> RemovePolicyLeaveEarly(object key)
        {
            Calls.Add(new object[] { "RemovePolicyLeaveEarly", key });
            return Task.FromResult(new WebApiResponse<bool> { IsSucceded = true });
        }

        public Task<WebApiResponse<IList<PolicyOverTimeModel>>> GetPolicyOverTime()
        {
            Calls.Add(new object[] { "GetPolicyOverTime" });
            return Task.FromResult(new WebApiResponse<IList<PolicyOverTimeModel>> { IsSucceded = true });
        }

        /// <summary>
        /// The keyed Get fills in nothing beyond IsSucceded. Models added earlier are recorded, not
        /// stored, so a test never gets one of them back.
        /// </summary>
        public Task<WebApiResponse<PolicyOverTimeModel>> GetPolicyOverTime(object key)
        {
            Calls.Add(new object[] { "GetPolicyOverTime", key });
            return Task.FromResult(new WebApiResponse<PolicyOverTimeModel> { IsSucceded = true });
        }

        /// <summary>
        /// Records the overtime model as the controller left it at the call, so a test can read the
        /// flags the controller set before saving.
        /// </summary>
        public Task<WebApiResponse<PolicyOverTimeModel>> AddPolicyOverTime(PolicyOverTimeModel model)
        {
            Calls.Add(new object[] { "AddPolicyOverTime", model });
            return Task.FromResult(new WebApiResponse<PolicyOverTimeModel> { IsSucceded = true });
        }

        /// <summary>
        /// The key passes through untouched, and nothing ties it to the code inside the model. A
        /// test can therefore see whether a controller used the model's code or some other value.
        /// </summary>
        public Task<WebApiResponse<PolicyOverTimeModel>> EditPolicyOverTime(PolicyOverTimeModel model, object key)
        {
            Calls.Add(new object[] { "EditPolicyOverTime", model, key });
            return Task.FromResult(new WebApiResponse<PolicyOverTimeModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<bool>> RemovePolicyOverTime(object key)
        {
            Calls.Add(new object[] { "RemovePolicyOverTime", key });
            return Task.FromResult(new WebApiResponse<bool> { IsSucceded = true });
        }

        /// <summary>
        /// Group policies use the same record shapes: the name alone for the list, name and key for
        /// a read or a remove, name and model for an add, and name, model and key for an edit.
        /// </summary>
        public Task<WebApiResponse<IList<GroupPolicyModel>>> GetGroupPolicy()
        {
            Calls.Add(new object[] { "GetGroupPolicy" });
            return Task.FromResult(new WebApiResponse<IList<GroupPolicyModel>> { IsSucceded = true });
        }

        public Task<WebApiResponse<GroupPolicyModel>> GetGroupPolicy(object key)
        {
            Calls.Add(new object[] { "GetGroupPolicy", key });
            return Task.FromResult(new WebApiResponse<GroupPolicyModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<GroupPolicyModel>> AddGroupPolicy(GroupPolicyModel model)
        {
            Calls.Add(new object[] { "AddGroupPolicy", model });
            return Task.FromResult(new WebApiResponse<GroupPolicyModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<GroupPolicyModel>> EditGroupPolicy(GroupPolicyModel model, object key)
        {
            Calls.Add(new object[] { "EditGroupPolicy", model, key });
            return Task.FromResult(new WebApiResponse<GroupPolicyModel> { IsSucceded = true });
        }

        public Task<WebApiResponse<bool>> RemoveGroupPolicy(object key)
        {
            Calls.Add(new object[] { "RemoveGroupPolicy", key });
            return Task.FromResult(new WebApiResponse<bool> { IsSucceded = true });
        }

        /// <summary>
        /// The type code is boxed as an int. A test matching it must compare with an int, not with
        /// a byte PolicyType value.
        /// </summary>
        public Task<WebApiResponse<IList<PolicyModel>>> GetPolicyByType( int policyTypeCode)
        {
            Calls.Add(new object[] { "GetPolicyByType", policyTypeCode });
            return Task.FromResult(new WebApiResponse<IList<PolicyModel>> { IsSucceded = true });
        }
    }
}
