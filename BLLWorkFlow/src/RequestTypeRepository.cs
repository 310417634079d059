/*
 * Reads and maintains workflow request-type records through an Entity Framework context that each
 * repository instance opens from its connection string and releases on Dispose. Queries either map
 * whole entity rows to RequestTypeModel through AutoMapper or project selected columns inside the
 * query, choosing the Arabic or English name from the base class's LanguageId. Write methods end
 * in SaveChanges and leave its row count in the inherited OperationResult, which callers read
 * after the call; a refused delete leaves an OperationsResults code there instead. Besides request
 * types, it serves sub-contract group links, email-notification setups, request-type groups and
 * the submission-window checks on request dates.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using DAL.WorkFlow;
using BLL.Base;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DAL.Base;
using BLL.Common;

#endregion

namespace BLL.WorkFlow
{
    /// <summary>
    /// All methods share the single _dbContext, so entities loaded by one call stay tracked for the
    /// instance's lifetime, and a SaveChanges in any write method also saves whatever else that
    /// context has pending.
    /// </summary>
    public class RequestTypeRepository : BaseRepository, IRepository<RequestTypeModel, int>, IDisposable
    {
        #region Data Members

        /// <summary>
        /// Set by Dispose(bool) so that a later Dispose call skips disposing the context again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Owned by this repository: created in the constructor and disposed in Dispose(true), not
        /// shared with other instances.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;
        public RequestTypeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            // The same connection string goes to the base class and to this context, so both work
            // against the same database.
            _dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion

        #region RequestTypes
        /// <summary>
        /// Retrieve all RequestTypes Data
        /// </summary>
        /// <returns>All RequestTypes Details</returns>
        public List<RequestTypeModel> GetAll()
        {
            // Loads every row, used or not, with no filter or paging, before mapping.
            var models = _dbContext.WF_RequestType.ToList();
            return Mapper.Map<List<WF_RequestType>, List<RequestTypeModel>>(models);
        }


        /// <summary>
        /// Retrieve all RequestTypes Data with names as display parameter in drop down list
        /// </summary>
        /// <returns>all RequestTypes Details With IntId and DisplayName</returns>
        public List<RequestTypeModel> GetAllWithDisplayName(int? SchRequestTypeId, bool SchIsUsed)
        {
            // Rows must match SchIsUsed exactly, so passing false returns only unused types, not
            // all types; the id filter applies only when SchRequestTypeId has a value. The
            // projection runs inside the query, and DisplayUserName 0 sets FromEmployees, 1 sets
            // FromUsers, and any other value leaves both false.
            return _dbContext.WF_RequestType.Where(x => x.IsUsed == SchIsUsed).WhereIf(SchRequestTypeId.HasValue, x => x.RequestTypeId == SchRequestTypeId)
                .Select(p => new RequestTypeModel
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = (int)LanguageId == (int)Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn,

                    SenderHostName = p.SenderHostName,
                    SenderFrom = p.SenderFrom,
                    SenderPassword = p.SenderPassword,
                    SenderUserName = p.SenderUserName,
                    SenderName = p.SenderName,
                    SendEmailNotification = p.SendEmailNotification,
                    SenderPort = p.SenderPort,
                    IsEnableSSL = p.IsEnableSSL,
                    SubmitAfterRequestDate = p.SubmitAfterRequestDate,
                    SubmitBeforRequestDate = p.SubmitBeforRequestDate,
                    IsUsed = p.IsUsed,
                    RequsetPrint = p.RequsetPrint,
                    IsMobile = p.IsMobile,
                    CanDelegation = p.CanDelegation,
                    RequestTypeNameEn = p.RequestTypeNameEn,
                    
                    FromEmployees = p.DisplayUserName == 0 ? true : false,
                    FromUsers = p.DisplayUserName == 1 ? true : false,
                }).ToList();
        }

        /// <summary>
        /// List of requests that no need to have employee and his document in button and change,chek,wait my action
        /// </summary>
        /// <returns></returns>
        public List<int> RequestTypesNotHaveEmployee()
        {
            // Builds a fresh list of fixed RequestType enum values on each call with no database
            // access, so a caller can change the returned list without affecting later calls.
            return new List<int>() { (int)RequestType.RewardsRep, (int)RequestType.CompAccessoriesRep, (int)RequestType.NotEnoughAccessoriesRep, (int)RequestType.EducationalServicesDownloadRep, (int)RequestType.EducationalServicesUploadRep, (int)RequestType.WorkTicketCardRep, (int)RequestType.StudentPromotionTransferedFrom, (int)RequestType.StudentPromotionTransferedTo, (int)RequestType.AccStopStudyRep, (int)RequestType.ACDEffortAppraisalRep, (int)RequestType.PersonalAccessoriesRep, (int)RequestType.EducationalServicesRep, (int)RequestType.ReplaceAssetAccessoriesRep };
        }

        /// <summary>
        /// Only active types whose CategoryCode equals RequestTypeCategory.Normal; types in other
        /// categories are left out even when in use.
        /// </summary>
        public List<RequestTypeModel> GetRequestTypesNotAcademic()
        {
            return Mapper.Map<List<WF_RequestType>, List<RequestTypeModel>>(_dbContext.WF_RequestType.Where(p => p.IsUsed  && p.CategoryCode == (int)RequestTypeCategory.Normal).ToList());
        }

        /// <summary>
        /// Same mapping as GetAll but limited to rows with IsUsed set.
        /// </summary>
        public List<RequestTypeModel> GetAllActiveTypes()
        {
            return Mapper.Map<List<WF_RequestType>, List<RequestTypeModel>>(_dbContext.WF_RequestType.Where(p => p.IsUsed).ToList());
        }


        /// <summary>
        /// Both filters end up in one query: the type must be in use and belong to the given group
        /// code.
        /// </summary>
        public List<RequestTypeModel> GetAllActiveTypesByGroups(int requestTypeGroupCode)
           {
            return Mapper.Map<List<WF_RequestType>, List<RequestTypeModel>>(_dbContext.WF_RequestType.Where(p => p.IsUsed).Where(p => p.RequestTypeGroupCode == requestTypeGroupCode).ToList());
        }

        /// <summary>
        /// Active types that also have CanDelegation set.
        /// </summary>
        public List<RequestTypeModel> GetAllActiveDelegationTypes()
        {
            return Mapper.Map<List<WF_RequestType>, List<RequestTypeModel>>(_dbContext.WF_RequestType.Where(p => p.IsUsed && p.CanDelegation).ToList());
        }

        /// <summary>
        /// GetAllActiveDelegationTypes narrowed to one group code.
        /// </summary>
        public List<RequestTypeModel> GetAllActiveDelegationTypesByGroup(int requestTypeGroup)
        {
            return Mapper.Map<List<WF_RequestType>, List<RequestTypeModel>>(_dbContext.WF_RequestType.Where(p => p.IsUsed && p.CanDelegation).Where(p => p.RequestTypeGroupCode == requestTypeGroup).ToList());
        }
        /// <summary>
        /// Retrieve all RequestTypes Data in configuration
        /// </summary>
        /// <returns>all RequestTypes Details</returns>
        public List<RequestTypeModel> GetAllRequestsForConfig(List<int?> requestTypeIdz)
        {
            // The list starts with an entry of id 0 named by CommonRes.MsgGeneral, placed ahead of
            // the database rows, so an empty id list still returns that one general entry.
            var lstModel = new List<RequestTypeModel>();
            var currentRequest = new RequestTypeModel
            {
                RequestTypeId = 0,
                RequestTypeName = CommonRes.MsgGeneral
            };
            lstModel.Add(currentRequest);

            // Contains over the nullable id list becomes an IN filter in SQL; IsUsed is not
            // checked, and ids with no row are simply absent. Example: ids {3, 5, 99} with no type
            // 99 gives the general entry followed by types 3 and 5.
            var models = _dbContext.WF_RequestType.Where(p => requestTypeIdz.Contains(p.RequestTypeId)).Select(p => new RequestTypeModel
            {
                RequestTypeId = p.RequestTypeId,
                RequestTypeName = (int)LanguageId == (int)Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn
            }).ToList();
            lstModel.AddRange(models);
            return lstModel;
        }

        
        /// <summary>
        /// Retrieve all RequestTypes Data in configuration
        /// </summary>
        /// <returns>all RequestTypes Details</returns>
        public List<RequestTypeModel> GetAcademicRequestsForConfig(List<int?> requestTypeIdz)
        {
            
            // Same projection and filter as GetAllRequestsForConfig, without the id-0 general
            // entry in front.
            var models = _dbContext.WF_RequestType.Where(p => requestTypeIdz.Contains(p.RequestTypeId)).Select(p => new RequestTypeModel
            {
                RequestTypeId = p.RequestTypeId,
                RequestTypeName = (int)LanguageId == (int)Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn
            }).ToList();
            
            return models;
        }
        /// <summary>
        /// Retrieve all RequestTypes Data 
        /// </summary>
        /// <returns>all RequestTypes Details</returns>
        public List<RequestTypeModel> GetAllRequests()
        {
            // Active types with their mail sender settings, signature comment flags and
            // submission-window days; the name follows LanguageId like the other projections.
            var list1 = _dbContext.WF_RequestType.Where(p => p.IsUsed).Select(p => new RequestTypeModel
            {
                RequestTypeId = p.RequestTypeId,
                RequestTypeName = (int)LanguageId == (int)Languages.Arabic ? p.RequestTypeName : p.RequestTypeNameEn,
                SenderHostName = p.SenderHostName,
                SenderFrom = p.SenderFrom,
                SenderPassword = p.SenderPassword,
                SenderUserName = p.SenderUserName,
                SenderName = p.SenderName,
                SenderPort = p.SenderPort,
                IsEnableSSL = p.IsEnableSSL,
                SendEmailNotification = p.SendEmailNotification,
                RequsetPrint = p.RequsetPrint,
                SignatureApprovedCommentMandatory = p.SignatureApprovedCommentMandatory,
                SignatureRefusedComentMandatory = p.SignatureRefusedComentMandatory,
                AsyncWhatsAppMessage = p.AsyncWhatsAppMessage,
                SubmitAfterRequestDate = p.SubmitAfterRequestDate,
                SubmitBeforRequestDate = p.SubmitBeforRequestDate
            }).ToList();
            return list1;
        }
        /// <summary>
        /// Retrieve Email settings respective to Request Type
        /// </summary>
        /// <returns>Email settings</returns>
        public EmailSettings GetEmailSettings(RequestType requestType)
        {
            // Single throws when no row matches, so an unknown RequestType raises an exception
            // rather than yielding empty settings.
            var models = _dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)requestType).Select(p => new EmailSettings
            {
                HostName = p.SenderHostName,
                FromAddress = p.SenderFrom,
                Password = p.SenderPassword,
                UserName = p.SenderUserName,
                DisplayName = p.SenderName,
                PortNumber = p.SenderPort,
                EnableSsl = p.IsEnableSSL
            }).Single();
            return models;
        }



        /// <summary>
        /// Retrieve specified RequestType
        /// </summary>
        /// <param name="id">ID of specified RequestType</param>
        /// <returns>Single RequestType</returns>
        public RequestTypeModel GetById(int id)
        {
            // Single throws InvalidOperationException when no row matches; both RequestDateIsValid
            // overloads call this and so throw the same way for an unknown type.
            var models = _dbContext.WF_RequestType.Single(p => p.RequestTypeId == id);
            return Mapper.Map<WF_RequestType, RequestTypeModel>(models);
        }

        /// <summary>
        /// add new RequestType
        /// </summary>
        /// <param name="model">RequestType model</param>
        /// <returns></returns>
        public int Add(RequestTypeModel model)
        {
            var objpar = Mapper.Map<RequestTypeModel, WF_RequestType>(model);
            _dbContext.WF_RequestType.Add(objpar);
            OperationResult = _dbContext.SaveChanges();
            // Read after SaveChanges, when Entity Framework has written any database-generated key
            // back into the entity.
            return objpar.RequestTypeId;
        }

        /// <summary>
        /// Edit specified RequestType
        /// </summary>
        /// <param name="model">model</param>
        /// <returns></returns>
        public void Edit(RequestTypeModel model)
        {
            var objpar = _dbContext.WF_RequestType.Single(p => p.RequestTypeId == model.RequestTypeId);
            // SetValues copies every model property whose name matches an entity property onto the
            // tracked row, so a property left at its default in the model overwrites the stored
            // value.
            _dbContext.Entry(objpar).CurrentValues.SetValues(model);
            OperationResult = _dbContext.SaveChanges();
        }
        #endregion

        #region SubContractGroups..
        /// <summary>
        /// Retrieve specified RequestType
        /// </summary>
        /// <param name="id">ID of specified RequestType</param>
        /// <returns>Single RequestType</returns>
        public RequestTypeModel GetByIdWithGroups(int id)
        {
            // Include loads the sub-contract group rows in the same query so the mapper can fill
            // the model's group list.
            var models = _dbContext.WF_RequestType.Include(p => p.WF_RequestTypeSubContractGroups).Single(p => p.RequestTypeId == id);
            return Mapper.Map<WF_RequestType, RequestTypeModel>(models);
        }
        public int AddWithGroups(RequestTypeModel model)
        {
            var obj = Mapper.Map<RequestTypeModel, WF_RequestType>(model);
            _dbContext.WF_RequestType.Add(obj);
            // Group entities produced by mapping the model are also marked as added when the
            // mapped list has any.
            if (obj.WF_RequestTypeSubContractGroups.Count > 0)
            {
                _dbContext.WF_RequestTypeSubContractGroups.AddRange(obj.WF_RequestTypeSubContractGroups);
            }
            OperationResult = _dbContext.SaveChanges();
            return obj.RequestTypeId;
        }
        public void EditWithGroups(RequestTypeModel model)
        {
            var objExisting = _dbContext.WF_RequestType.Include(p => p.WF_RequestTypeSubContractGroups).Single(p => p.RequestTypeId == model.RequestTypeId);
            // Include above is what gives RemoveRange the existing group rows; groups are replaced
            // wholesale rather than compared, and the deletes, the update and the inserts all
            // commit in the one SaveChanges below.
            _dbContext.WF_RequestTypeSubContractGroups.RemoveRange(objExisting.WF_RequestTypeSubContractGroups);
            _dbContext.Entry(objExisting).CurrentValues.SetValues(model);
            
            // The new rows come only from the model's list, so any group the model omits stays
            // deleted.
            var objNew = Mapper.Map<List<RequestTypeSubContractGroupModel>, List<WF_RequestTypeSubContractGroups>>(model.WF_RequestTypeSubContractGroups);
            _dbContext.WF_RequestTypeSubContractGroups.AddRange(objNew);
            OperationResult = _dbContext.SaveChanges();
        }
        #endregion

        public void Delete(int id)
        {
            // Single throws for an unknown id before any reference check; the two checks below use
            // Query().Count(), which counts the related rows in the database without loading the
            // collections.
            var obj = _dbContext.WF_RequestType.Single(p => p.RequestTypeId == id);
            //Check if the request have a track.. if so cannot delte 
            if (_dbContext.Entry(obj).Collection(b => b.WF_Track).Query().Count() > 0)
            {
                // A type referenced by any workflow track is kept, OperationResult holds
                // ForeignKeyReference, and the signed-employee check is skipped.
                OperationResult = (int)OperationsResults.ForeignKeyReference;
                return;
            }

            //Check if there is an employee who's signed 
            if (_dbContext.Entry(obj).Collection(b => b.WF_EmployeeTrack).Query().Count() > 0)
            {
                // Reached only when there are no tracks; signed employee tracks give the separate
                // FkReferenceDelete code.
                OperationResult = (int)OperationsResults.FkReferenceDelete;
                return;
            }
            _dbContext.WF_RequestType.Remove(obj);
            // On success OperationResult holds the number of rows removed, not an
            // OperationsResults code.
            OperationResult = _dbContext.SaveChanges();
        }

        #region IDisposable override methods

        /// <summary>
        /// Standard dispose pattern: disposing is true when called from Dispose(), and the context
        /// is released only on that path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {

            Dispose(true);
            // Stops a finalizer from running for an object already cleaned up.
            GC.SuppressFinalize(this);
        }


        public void SaveRequestsSettings(List<RequestTypeModel> requestsSettings)
        {
            foreach (var model in requestsSettings)
            {
                // Single throws on the first unknown id, and because SaveChanges follows the loop,
                // nothing from the batch is saved in that case.
                var request = _dbContext.WF_RequestType.Single(p => p.RequestTypeId == model.RequestTypeId);
                request.SenderPort = model.SenderPort;
                request.SenderFrom = model.SenderFrom;
                request.SenderHostName =model.SenderHostName;
                request.SenderName = model.SenderName;
                request.SenderPassword = model.SenderPassword;
                request.SenderUserName = model.SenderUserName;
                request.SubmitBeforRequestDate = model.SubmitBeforRequestDate;
                request.SubmitAfterRequestDate=model.SubmitAfterRequestDate;
                request.SendEmailNotification = model.SendEmailNotification;
                request.RequsetPrint = model.RequsetPrint;
                request.SignatureRefusedComentMandatory = model.SignatureRefusedComentMandatory;
                request.SignatureApprovedCommentMandatory= model.SignatureApprovedCommentMandatory;
                request.AsyncWhatsAppMessage = model.AsyncWhatsAppMessage;
                request.IsEnableSSL = model.IsEnableSSL;
                // Marking the entity Modified makes the update write all of its columns; fields
                // not assigned above, such as names, IsUsed and CanDelegation, are written back
                // with the values just loaded.
                _dbContext.Entry(request).State = EntityState.Modified;
            }
            // One SaveChanges for the whole batch, so OperationResult holds the total number of
            // rows updated.
            OperationResult = _dbContext.SaveChanges();
        }

        #endregion
        public List<RequestTypeModel> GetAllByIdz(List<int?> lstRequestIdz)
        {
            // Like GetAllRequestsForConfig this ignores IsUsed, but it returns fully mapped rows
            // for the listed ids.
            var models = _dbContext.WF_RequestType.Where(p => lstRequestIdz.Contains(p.RequestTypeId)).ToList();
            return Mapper.Map<List<WF_RequestType>, List<RequestTypeModel>>(models);
        }
        
        /// <summary>
        /// Checks a request date against the type's submission window: SubmitBeforRequestDate caps
        /// how many days after the request date it may be added, SubmitAfterRequestDate how many
        /// days ahead of it. A null or negative setting skips its check, while zero enforces it.
        /// </summary>
        public bool RequestDateIsValid(DateTime requestDate, DateTime dateAdded, int requestTypeId)
        {
            var requestModel = GetById(requestTypeId);

            if (requestModel.SubmitBeforRequestDate != null && requestModel.SubmitBeforRequestDate >= 0)
            {
                // Example with 3 days: a request for day 10 added on day 14 fails because day 13
                // is before day 14, while adding it on day 13 passes. With 0 days any addition
                // later than the request date fails. AddDays keeps the time of day, so times count
                // in the comparison.
                int days = requestModel.SubmitBeforRequestDate.GetValueOrDefault();
                // -> first day of submition for security => employee.First day of Subminission << 6.Reuest Date
                if (requestDate.AddDays(days) < dateAdded)
                {
                    return false;
                }
            }

            if (requestModel.SubmitAfterRequestDate != null && requestModel.SubmitAfterRequestDate >= 0)
            {
                // Example with 5 days: a request for day 7 added on day 1 fails because day 6 is
                // before day 7, while a request for day 6 passes.
                int days = requestModel.SubmitAfterRequestDate.GetValueOrDefault();
                //-> request Last Day of Sunmission << 6.Reuest Date
                if (dateAdded.AddDays(days) < requestDate)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// For each limit a positive value on the vacation type wins, otherwise a positive value on
        /// the request type is used; unlike the other overload, zero here means no limit. Both
        /// lookups use Single, so an unknown vacation code or request type throws.
        /// </summary>
        public bool RequestDateIsValid(DateTime requestDate, DateTime dateAdded, int requestTypeId, int vacationTypeId)
        {
            var vacationTypeModel = _dbContext.VacationTypes.Single(p => p.VacationCode == vacationTypeId);
            var vacationTypeRequestModel = GetById(requestTypeId);

            // Both stay 0 when neither source has a positive setting, and the matching check then
            // passes.
            int days = 0;
            int totalDays = 0;
            if (vacationTypeModel.SubmitBeforRequestDate != null && vacationTypeModel.SubmitBeforRequestDate > 0)
            {
                days = vacationTypeModel.SubmitBeforRequestDate.GetValueOrDefault();
            }
            else if (vacationTypeRequestModel.SubmitBeforRequestDate != null && vacationTypeRequestModel.SubmitBeforRequestDate > 0)
            {
                days = vacationTypeRequestModel.SubmitBeforRequestDate.GetValueOrDefault();
            }
            // Example: vacation type before-limit 0 and request type 2 give days 2, so a request
            // for day 5 added on day 8 fails since day 7 is before day 8.
            if (days > 0 && requestDate.AddDays(days) < dateAdded)
            {
                return false;
            }


            totalDays = 0;
            // The after-limit is resolved in the same order, vacation type first.
            if (vacationTypeModel.SubmitAfterRequestDate != null && vacationTypeModel.SubmitAfterRequestDate > 0)
            {
                totalDays = vacationTypeModel.SubmitAfterRequestDate.GetValueOrDefault();
            }
            else if (vacationTypeRequestModel.SubmitAfterRequestDate != null && vacationTypeRequestModel.SubmitAfterRequestDate > 0)
            {
                totalDays = vacationTypeRequestModel.SubmitAfterRequestDate.GetValueOrDefault();
            }
            // Example: with 30 days, a request for day 40 added on day 1 fails since day 31 is
            // before day 40.
            if (totalDays > 0 && dateAdded.AddDays(totalDays) < requestDate)
            {
                return false;
            }
            return true;
        }



        #region Notifcation If Signed
        public bool HaveNotificationEmailSetup(int requestTypeId)
        {
            // True when at least one setup row exists for the type; the setup's contents are not
            // examined.
            return _dbContext.WF_SendEmailSetup.Any(p => p.RequestTypeId == requestTypeId);
        }


        public SendEmailSetupModel GetSendNotificationEmailSetup(int requestTypeId)
        {
            // FirstOrDefault, so with several setups for one type whichever row the database
            // returns first is mapped, and with none the mapper receives null.
            var obj = _dbContext.WF_SendEmailSetup.FirstOrDefault(p => p.RequestTypeId == requestTypeId);
            return Mapper.Map<WF_SendEmailSetup, SendEmailSetupModel>(obj);
        }

        public SendEmailSetupModel GetSendEmailSetupById(int id)
        {
            // SingleOrDefault throws when more than one row shares the code.
            var model = _dbContext.WF_SendEmailSetup.SingleOrDefault(p => p.SendEmailSetupCode == id);
            return Mapper.Map<WF_SendEmailSetup, SendEmailSetupModel>(model);
        }

        public void EditSendEmailSetup(SendEmailSetupModel model)
        {
            var objExisting = _dbContext.WF_SendEmailSetup.Single(p => p.SendEmailSetupCode == model.SendEmailSetupCode);
            _dbContext.Entry(objExisting).CurrentValues.SetValues(model);
            // Setting Modified after SetValues makes SaveChanges issue an update even when no
            // value differs.
            _dbContext.Entry(objExisting).State = EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
            // A zero row count is reported as OperationsResults.Success; any other count is left
            // as returned.
            if(OperationResult==0)
                OperationResult = (int)OperationsResults.Success;
        }

        public int? AddSendEmailSetup(SendEmailSetupModel model)
        {
            var obj = Mapper.Map<SendEmailSetupModel, WF_SendEmailSetup>(model);
            _dbContext.WF_SendEmailSetup.Add(obj);
            OperationResult = _dbContext.SaveChanges();
            // Returns the RequestTypeId of the saved setup, not its own SendEmailSetupCode.
            return obj.RequestTypeId;
        }

        public int GetNewrequestTypeId()
        {
            // Highest existing id plus one, e.g. ids up to 12 give 13; on an empty table the query
            // has no maximum and this call throws rather than returning 1.
            return _dbContext.WF_RequestType.Max(p => p.RequestTypeId) + 1;
        }
        #endregion


        public List<SubContractGroupModel> GetSubContractGroups()
        {
            // Every sub-contract group, with no filter.
            return Mapper.Map<List<SubContractGroup>, List<SubContractGroupModel>>(_dbContext.SubContractGroups.ToList());
        }

        public List<RequestTypeGroupModel> GetRequestTypesGroups()
        {
            // Every request-type group, with no filter.
            return Mapper.Map<List<WF_RequestTypeGroup>, List<RequestTypeGroupModel>>(_dbContext.WF_RequestTypeGroup.ToList());
        }
        public List<RequestTypeGroupModel> GetRequestTypesGroupsAll()
        {
            // Same query and mapping as GetRequestTypesGroups.
            return Mapper.Map<List<WF_RequestTypeGroup>, List<RequestTypeGroupModel>>(_dbContext.WF_RequestTypeGroup.ToList());
        }
        #region Notification

        /// <summary>
        /// Retrieve all RequestTypes Data for Message Notification
        /// </summary>
        /// <returns>all RequestTypes Details</returns>
        public List<RequestTypeModel> GetAllRequestTypesForNotifications()
        {
            // Returns both the Arabic and English names whatever LanguageId is, together with the
            // NotifSignCount area, controller and action values and the master-request flag, for
            // active types only.
            return _dbContext.WF_RequestType.Where(x => x.IsUsed)
                .Select(p => new RequestTypeModel
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = p.RequestTypeName,
                    RequestTypeNameEn = p.RequestTypeNameEn,
                    NotifSignCountAction = p.NotifSignCountAction,
                    NotifSignCountController = p.NotifSignCountController,
                    NotifSignCountArea = p.NotifSignCountArea,
                    IsMasterRequest = p.IsMasterRequest
                }).ToList();
        }
        #endregion


        public int GetRequestTypeRepoPrint(int requestTypeId)
        {
            // For an unknown id FirstOrDefault yields 0.
            return _dbContext.WF_RequestType.Where(p => p.RequestTypeId == requestTypeId).Select(p=> p.RequsetPrint).FirstOrDefault();
        }


        public bool CheckSignatureRefusedComentMandatory(int requestTypeId)
        {
            // An unknown id yields false, the same as a type with the flag off.
            return _dbContext.WF_RequestType.Where(p => p.RequestTypeId == requestTypeId).Select(p => p.SignatureRefusedComentMandatory).FirstOrDefault();
        }

        public bool CheckSignatureApprovedComentMandatory(int requestTypeId)
        {
            // An unknown id yields false, the same as a type with the flag off.
            return _dbContext.WF_RequestType.Where(p => p.RequestTypeId == requestTypeId).Select(p => p.SignatureApprovedCommentMandatory).FirstOrDefault();
        }

        public List<RequestTypeModel> GetAcademicRequestHaveReportViewPrivilege(List<int> privilegeCodeList)
        {
            // Each listed privilege the caller holds adds one request type id; other privilege
            // codes add nothing, and an empty privilege list matches no rows.
            List<int> requestTypeIds = new List<int>();
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDStudnetRequestReader))
            {
                requestTypeIds.Add((int)RequestType.AccPlacementTestRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDRewardRequestReader))
            {
                requestTypeIds.Add((int)RequestType.StudentRewardsRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDRenewalRequestReader))
            {
                requestTypeIds.Add((int)RequestType.AccAddingToRenewalRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDAccessoriesAddRequestReport))
            {
                requestTypeIds.Add((int)RequestType.AccAccessoriesAddRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDPromotionsRequestReader))
            {
                requestTypeIds.Add((int)RequestType.StudenSoonerReadmitRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDReadmitRequestReader))
            {
                requestTypeIds.Add((int)RequestType.StudenPromotionReadmitRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDBilingualRequestReader))
            {
                requestTypeIds.Add((int)RequestType.BilingualEduRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDExamsRequestReader))
            {
                requestTypeIds.Add((int)RequestType.ExamFormationsRep);
            }
            if (privilegeCodeList.Contains((int)AcademicPrivilegeCodeList.ACDRequestWPrivilege))
            {
                requestTypeIds.Add((int)RequestType.EffortAppraisalRep);
            }
            // Besides having a privilege-derived id, rows must be in use and have
            // RequestTypeGroupCode 6, so a granted type in another group is not returned; names
            // come back in both languages.
            return _dbContext.WF_RequestType.Where(p => p.IsUsed).Where(p => p.RequestTypeGroupCode == 6 && requestTypeIds.Contains(p.RequestTypeId))
                .Select(p => new RequestTypeModel
                {
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = p.RequestTypeName,
                    RequestTypeNameEn = p.RequestTypeNameEn
                }).ToList();
        }
    }
}
