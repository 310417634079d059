using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The employees nominated for sections (EmployeeCandidacy).
    /// </summary>
    public class EmployeeCandidacyRepository : BaseRepository
    {
        public EmployeeCandidacyRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The nomination with its employee's and section's names in the site's language, as the
        /// candidacy details report lists it; empty when there is none.
        /// </summary>
        public List<EmployeeCandidacyModel> GetEmployeeCandidacyDetails(int employeeCandidacyCode)
        {
            return Query("c.[EmployeeCandidacyCode] = @EmployeeCandidacyCode", new Dictionary<string, object> { { "EmployeeCandidacyCode", employeeCandidacyCode } });
        }

        /// <summary>
        /// The nominations of the round and section (all when not given), one page, by employee name.
        /// </summary>
        public PagingResult<EmployeeCandidacyModel> GetEmployeeCandidacyDetails(int? candidacySetupCode, string sectionCode, PagingRequest pagingRequest)
        {
            return Query("(@CandidacySetupCode IS NULL OR c.[CandidacySetupCode] = @CandidacySetupCode) AND (@SectionCode IS NULL OR c.[SectionCode] = @SectionCode)",
                    new Dictionary<string, object> { { "CandidacySetupCode", candidacySetupCode }, { "SectionCode", string.IsNullOrEmpty(sectionCode) ? null : sectionCode } })
                .AsQueryable().ToPagingResult(pagingRequest);
        }

        public EmployeeCandidacyModel GetById(int employeeCandidacyCode)
        {
            return Query("c.[EmployeeCandidacyCode] = @EmployeeCandidacyCode", new Dictionary<string, object> { { "EmployeeCandidacyCode", employeeCandidacyCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// The degrees the nominee was given on the quality standards; none without a nominee.
        /// </summary>
        public List<EmployeeCandidacyQualityModel> GetEmployeeCandidacyQuality(int? employeeCandidacyCode)
        {
            if (!employeeCandidacyCode.HasValue)
            {
                return new List<EmployeeCandidacyQualityModel>();
            }
            return DapperDataLayer.Query<EmployeeCandidacyQualityModel>(ConnectionString,
                    "SELECT q.[EmployeeCandidacyCode] AS [EmployeeCandidacyID], q.[QualityStandardCode], s." + (LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]") + " AS [QualityStandardName], q.[Degree] " +
                    "FROM [dbo].[EmployeeCandidacyQuality] q INNER JOIN [dbo].[QualityStandard] s ON s.[QualityStandardCode] = q.[QualityStandardCode] " +
                    "WHERE q.[EmployeeCandidacyCode] = @EmployeeCandidacyCode ORDER BY q.[QualityStandardCode]",
                    new Dictionary<string, object> { { "EmployeeCandidacyCode", employeeCandidacyCode.Value } })
                .ToList();
        }

        /// <summary>
        /// Whether nominations of the round have closed (its ToDate has passed, or there is no
        /// such round); candidacyTypeCode is the round's type.
        /// </summary>
        public bool CheckCandidacySetupIsExpired(int candidacySetupCode, out int candidacyTypeCode)
        {
            CandidacySetupModel setup = new CandidacySetupRepository(ConnectionString, LanguageId).GetById(candidacySetupCode);
            candidacyTypeCode = setup?.CandidacyTypeCode ?? 0;
            return setup == null || setup.ToDate.Date < DateTime.Today;
        }

        /// <summary>
        /// Nominates the employee and returns the nomination's id. OperationResult is -1 when the
        /// employee is nominated in the round already, -2 when the section has its nominee in the
        /// round; nothing is saved then.
        /// </summary>
        public int Add(EmployeeCandidacyModel model)
        {
            OperationResult = Validate(model);
            if (OperationResult < 0)
            {
                return 0;
            }
            int id = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[EmployeeCandidacy] ([EmployeeCode], [SectionCode], [CandidacySetupCode]) VALUES (@EmployeeCode, @SectionCode, @CandidacySetupCode); " +
                "SELECT CAST(SCOPE_IDENTITY() AS int)", Parameters(model));
            OperationResult = id > 0 ? 1 : 0;
            return id;
        }

        public void Edit(EmployeeCandidacyModel model)
        {
            OperationResult = Validate(model);
            if (OperationResult < 0)
            {
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[EmployeeCandidacy] SET [EmployeeCode] = @EmployeeCode, [SectionCode] = @SectionCode, [CandidacySetupCode] = @CandidacySetupCode " +
                "WHERE [EmployeeCandidacyCode] = @EmployeeCandidacyCode", Parameters(model));
        }

        public void Delete(int employeeCandidacyCode)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[EmployeeCandidacyQuality] WHERE [EmployeeCandidacyCode] = @EmployeeCandidacyCode; " +
                "DELETE FROM [dbo].[EmployeeCandidacy] WHERE [EmployeeCandidacyCode] = @EmployeeCandidacyCode",
                new Dictionary<string, object> { { "EmployeeCandidacyCode", employeeCandidacyCode } });
        }

        /// <summary>
        /// The employees that may be nominated in the round: the active employees of the search's
        /// sections (the section given, else the search's), of its location and of the user's
        /// employees when listed, not yet nominated in the round. The candidacy type and the country
        /// are taken for callers that pass them; the data read do not depend on them.
        /// </summary>
        public List<Models.Personal.EmployeeModel> GetEmployeeForCandidacy(Models.Personal.EmployeeSearch search, CandidacyTypeModel candidacyType, int candidacySetupCode, string sectionCode, string country)
        {
            List<string> sections = !string.IsNullOrEmpty(sectionCode) ? new List<string> { sectionCode } : (search.SectionCode ?? new List<string>());
            return DapperDataLayer.Query<Models.Personal.EmployeeModel>(ConnectionString,
                    "SELECT e.[EmployeeCode], e.[Name], e.[Arabic_Name], e.[SectionCode], e.[DepartmentCode], e.[DivisionCode] FROM [dbo].[Employees] e " +
                    "WHERE e.[Active] = 1 AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode) AND e.[SectionCode] IN @SectionCodes " +
                    (search.UserEmployees?.Count > 0 ? "AND e.[EmployeeCode] IN @UserEmployees " : "") +
                    "AND NOT EXISTS (SELECT 1 FROM [dbo].[EmployeeCandidacy] c WHERE c.[EmployeeCode] = e.[EmployeeCode] AND c.[CandidacySetupCode] = @CandidacySetupCode) " +
                    "ORDER BY e.[EmployeeCode]",
                    new Dictionary<string, object>
                    {
                        { "LocationCode", (int?)search.LocationCode }, { "SectionCodes", sections.Count == 0 ? new List<string> { string.Empty } : sections },
                        { "UserEmployees", search.UserEmployees ?? new List<int>() }, { "CandidacySetupCode", candidacySetupCode }
                    })
                .ToList();
        }

        private int Validate(EmployeeCandidacyModel model)
        {
            var others = Query("c.[CandidacySetupCode] = @CandidacySetupCode", new Dictionary<string, object> { { "CandidacySetupCode", model.CandidacySetupCode } })
                .Where(p => p.EmployeeCandidacyID != model.EmployeeCandidacyID).ToList();
            if (others.Any(p => p.EmployeeCode == model.EmployeeCode))
            {
                return -1;
            }
            return others.Any(p => p.SectionCode == model.SectionCode) ? -2 : 1;
        }

        private List<EmployeeCandidacyModel> Query(string where, Dictionary<string, object> parameters)
        {
            string name = LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]";
            return DapperDataLayer.Query<EmployeeCandidacyModel>(ConnectionString,
                    "SELECT c.[EmployeeCandidacyCode] AS [EmployeeCandidacyID], c.[CandidacySetupCode], c.[EmployeeCode], e." + name + " AS [EmployeeName], " +
                    "c.[SectionCode], s." + name + " AS [SectionName] " +
                    "FROM [dbo].[EmployeeCandidacy] c INNER JOIN [dbo].[Employees] e ON e.[EmployeeCode] = c.[EmployeeCode] " +
                    "LEFT JOIN [dbo].[Sections] s ON s.[SectionCode] = c.[SectionCode] " +
                    "WHERE " + where + " ORDER BY e." + name, parameters)
                .ToList();
        }

        private static Dictionary<string, object> Parameters(EmployeeCandidacyModel model)
        {
            return new Dictionary<string, object>
            {
                { "EmployeeCandidacyCode", model.EmployeeCandidacyID },
                { "EmployeeCode", model.EmployeeCode },
                { "SectionCode", model.SectionCode },
                { "CandidacySetupCode", model.CandidacySetupCode }
            };
        }
    }
}
