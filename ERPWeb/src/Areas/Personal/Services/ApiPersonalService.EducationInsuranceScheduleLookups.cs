/*
 * Sends lookup-table operations for the personal area to the personal web API and returns its
 * wrapped responses. The tables are languages, specializations, universities, qualifications,
 * grades, insurance types, vacation calculation methods and time schedule types. Every method
 * resolves the API base address at call time from the current user's client through
 * GetApiByKey(ClientApi.PersonalApi), awaits exactly one _integrationManager call (Get, Post, Put
 * or Delete) and returns that WebApiResponse without inspecting it. Most entities follow one
 * pattern: paged search by posted body, then get, add, edit and remove on the entity route, plus a
 * next-serial query returning a string; all but Language also offer an unpaged GetList. A few
 * read-only HRCommon lookups come last.
 */
using Models.Personal.BasicData.Educational;
using DALTATO.Integration;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using ERPWeb.Areas.Personal.IServices;
using Models.Base;
using Models.DALTATOWebClients;
using DALTATOArchitectureBase.Paging;
using Models.Personal;

namespace ERPWeb.Areas.Personal.Services
{
    public partial class ApiPersonalService : IApiPersonalService
    {
        /// <summary>
        /// Posts the QuickSearchModel as the request body to Language/GetLanguageSearch and expects
        /// a PagingResult back, so filtering and paging are done by the server. The trailing true
        /// is passed through to the integration manager as given. Because the base address comes
        /// from Helper.CommonHelper.CurrentUser at call time, this and every other method needs a
        /// current user whose client has a PersonalApi entry.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<LanguageModel>>> Language_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<LanguageModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Language/GetLanguageSearch", search, true);
        }
        /// <summary>
        /// Reads one language by sending key to the bare Language route. The key is typed object,
        /// so whatever code form the server route accepts can be passed.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<LanguageModel>> GetLanguage(object key)
        {
            return await _integrationManager.Get<LanguageModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Language", key);
        }
        /// <summary>
        /// Posts the new language to the bare Language route and returns the LanguageModel carried
        /// in the response, not the argument, so callers should use the returned record afterwards.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<LanguageModel>> AddLanguage(LanguageModel model)
        {
            return await _integrationManager.Post<LanguageModel, LanguageModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Language", model);
        }
        /// <summary>
        /// Puts the model to the Language route with the record key read from model.LanguageCode.
        /// The model must therefore already carry its code; the request address is built from that
        /// property.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<LanguageModel>> EditLanguage(LanguageModel model, object key)
        {
            return await _integrationManager.Put<LanguageModel, LanguageModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Language", model, model.LanguageCode);
        }
        /// <summary>
        /// Deletes the language identified by key and returns the API's bool inside the response.
        /// No handling is added here, so whatever the integration manager reports or raises reaches
        /// the caller unchanged.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveLanguage(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Language", key);
        }
        /// <summary>
        /// Gets the next language serial from Language/GetNextSerialLanguage. The value is a string
        /// produced by the server, and this method neither parses nor reserves it.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialLanguage()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Language/GetNextSerialLanguage");
        }


        /// <summary>
        /// Returns the full, unpaged specialization list from Specialization/GetList as an IList.
        /// Use Specialization_Read when the server should page or filter instead.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<SpecializationModel>>> GetSpecializationList()
        {
            return await _integrationManager.Get<IList<SpecializationModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Specialization/GetList");
        }
        /// <summary>
        /// Paged specialization search. Same shape as Language_Read: the QuickSearchModel is the
        /// body of a Post to Specialization/GetSpecializationSearch, with true passed through.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<SpecializationModel>>> Specialization_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SpecializationModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Specialization/GetSpecializationSearch", search, true);
        }
        /// <summary>
        /// Reads one specialization by key from the Specialization route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<SpecializationModel>> GetSpecialization(object key)
        {
            return await _integrationManager.Get<SpecializationModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Specialization", key);
        }
        /// <summary>
        /// Adds a specialization and returns the record as the API sends it back.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<SpecializationModel>> AddSpecialization(SpecializationModel model)
        {
            return await _integrationManager.Post<SpecializationModel, SpecializationModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Specialization", model);
        }
        /// <summary>
        /// Puts to Specialization with the key taken from model.SpecializationCode, so that
        /// property must be filled before the call.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<SpecializationModel>> EditSpecialization(SpecializationModel model, object key)
        {
            return await _integrationManager.Put<SpecializationModel, SpecializationModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Specialization", model, model.SpecializationCode);
        }
        /// <summary>
        /// Deletes a specialization by key; the bool result stays inside the response.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveSpecialization(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Specialization", key);
        }
        /// <summary>
        /// Next specialization serial as a server-formatted string.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialSpecialization()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Specialization/GetNextSerialSpecialization");
        }

        /// <summary>
        /// Unpaged university list from University/GetList.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<UniversityModel>>> GetUniversityList()
        {
            return await _integrationManager.Get<IList<UniversityModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "University/GetList");
        }
        /// <summary>
        /// Paged university search posted to University/GetUniversitySearch with the
        /// QuickSearchModel as body.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<UniversityModel>>> University_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<UniversityModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "University/GetUniversitySearch", search, true);
        }
        /// <summary>
        /// Reads one university by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<UniversityModel>> GetUniversity(object key)
        {
            return await _integrationManager.Get<UniversityModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "University", key);
        }
        /// <summary>
        /// Adds a university and returns the echoed record.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<UniversityModel>> AddUniversity(UniversityModel model)
        {
            return await _integrationManager.Post<UniversityModel, UniversityModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "University", model);
        }
        /// <summary>
        /// Edit address uses model.UniversityCode as the record key, so the model must hold its
        /// code.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<UniversityModel>> EditUniversity(UniversityModel model, object key)
        {
            return await _integrationManager.Put<UniversityModel, UniversityModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "University", model, model.UniversityCode);
        }
        /// <summary>
        /// Deletes a university by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveUniversity(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "University", key);
        }
        /// <summary>
        /// Next university serial from University/GetNextSerialUniversity.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialUniversity()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "University/GetNextSerialUniversity");
        }


        /// <summary>
        /// Unpaged qualification list from Qualification/GetList.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<QualificationModel>>> GetQualificationList()
        {
            return await _integrationManager.Get<IList<QualificationModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Qualification/GetList");
        }
        /// <summary>
        /// Paged qualification search posted to Qualification/GetQualificationSearch.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<QualificationModel>>> Qualification_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<QualificationModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Qualification/GetQualificationSearch", search, true);
        }
        /// <summary>
        /// Reads one qualification by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<QualificationModel>> GetQualification(object key)
        {
            return await _integrationManager.Get<QualificationModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Qualification", key);
        }
        /// <summary>
        /// Adds a qualification and returns the echoed record.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<QualificationModel>> AddQualification(QualificationModel model)
        {
            return await _integrationManager.Post<QualificationModel, QualificationModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Qualification", model);
        }
        /// <summary>
        /// Edit address uses model.QualificationCode as the record key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<QualificationModel>> EditQualification(QualificationModel model, object key)
        {
            return await _integrationManager.Put<QualificationModel, QualificationModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Qualification", model, model.QualificationCode);
        }
        /// <summary>
        /// Deletes a qualification by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveQualification(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Qualification", key);
        }
        /// <summary>
        /// The route here is Qualification/GetNextSerial, shorter than the entity-named serial
        /// routes of the other tables. Any rename must match the server's route exactly.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialQualification()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Qualification/GetNextSerial");
        }

        /// <summary>
        /// Unpaged grade list from Grade/GetList.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<GradeModel>>> GetGradeList()
        {
            return await _integrationManager.Get<IList<GradeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Grade/GetList");
        }
        /// <summary>
        /// Paged grade search posted to Grade/GetGradeSearch.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<GradeModel>>> Grade_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<GradeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Grade/GetGradeSearch", search, true);
        }
        /// <summary>
        /// Reads one grade by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<GradeModel>> GetGrade(object key)
        {
            return await _integrationManager.Get<GradeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Grade", key);
        }
        /// <summary>
        /// Adds a grade and returns the echoed record.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<GradeModel>> AddGrade(GradeModel model)
        {
            return await _integrationManager.Post<GradeModel, GradeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Grade", model);
        }
        /// <summary>
        /// Edit address uses model.GradeCode as the record key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<GradeModel>> EditGrade(GradeModel model, object key)
        {
            return await _integrationManager.Put<GradeModel, GradeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Grade", model, model.GradeCode);
        }
        /// <summary>
        /// Deletes a grade by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveGrade(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Grade", key);
        }
        /// <summary>
        /// Next grade serial from Grade/GetNextSerialGrade.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialGrade()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "Grade/GetNextSerialGrade");
        }



        /// <summary>
        /// Insurance types use three different shapes. InsuranceTypeAPiListModel serves the unpaged
        /// list, InsuranceTypeAPiGridModel the paged search rows, and InsurerTypeAPiModel the
        /// single-record calls. A change to one shape does not carry over to the others.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<InsuranceTypeAPiListModel>>> GetInsuranceTypeList()
        {
            return await _integrationManager.Get<IList<InsuranceTypeAPiListModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "InsuranceType/GetList");
        }
        /// <summary>
        /// Unlike the other searches, this one posts its own InsuranceTypeAPiSearchModel rather
        /// than a QuickSearchModel, so any extra filter fields in that model reach
        /// InsuranceType/GetInsuranceTypeSearch.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<InsuranceTypeAPiGridModel>>> InsuranceType_Read(InsuranceTypeAPiSearchModel search)
        {
            return await _integrationManager.Post<InsuranceTypeAPiSearchModel, PagingResult<InsuranceTypeAPiGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "InsuranceType/GetInsuranceTypeSearch", search, true);
        }
        /// <summary>
        /// Reads one insurance type by key as an InsurerTypeAPiModel, the same type the add and
        /// edit calls send.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<InsurerTypeAPiModel>> GetInsuranceType(object key)
        {
            return await _integrationManager.Get<InsurerTypeAPiModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "InsuranceType", key);
        }
        /// <summary>
        /// Adds an insurance type and returns the InsurerTypeAPiModel sent back by the API.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<InsurerTypeAPiModel>> AddInsuranceType(InsurerTypeAPiModel model)
        {
            return await _integrationManager.Post<InsurerTypeAPiModel, InsurerTypeAPiModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "InsuranceType", model);
        }
        /// <summary>
        /// Edit address uses model.InsuranceCode as the record key; the property name differs from
        /// the entity name, so keep it in step with the model.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<InsurerTypeAPiModel>> EditInsuranceType(InsurerTypeAPiModel model, object key)
        {
            return await _integrationManager.Put<InsurerTypeAPiModel, InsurerTypeAPiModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "InsuranceType", model, model.InsuranceCode);
        }
        /// <summary>
        /// Deletes an insurance type by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveInsuranceType(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "InsuranceType", key);
        }
        /// <summary>
        /// Next insurance type serial from InsuranceType/GetNextSerialInsuranceType.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialInsuranceType()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "InsuranceType/GetNextSerialInsuranceType");
        }



        /// <summary>
        /// Vacation calculation methods also split their shapes. A list model serves GetList, a
        /// grid model the paged rows, and VacationCalculationMethodsModel the single-record calls.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<VacationCalculationMethodsListModel>>> GetVacationCalculationMethodsList()
        {
            return await _integrationManager.Get<IList<VacationCalculationMethodsListModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCalculationMethods/GetList");
        }
        /// <summary>
        /// Paged search takes a plain QuickSearchModel but returns grid rows, not full models.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<VacationCalculationMethodsGridModel>>> VacationCalculationMethods_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<VacationCalculationMethodsGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCalculationMethods/GetVacationCalculationMethodsSearch", search, true);
        }
        /// <summary>
        /// Reads one method by key as the full VacationCalculationMethodsModel.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<VacationCalculationMethodsModel>> GetVacationCalculationMethods(object key)
        {
            return await _integrationManager.Get<VacationCalculationMethodsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCalculationMethods", key);
        }
        /// <summary>
        /// Adds a method and returns the echoed full model.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<VacationCalculationMethodsModel>> AddVacationCalculationMethods(VacationCalculationMethodsModel model)
        {
            return await _integrationManager.Post<VacationCalculationMethodsModel, VacationCalculationMethodsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCalculationMethods", model);
        }
        /// <summary>
        /// Edit address uses model.VacationCalcCode as the record key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<VacationCalculationMethodsModel>> EditVacationCalculationMethods(VacationCalculationMethodsModel model, object key)
        {
            return await _integrationManager.Put<VacationCalculationMethodsModel, VacationCalculationMethodsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCalculationMethods", model, model.VacationCalcCode);
        }
        /// <summary>
        /// Deletes a method by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveVacationCalculationMethods(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCalculationMethods", key);
        }
        /// <summary>
        /// Next serial from VacationCalculationMethods/GetNextSerialVacationCalculationMethods.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialVacationCalculationMethods()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "VacationCalculationMethods/GetNextSerialVacationCalculationMethods");
        }


        /// <summary>
        /// Time schedule types follow the same split: a list model for GetList, a grid model for
        /// search rows, and TimeScheduleTypeModel for single records.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<TimeScheduleTypeListModel>>> GetTimeScheduleTypeList()
        {
            return await _integrationManager.Get<IList<TimeScheduleTypeListModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "TimeScheduleType/GetList");
        }
        /// <summary>
        /// Paged search posted to TimeScheduleType/GetTimeScheduleTypeSearch, returning grid rows.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<PagingResult<TimeScheduleTypeGridModel>>> TimeScheduleType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<TimeScheduleTypeGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "TimeScheduleType/GetTimeScheduleTypeSearch", search, true);
        }
        /// <summary>
        /// Reads one time schedule type by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<TimeScheduleTypeModel>> GetTimeScheduleType(object key)
        {
            return await _integrationManager.Get<TimeScheduleTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "TimeScheduleType", key);
        }
        /// <summary>
        /// Adds a time schedule type and returns the echoed record.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<TimeScheduleTypeModel>> AddTimeScheduleType(TimeScheduleTypeModel model)
        {
            return await _integrationManager.Post<TimeScheduleTypeModel, TimeScheduleTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "TimeScheduleType", model);
        }
        /// <summary>
        /// Edit address uses model.TimeScheduleTypeCode as the record key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<TimeScheduleTypeModel>> EditTimeScheduleType(TimeScheduleTypeModel model, object key)
        {
            return await _integrationManager.Put<TimeScheduleTypeModel, TimeScheduleTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "TimeScheduleType", model, model.TimeScheduleTypeCode);
        }
        /// <summary>
        /// Deletes a time schedule type by key.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveTimeScheduleType(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "TimeScheduleType", key);
        }
        /// <summary>
        /// Next serial from TimeScheduleType/GetNextSerialTimeScheduleType.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialTimeScheduleType()
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "TimeScheduleType/GetNextSerialTimeScheduleType");
        }




        /// <summary>
        /// Read-only lookup from the HRCommon controller rather than an entity route. It has no
        /// add, edit or remove counterpart here, and it returns generic Models.Base.LookupModel
        /// items.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<Models.Base.LookupModel>>> GetMainGrade()
        {
            return await _integrationManager.Get<IList<Models.Base.LookupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "HRCommon/GetMainGrade");
        }


        /// <summary>
        /// Read-only HRCommon list of education types, returned as EducationTypeModel items rather
        /// than generic lookups.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<EducationTypeModel>>> GetEducationTypeList()
        {
            return await _integrationManager.Get<IList<EducationTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "HRCommon/GetEducationTypeList");
        }




        /// <summary>
        /// Read-only HRCommon gender lookup. The element type is written unqualified as
        /// LookupModel, so which LookupModel it binds to depends on the namespaces imported at the
        /// top of this file.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<LookupModel>>> GetGender()
        {
            return await _integrationManager.Get<IList<LookupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalApi), "HRCommon/GetGender");
        }

    }
}
