/*
 * Keeps one employee filter per screen record (TypeCode plus ReferenceId), each code list stored
 * as a comma-separated string, and turns a filter into the codes of the active employees it
 * matches. ViewEmployeesFiltering reads the row and parses its strings into typed lists through
 * Split; GetEmployeesSearch parses the same strings and builds one SQL condition per non-empty
 * list. SaveEmployeesFilters replaces the row by a delete followed by an insert. The insert leaves
 * EmployeeConditions unset, so the matched codes are written onto the row by
 * UpdateEmployeeConditions after a save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The employee filters kept for a screen's record (table EmployeeFiltering, one row a type and
    /// reference): the locations, divisions, departments, sections, positions, levels and groups
    /// whose employees the record concerns, and the employees they give.
    /// </summary>
    public class EmployeeFilteringRepository : BaseRepository
    {
        /// <summary>
        /// Shared by the select in ViewEmployeesFiltering and the insert in SaveEmployeesFilters,
        /// whose VALUES list follows this column order; adding a column means changing both.
        /// </summary>
        private const string Columns = "[TypeCode], [ReferenceId], [LocationCodes], [DivisionCodes], [DepartmentCodes], [SectionCodes], [PositionCodes], [LevelCodes], [PositionGroupCodes], [SectionGroupCodes], [IsActive]";

        public EmployeeFilteringRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The filter kept for the record, its code lists filled from its codes; null when there is none.
        /// </summary>
        public EmployeeFilteringModel ViewEmployeesFiltering(int typeCode, int referenceId)
        {
            // Only the first row is taken if several share the type and reference;
            // EmployeeConditions is not among the columns read.
            EmployeeFilteringModel model = DapperDataLayer.Query<EmployeeFilteringModel>(ConnectionString,
                    "SELECT " + Columns + " FROM [dbo].[EmployeeFiltering] WHERE [TypeCode] = @TypeCode AND [ReferenceId] = @ReferenceId",
                    new Dictionary<string, object> { { "TypeCode", typeCode }, { "ReferenceId", referenceId } })
                .FirstOrDefault();
            // With no row, the code lists below are never filled, so callers must check for null
            // before reading them.
            if (model == null)
            {
                return null;
            }

            // Locations and levels are parsed as byte, so a code that is not a number or is above
            // 255 throws here.
            model.LocationCodeLst = Split(model.LocationCodes).Select(byte.Parse).ToList();
            model.DivisionCodeLst = Split(model.DivisionCodes);
            model.DepartmentCodeLst = Split(model.DepartmentCodes);
            model.SectionCodeLst = Split(model.SectionCodes);
            model.PositionCodeLst = Split(model.PositionCodes);
            model.LevelCodeLst = Split(model.LevelCodes).Select(byte.Parse).ToList();
            // Group codes are parsed as int; a non-numeric entry throws a FormatException.
            model.PositionGroupCodeLst = Split(model.PositionGroupCodes).Select(int.Parse).ToList();
            model.SectionGroupCodeLst = Split(model.SectionGroupCodes).Select(int.Parse).ToList();
            return model;
        }

        /// <summary>
        /// The active employees the filter gives, as their codes comma separated: those in every list
        /// of the filter that is not empty.
        /// </summary>
        public string GetEmployeesSearch(EmployeeFilteringModel model, string countryCode)
        {
            // The same strings are parsed again here, locations and levels as int rather than
            // byte.
            List<int> locations = Split(model.LocationCodes).Select(int.Parse).ToList();
            List<string> divisions = Split(model.DivisionCodes);
            List<string> departments = Split(model.DepartmentCodes);
            List<string> sections = Split(model.SectionCodes);
            List<string> positions = Split(model.PositionCodes);
            List<int> levels = Split(model.LevelCodes).Select(int.Parse).ToList();
            List<int> positionGroups = Split(model.PositionGroupCodes).Select(int.Parse).ToList();
            List<int> sectionGroups = Split(model.SectionGroupCodes).Select(int.Parse).ToList();

            var parameters = new Dictionary<string, object>();
            // Employees whose Active is null count as active.
            var conditions = new List<string> { "(e.[Active] IS NULL OR e.[Active] = 1)" };
            // Only a non-empty list adds its condition and parameter, so an empty list puts no
            // limit on that field; with every list empty, all active employees are returned.
            void Add<T>(string condition, string name, List<T> values)
            {
                if (values.Count > 0)
                {
                    conditions.Add(condition);
                    parameters.Add(name, values);
                }
            }
            // Conditions are joined with AND: an employee must match every list given. For
            // LocationCodes "1,2" and SectionCodes "S1", the query keeps active employees at
            // location 1 or 2 and in section S1.
            Add("e.[LocationCode] IN @Locations", "Locations", locations);
            Add("e.[DivisionCode] IN @Divisions", "Divisions", divisions);
            Add("e.[DepartmentCode] IN @Departments", "Departments", departments);
            Add("e.[SectionCode] IN @Sections", "Sections", sections);
            Add("e.[PositionCode] IN @Positions", "Positions", positions);
            Add("e.[LevelCode] IN @Levels", "Levels", levels);
            // A position group limits employees through the positions of that group, not through a
            // column on the employee.
            Add("e.[PositionCode] IN (SELECT [PositionCode] FROM [dbo].[Positions] WHERE [PositionGroupCode] IN @PositionGroups)", "PositionGroups", positionGroups);
            Add("e.[SectionCode] IN (SELECT [SectionCode] FROM [dbo].[Sections] WHERE [SectionGroupCode] IN @SectionGroups)", "SectionGroups", sectionGroups);

            List<int> employees = DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT e.[EmployeeCode] FROM [dbo].[Employees] e WHERE " + string.Join(" AND ", conditions) + " ORDER BY e.[EmployeeCode]",
                    parameters).ToList();
            // Codes come back in ascending order; no match gives an empty string.
            return string.Join(",", employees);
        }

        /// <summary>
        /// Keeps the filter for its record (model.TypeCode, model.ReferenceId), replacing the one kept
        /// before. OperationResult is the rows written.
        /// </summary>
        public void SaveEmployeesFilters(EmployeeFilteringModel model)
        {
            var parameters = new Dictionary<string, object>
            {
                { "TypeCode", model.TypeCode },
                { "ReferenceId", model.ReferenceId },
                { "LocationCodes", model.LocationCodes },
                { "DivisionCodes", model.DivisionCodes },
                { "DepartmentCodes", model.DepartmentCodes },
                { "SectionCodes", model.SectionCodes },
                { "PositionCodes", model.PositionCodes },
                { "LevelCodes", model.LevelCodes },
                { "PositionGroupCodes", model.PositionGroupCodes },
                { "SectionGroupCodes", model.SectionGroupCodes },
                { "IsActive", model.IsActive }
            };
            // The old row is removed first so that each record keeps one filter.
            DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[EmployeeFiltering] WHERE [TypeCode] = @TypeCode AND [ReferenceId] = @ReferenceId", parameters);
            // OperationResult counts only the inserted row; the delete's count is discarded.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[EmployeeFiltering] (" + Columns + ") VALUES (@TypeCode, @ReferenceId, @LocationCodes, @DivisionCodes, @DepartmentCodes, @SectionCodes, @PositionCodes, @LevelCodes, @PositionGroupCodes, @SectionGroupCodes, @IsActive)",
                parameters);
        }

        /// <summary>
        /// Keeps with the record's filter the employees it gives (their codes, comma separated).
        /// </summary>
        public void UpdateEmployeeConditions(int referenceId, string employeeConditions, int typeCode)
        {
            // Writes onto the row that SaveEmployeesFilters inserted; with no row for the type and
            // reference, nothing is written and OperationResult is 0.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[EmployeeFiltering] SET [EmployeeConditions] = @EmployeeConditions WHERE [TypeCode] = @TypeCode AND [ReferenceId] = @ReferenceId",
                new Dictionary<string, object> { { "EmployeeConditions", employeeConditions }, { "TypeCode", typeCode }, { "ReferenceId", referenceId } });
        }

        /// <summary>
        /// A null or empty string gives an empty list; entries are trimmed and blanks dropped, so "
        /// 3, ,5" gives "3" and "5".
        /// </summary>
        private static List<string> Split(string codes)
        {
            return (codes ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
        }
    }
}
