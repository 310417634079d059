/*
 * Reads and writes hire-candidate workflow requests on top of the shared master-request and
 * signature logic of the base repository, working through the shared WF_Context. The read methods
 * project master requests into MasterRequestsModel; when MainType is 0 the hire-candidate detail
 * comes from the request itself, otherwise from its parent request. Add and Edit let the base
 * class handle the master row, attach or update the hire-candidate row, and then save signatures.
 * They call SaveChanges only when saving the signatures succeeded, and they record the result in
 * OperationResult.
 */
using AutoMapper;
using BLL.Base;
using BLL.Personal;
using DAL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using System; 
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
namespace BLL.WorkFlow
{
    /// <summary>
    /// Hire-candidate flavour of the signature repository; every method works on the context and
    /// language set up through the base constructor.
    /// </summary>
    public class HireCandidateRequestRepository : MasterRequestsSignatureRepository
    {
        public HireCandidateRequestRepository(string connectionString, Languages language) : base(connectionString, language)
        {
        }

        /// <summary>
        /// Builds one paged, language-aware list of hire-candidate requests over the base search
        /// query.
        /// </summary>
        public PagingResult<MasterRequestsModel> GetAll(RequestSearch search, PagingRequest pagingRequest)
        {
            // Reads the DisplayUserName setting of the request type with id 12. Below, a value of
            // 0 shows the pending signer's employee name and any other value shows the security
            // user's own name.
            var displayUserName = WF_Context.WF_RequestType
                .Where(p => p.RequestTypeId == 12)
                .Select(p => p.DisplayUserName).FirstOrDefault();

            // For each request, HaveAnyApproval is true when any signature has Approved 1 or 2.
            // UserPendingName stays empty unless DepartmentApproval is 0, and then takes the first
            // signature with Turn 0 and Approved 0. TrackCanceledExist is true when some other
            // master request has this request's code as its CancelRequestNumber.
            var query = base.GetAll(search, false).Include(p => p.WF_HireCandidateRequest)
           .Include(p => p.ParentRequestNavigation).Include(p => p.ParentRequestNavigation.WF_HireCandidateRequest)
           .Select(p => new MasterRequestsModel()
           {
               WF_HireCandidateRequest = p.MainType == 0 ? new HireCandidateRequestModel()
                {
                    ForeignerUserCode = p.WF_HireCandidateRequest.ForeignerUserCode,
                } : new HireCandidateRequestModel()
                {
                    ForeignerUserCode = p.ParentRequestNavigation.WF_HireCandidateRequest.ForeignerUserCode
                },

                HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),

                DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_RequestStatus.RequestStatusName
                : p.WF_RequestStatus.RequestStatusNameEn,

                UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == 0)
                .Select(m => (int)LanguageId == (int)Languages.Arabic ? displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name
                : displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name).FirstOrDefault(),

                RequestDate = p.RequestDate,
                MasterRequestCode = p.MasterRequestCode,
                TrackCode = p.TrackCode,
                CreationDate = p.CreationDate,
                CreationDateHijri = p.CreationDateHijri,
                Notes = p.Notes,
                DepartmentApproval = p.DepartmentApproval,
                Canceled = p.Canceled ?? false,
                MainType = p.MainType,
                CreatedBy = p.CreatedBy,
                CreatedByUser = (int)LanguageId == (int)Languages.Arabic ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,

                TrackName = (int)LanguageId == (int)Languages.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                TrackCanceledExist = WF_Context.WF_MasterRequests.Any(x => x.CancelRequestNumber ==
                (p.MasterRequestCode != null ? (int?)p.MasterRequestCode : null)),
            });

            // The projection is only a query until here, where paging is applied and the page is
            // fetched.
            return query.ToPagingResult(pagingRequest);
        }


        /// <summary>
        /// Creates a request in a fixed order: duplicate check, base add, hire-candidate row,
        /// signatures, then one save.
        /// </summary>
        public bool Add(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            var entity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);
            // Captured from the model and passed to the base Add as its last argument.
            bool provideWorkflowAtAnyTime = model.ProvideWorkflowAtAnyTime;
            // Runs before anything is added to the context, so a rejected duplicate leaves the
            // context untouched and the message in errorMessage.
            if (!ValidateDuplicateRequestWithSame(model, ref errorMessage))
            {
                return false;
            }

            // If the base add fails, the method returns false before the hire-candidate row is
            // attached.
            if (!Add(entity, ref errorMessage, false, provideWorkflowAtAnyTime))
            {
                return false;
            }

            // The hire-candidate detail taken from the mapped entity is added to its own set so it
            // is saved in the same SaveChanges as the master row.
            WF_Context.WF_HireCandidateRequest.Add(entity.WF_HireCandidateRequest);

            // The true argument marks this as the add path; Edit passes false.
            var result = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIdz);
            // When the signature step fails, SaveChanges is not called here and OperationResult
            // keeps its previous value.
            if (result)
            {
                OperationResult = WF_Context.SaveChanges();
            }
            // The code is copied back from the entity whether or not the save ran, so the caller
            // can read the request code from the model.
            model.MasterRequestCode = entity.MasterRequestCode;
            return result;
        }

        /// <summary>
        /// Deletes through the base class first, then removes the matching hire-candidate row and
        /// saves.
        /// </summary>
        public void Delete(int id)
        {
            base.Delete(id);
            // Single throws unless exactly one hire-candidate row has this code.
            var entity = WF_Context.WF_HireCandidateRequest.Single(p => p.MasterRequestCode == id);
            WF_Context.WF_HireCandidateRequest.Remove(entity);
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// Updates a request: base edit, then the hire-candidate row, then signatures, then one
        /// save.
        /// </summary>
        public bool Edit(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            var entity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);
            // The base Edit works from the model; on failure nothing below runs.
            if (!Edit(model, ref errorMessage))
            {
                return false;
            }
            // Loads the tracked hire-candidate row; Single throws if it does not exist.
            var taskEntity = WF_Context.WF_HireCandidateRequest.Single(p => p.MasterRequestCode == model.MasterRequestCode);
            // Copies the matching property values from the model's hire-candidate detail onto the
            // tracked row.
            WF_Context.Entry(taskEntity).CurrentValues.SetValues(model.WF_HireCandidateRequest);

            var result = SaveRequestSignatures(model, false, ref errorMessage, ref lstMailAddresses, ref userIdz);

            if (result)
            {
                // Asks the context to scan tracked entities for changes before saving.
                WF_Context.ChangeTracker.DetectChanges();
                OperationResult = WF_Context.SaveChanges();
            }

            // SaveChanges returns 0 when no column changed; that is turned into 1 so an edit that
            // changed nothing still reports success.
            if (OperationResult == 0)//nothing changed
            {
                OperationResult = 1;
            }
            return result;
        }

        /// <summary>
        /// Loads one request with its own and its parent's hire-candidate rows; Single throws when
        /// the id matches no row or several.
        /// </summary>
        public MasterRequestsModel GetById(int id)
        {
            var entity = GetMasterRequestById(id).Include(p => p.WF_HireCandidateRequest)
            .Include(p => p.ParentRequestNavigation).Include(p => p.ParentRequestNavigation.WF_HireCandidateRequest).Single();

            var model = GetModelFromEntity(entity);
            return model;
        }



        /// <summary>
        /// Builds the model used for log data straight from AutoMapper rather than from the list
        /// projection.
        /// </summary>
        public MasterRequestsModel GetByIdForLogData(int id)
        {
            var entity = Mapper.Map<WF_MasterRequests, MasterRequestsModel>(GetMasterRequestByIdForLogData(id)
                          .Include(p => p.WF_HireCandidateRequest).Include(p => p.ParentRequestNavigation)
                         .Include(p => p.ParentRequestNavigation.WF_HireCandidateRequest).Single());
            if (entity.MainType > 0)
            { // set WF_HireCandidateRequest equal WF_HireCandidateRequest in ParentRequestNavigation

                entity.WF_HireCandidateRequest = entity.ParentRequestNavigation.WF_HireCandidateRequest;
                // After the copy, the parent is dropped so the logged model carries only the
                // copied detail, not the parent request.
                entity.ParentRequestNavigation = null;
            }
            return entity;
        }

        /// <summary>
        /// Same projection as GetAll, plus RequestDateHijri and without TrackCanceledExist. Here
        /// the pending signer is always shown by employee name, whatever DisplayUserName says.
        /// </summary>
        public MasterRequestsModel GetDetails(int id)
        {
            var query = base.GetDetails(id)
                        .Include(p => p.WF_MasterRequestsSignature)
                        .Include(p => p.WF_HireCandidateRequest)
                        .Include(p => p.ParentRequestNavigation).Include(p => p.ParentRequestNavigation.WF_HireCandidateRequest)
                        .Select(p => new MasterRequestsModel()
                        {
                            WF_HireCandidateRequest = p.MainType == 0 ? new HireCandidateRequestModel()
                            {
                                ForeignerUserCode = p.WF_HireCandidateRequest.ForeignerUserCode,
                            } : new HireCandidateRequestModel()
                            {
                                ForeignerUserCode = p.ParentRequestNavigation.WF_HireCandidateRequest.ForeignerUserCode
                            },

                            HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),

                            DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_RequestStatus.RequestStatusName
                            : p.WF_RequestStatus.RequestStatusNameEn,

                            UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == 0)
                            .Select(m => (int)LanguageId == (int)Languages.Arabic ? m.SecurityUser.Employee.Arabic_Name
                            : m.SecurityUser.Employee.Name).FirstOrDefault(),

                            RequestDate = p.RequestDate,
                            RequestDateHijri = p.RequestDateHijri,
                            MasterRequestCode = p.MasterRequestCode,
                            TrackCode = p.TrackCode,
                            CreationDate = p.CreationDate,
                            CreationDateHijri = p.CreationDateHijri,
                            Notes = p.Notes,
                            DepartmentApproval = p.DepartmentApproval,
                            Canceled = p.Canceled ?? false,

                            MainType = p.MainType,
                            CreatedBy = p.CreatedBy,
                            CreatedByUser = (int)LanguageId == (int)Languages.Arabic ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,
                            TrackName = (int)LanguageId == (int)Languages.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                        });

            // Returns null when the base details query finds no request with this id.
            return query.FirstOrDefault();
        }


        /// <summary>
        /// Returns one model per signature row found for the searched user, with request fields
        /// read through the signature's master request.
        /// </summary>
        public List<MasterRequestsModel> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            var query = GetMasterRequestSignaturesByUser(searchModel)
                        .Include(p => p.WF_MasterRequests).Include(p => p.WF_MasterRequests.WF_HireCandidateRequest)
                        .Select(p => new MasterRequestsModel()
                        {
                            WF_HireCandidateRequest = p.WF_MasterRequests.MainType == 0 ? new HireCandidateRequestModel()
                            {
                                ForeignerUserCode = p.WF_MasterRequests.WF_HireCandidateRequest.ForeignerUserCode,
                            } : new HireCandidateRequestModel()
                            {
                                ForeignerUserCode = p.WF_MasterRequests.ParentRequestNavigation.WF_HireCandidateRequest.ForeignerUserCode
                            },

                            MasterRequestCode = p.MasterRequestCode,
                            MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                            SignatureApprove = p.Approved,
                            CreatedByUser = (int)LanguageId == (int)Languages.Arabic ? p.WF_MasterRequests.CreationSecurityUser.Arabic_Name
                            : p.WF_MasterRequests.CreationSecurityUser.Name,
                            RequestDate = p.WF_MasterRequests.RequestDate,
                            RequestDateHijri = p.WF_MasterRequests.RequestDateHijri,
                            Notes = p.WF_MasterRequests.Notes,
                            CreationDate = p.WF_MasterRequests.CreationDate,
                            DepartmentApprovalName = (int)LanguageId == (int)Languages.Arabic ? p.WF_MasterRequests.WF_RequestStatus.RequestStatusName
                            : p.WF_MasterRequests.WF_RequestStatus.RequestStatusNameEn,
                            SignatureComment = p.SignatureComment,
                            MainType = p.WF_MasterRequests.MainType,
                            DepartmentApproval = p.WF_MasterRequests.DepartmentApproval,
                            EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                            EmployeeName = (int)LanguageId == (int)Languages.Arabic ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name
                        });

            // Sorted by signature code, highest first.
            return query.OrderByDescending(p => p.MasterRequestSignatureCode).ToList();
        }



        /// <summary>
        /// Loads the request through the base method named for skipping signatures, including its
        /// hire-candidate row, and maps it with the shared mapper.
        /// </summary>
        public MasterRequestsModel GetWithOutSigById(int id)
        {
            var entity = GetMasterRequestWithOutSigById(id).Include(p => p.WF_HireCandidateRequest).Single();
            return MapMasterRequestEntityToModel(entity);
        }


        /// <summary>
        /// Loads and maps the request the same way as GetWithOutSigById, then hands cancellation to
        /// the base class.
        /// </summary>
        public bool CancelRequest(int masterRequestCode, int userCode, DateTime clientDateTime, string clientHijriDateTime, ref string message, ref List<EmployeeModel> toMailingList, ref List<int> userIdz)
        {
            var entity = GetMasterRequestWithOutSigById(masterRequestCode).Include(p => p.WF_HireCandidateRequest).Single();
            var model = MapMasterRequestEntityToModel(entity);
            // The hire-candidate detail is cleared so the model passed to the base cancel carries
            // only master-request data.
            model.WF_HireCandidateRequest = null;
            return base.CancelRequest(model, userCode, clientDateTime, clientHijriDateTime, ref message, ref toMailingList, ref userIdz);
        }

        /// <summary>
        /// Collects foreign-user codes from main requests (MainType 0) with request type code 53
        /// and DepartmentApproval 1 whose position code is in the given list.
        /// </summary>
        public List<int> ForeignerUsersCodeHaveApprovalReq(List<string> recruitJobPositionCodeList)
        {
            var query = WF_Context.WF_MasterRequests.Include(p => p.WF_HireCandidateRequest)
                .Where(p => p.RequestTypeCode == 53 && p.DepartmentApproval == 1
                && p.MainType == 0 && recruitJobPositionCodeList.Contains(p.WF_HireCandidateRequest.PositionCode)).Select(p => p.WF_HireCandidateRequest.ForeignerUserCode);

            var existingUsers = query.ToList();
            if (existingUsers == null)
            {
                existingUsers = new List<int>();
            }

            return existingUsers;
        }

        /// <summary>
        /// Rejects a request when the same employee already has another one of the same type and
        /// job. That other request must be a main request (MainType 0), not cancelled, and with
        /// DepartmentApproval not 2.
        /// </summary>
        public bool ValidateDuplicateRequestWithSame(MasterRequestsModel model, ref string errorMessage)
        {
            // When the model already has a code, as on edit, that request is excluded from the
            // check, so a request never clashes with itself. The request date is compared only
            // when the model has one; without a date, any matching request on any date counts as a
            // duplicate.
            if (WF_Context.WF_MasterRequests.Include(p => p.WF_HireCandidateRequest)
                .Where(p => p.EmployeeCode == model.EmployeeCode
                && p.MainType == 0 && p.Canceled != true && p.DepartmentApproval != 2
                && (!model.MasterRequestCode.HasValue || p.MasterRequestCode != model.MasterRequestCode)
                && p.RequestTypeCode == model.RequestTypeCode
                && p.WF_HireCandidateRequest.ApplyForJobCode == model.WF_HireCandidateRequest.ApplyForJobCode
                && (!model.RequestDate.HasValue || p.RequestDate == model.RequestDate)).Count() > 0)
            {
                // On a clash the overlapping-requests resource message is returned through
                // errorMessage.
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.MsgEmployeeHaveOverlappedRequests;
                return false;
            }
            return true;

        }
       
        /// <summary>
        /// Looks up the section code of a new-employees request by its code; FirstOrDefault gives
        /// null when no such request exists.
        /// </summary>
        public string GetSectionCodeByNewEmployeesRequestCode(int newEmployeesRequestCode)
        {
            return WF_Context.WF_NewEmployeesRequest.Where(p => p.NewEmployeesRequestCode == newEmployeesRequestCode)
                .Select(p => p.SectionCode).FirstOrDefault();
        }

    }
}
