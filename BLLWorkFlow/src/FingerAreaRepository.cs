/*
 * Keeps geofence-style "finger areas", their boundary points, their project details and their
 * employee assignments in the WorkFlow database, through one Entity Framework context that each
 * instance creates and owns. Reads either map whole entities to models with AutoMapper or project
 * only a few columns in SQL. Each write method sets the inherited OperationResult field from
 * SaveChanges, or to -1 when validation rejects the input. Delete also queries a separate branch
 * database with Dapper before it removes anything. Call Dispose when done with an instance so the
 * context is released.
 */
#region Using

using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Dapper;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;

#endregion

namespace BLL.WorkFlow
{
    /// <summary>
    /// Every method works on the single _dbContext, so entities tracked by one call stay tracked
    /// for later calls on the same instance.
    /// </summary>
    public class FingerAreaRepository : BaseRepository, IRepository<FingerAreaModel, int>
    {
        #region Properties
        /// <summary>
        /// Set by Dispose(bool) so that later calls do nothing.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Created in the constructor from the same connection string given to the base class, and
        /// disposed only through Dispose.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;
        #endregion



        #region Constructor

        public FingerAreaRepository(string connectionString, Models.Base.Languages languageId) : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion

        #region Destructor/Dispose

        /// <summary>
        /// Standard dispose pattern: disposing is true only when the call comes from the public
        /// Dispose, and only then is the managed context released.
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
            // Set outside the inner check, so a call with disposing false also marks the object as
            // disposed.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Functions

        /// <summary>
        /// Has two modes. Advanced search applies the exact-match filters and the status filter.
        /// Quick search applies only ApplayQuickSearch, and only when its text is non-empty. A
        /// quick search with empty text therefore returns every area. Boundary points are
        /// eager-loaded before mapping.
        /// </summary>
        public List<FingerAreaModel> GetAll(FingerAreaProjectsSerchModel searchModel)
        {
            var items = _dbContext.FingerAreas.Include(x => x.FingerAreaPoints).AsQueryable();
            var emp = items.ToList();

            if (!searchModel.IsQuickSearch)
            {
                // Both sides are lower-cased, so "north" matches "North" whatever the column
                // collation. AreaCode is compared as-is.
                items = items.WhereIf(!string.IsNullOrEmpty(searchModel.SrchArabicName), x => x.Arabic_Name.ToLower() == searchModel.SrchArabicName.ToLower())
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchName), x => x.Name.ToLower() == searchModel.SrchName.ToLower())
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchAreaCode), x => x.AreaCode == searchModel.SrchAreaCode);

                // Status 1 keeps visible areas and 2 keeps hidden ones. Any other value, such as
                // 0, leaves visibility unfiltered.
                items = items.WhereIf(searchModel.Status == 1, x => x.IsVisible);
                items = items.WhereIf(searchModel.Status == 2, x => x.IsVisible == false);
            }
            else
            {
                if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
                {
                    items = ApplayQuickSearch(searchModel, items);
                }
            }
          
            // The query runs here, after all filters have been composed on the IQueryable.
            return Mapper.Map<List<FingerArea>, List<FingerAreaModel>>(items.ToList());
        }


        /// <summary>
        /// Matches a substring of either name, but the area code only exactly. For example, "12"
        /// finds the name "Zone 12" but matches the code only when the code is exactly "12".
        /// </summary>
        private IQueryable<FingerArea> ApplayQuickSearch(FingerAreaProjectsSerchModel search, IQueryable<FingerArea> fingerAreaProjects)
        {
            fingerAreaProjects = fingerAreaProjects
                .Where(p =>
                  p.Arabic_Name.Contains(search.SrchQuickSearch)
                  || p.Name.Contains(search.SrchQuickSearch)
                  || p.AreaCode == search.SrchQuickSearch
                );
            return fingerAreaProjects;
        }

        /// <summary>
        /// Returns every area with its points, with no visibility filter.
        /// </summary>
        public List<FingerAreaModel> GetAll()
        {
            return Mapper.Map<List<FingerArea>, List<FingerAreaModel>>(_dbContext.FingerAreas.Include(x => x.FingerAreaPoints).ToList());
        }

        /// <summary>
        /// Visible areas only. The points are not included in the query.
        /// </summary>
        public List<FingerAreaModel> GetAllActiveArea()
        {
            var fingerAreaProject = _dbContext.FingerAreas.Where(x => x.IsVisible).ToList();

            return Mapper.Map<List<FingerArea>, List<FingerAreaModel>>(fingerAreaProject);
        }

        /// <summary>
        /// The filter runs in SQL, and the label is built in memory as AreaCode, a space, then
        /// ShortName, e.g. "A1 North".
        /// </summary>
        public List<FingerAreaCodeAndShortNameModel> GetAllActiveAreaForLists()
        {
            var fingerAreaProject = _dbContext.FingerAreas.Where(x => x.IsVisible).ToList();

            return fingerAreaProject.Select(p => new FingerAreaCodeAndShortNameModel
            {
                FingerAreaCode = p.FingerAreaCode,
                Name = p.AreaCode+ " "+ p.ShortName
            }).ToList();
        }

        /// <summary>
        /// Collapses runs of spaces into one and trims the ends, e.g. "  a   b " becomes "a b".
        /// Only the space character is split on, and null or empty input gives an empty string.
        /// </summary>
        private string RemoveWhitespace(string name)
        {
          
            if (string.IsNullOrEmpty(name))
                return string.Empty;

            return string.Join(" ", name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }


        /// <summary>
        /// The employee's area codes stay an unexecuted query, so the lookup runs as one SQL
        /// statement. Every linked area is returned, whatever its IsVisible value.
        /// </summary>
        public List<FingerAreaModel> GetAllActiveAreabyEmployeecode( int employeeCode)
        {
            var fingerAreaEmployee = _dbContext.FingerAreaEmployees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.FingerAreaCode);

            var fingerAreaProject = _dbContext.FingerAreas.Where(x => fingerAreaEmployee.Contains(x.FingerAreaCode)).ToList();
            return Mapper.Map<List<FingerArea>, List<FingerAreaModel>>(fingerAreaProject);
        }
        /// <summary>
        /// Projected in SQL, so only the three set fields are filled. Names get the code and a
        /// hyphen as a prefix, e.g. "A1-North".
        /// </summary>
        public List<FingerAreaModel> GetAllActiveAreaWithCode()
        {
            var fingerAreaProject = _dbContext.FingerAreas.Where(x => x.IsVisible).Select(x => new
            FingerAreaModel
            {
                FingerAreaCode = x.FingerAreaCode,
                Arabic_Name = x.AreaCode + "-" + x.Arabic_Name,
                Name = x.AreaCode + "-" + x.Name
            }).ToList();
            return fingerAreaProject;
        }

        public List<EmployeeModel> GetEmployeesIdZInAreaByFingerAreaId(int id)
        {
            var fingerAreaEmployees = _dbContext.FingerAreaEmployees.Where(p => p.FingerAreaCode == id);

            var emps = _dbContext.Employees.AsQueryable();


            // Joins the area's assignment rows to employees. Distinct drops repeats when the same
            // employee is linked to the area more than once.
            var employees = fingerAreaEmployees.Join(emps, fingerAreaEmployee => fingerAreaEmployee.EmployeeCode, employee => employee.EmployeeCode,
             (fingerAreaEmployee, employee) => new EmployeeModel
             {
                 EmployeeCode = fingerAreaEmployee.EmployeeCode,
                 Arabic_Name = employee.Arabic_Name,
                 Name = employee.Name

             })
                       .Distinct().ToList();
            return employees;


        }
        /// <summary>
        /// Single throws when no area, or more than one, has this code. Points and project details
        /// are eager-loaded.
        /// </summary>
        public FingerAreaModel GetById(int id)
        {
            return Mapper.Map<FingerArea, FingerAreaModel>(_dbContext.FingerAreas.Include(p => p.FingerAreaPoints).Include(p => p.FingerAreaProjectDetails)
                .Single(p => p.FingerAreaCode == id));
        }



        /// <summary>
        /// Same lookup as GetById, but without loading child collections.
        /// </summary>
        public FingerAreaModel GetFingerArea(int id)
        {
            return Mapper.Map<FingerArea, FingerAreaModel>(_dbContext.FingerAreas
                .Single(p => p.FingerAreaCode == id));
        }
        public void UpdateAreaConditions(int id, string areaConditions)
        {
            var fingerArea = _dbContext.FingerAreas
                .Single(p => p.FingerAreaCode == id);
            fingerArea.AreaConditions = areaConditions;
            // Marking the whole entry Modified makes SaveChanges write every column, not just
            // AreaConditions.
            _dbContext.Entry(fingerArea).State = EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Returns the new area's code, read after SaveChanges so that a store-generated key is
        /// filled in. A rejected model returns 0 and sets OperationResult to -1.
        /// </summary>
        public int Add(FingerAreaModel model)
        {

            // A null list, an empty list or fewer than three points are all rejected. For example,
            // two points give -1 and nothing is saved.
            if (model.FingerAreaPoints == null || !model.FingerAreaPoints.Any() || model.FingerAreaPoints.Count < 3)
            {
                OperationResult = -1;
                return 0;
            }

            var fingerArea = Mapper.Map<FingerAreaModel, FingerArea>(model);
            // The points are added explicitly as well as through the area's navigation collection,
            // so both end up in the insert.
            _dbContext.FingerAreaPoints.AddRange(fingerArea.FingerAreaPoints);
            _dbContext.FingerAreas.Add(fingerArea);
            OperationResult = _dbContext.SaveChanges();
            return fingerArea.FingerAreaCode;
        }
        /// <summary>
        /// Validation covers the whole batch first, so one model with fewer than three points means
        /// nothing is added. An empty list passes validation and SaveChanges returns 0.
        /// </summary>
        public int AddList(List<FingerAreaModel> models)
        {
            if (models == null || models.Any(model => model.FingerAreaPoints == null || model.FingerAreaPoints.Count < 3))
            {
                OperationResult = -1;
                return 0;
            }
            foreach (var model in models)
            {
                var fingerArea = Mapper.Map<FingerAreaModel, FingerArea>(model);
                _dbContext.FingerAreaPoints.AddRange(fingerArea.FingerAreaPoints);
                _dbContext.FingerAreaProjectDetails.AddRange(fingerArea.FingerAreaProjectDetails);
                _dbContext.FingerAreas.Add(fingerArea);
            }

            OperationResult = _dbContext.SaveChanges();

            // Returns the number of rows written across areas, points and project details, not the
            // number of areas.
            return OperationResult;
        }

        /// <summary>
        /// Replaces the area's points and project details wholesale and removes the listed employee
        /// assignments, all in one SaveChanges. A model with fewer than three points sets -1 and
        /// changes nothing.
        /// </summary>
        public void Edit(FingerAreaModel model)
        {

            if (model.FingerAreaPoints == null || !model.FingerAreaPoints.Any() || model.FingerAreaPoints.Count < 3)
            {
                OperationResult = -1;
                return;
            }
            if (model.ListRemovedEmployeesFromArea != null)
            {
                // The removed-employee list is translated into an IN filter restricted to this
                // area.
                var removedEmployeesFromArea = _dbContext.FingerAreaEmployees.Where(p => p.FingerAreaCode == model.FingerAreaCode && model.ListRemovedEmployeesFromArea.Contains(p.EmployeeCode)).ToList();
                _dbContext.FingerAreaEmployees.RemoveRange(removedEmployeesFromArea);
            }

            var fingerArea = _dbContext.FingerAreas.Include(p => p.FingerAreaProjectDetails).Include(p => p.FingerAreaPoints)
                .Single(p => p.FingerAreaCode == model.FingerAreaCode);

            // The stored creator and creation date are copied into the model first, so the
            // SetValues call below keeps them rather than taking whatever the model carries.
            model.CreatedBy = fingerArea.CreatedBy;
            model.CreationDate = fingerArea.CreationDate;

            // SetValues copies same-named scalar properties from the model onto the tracked
            // entity.
            _dbContext.Entry(fingerArea).CurrentValues.SetValues(model);


            _dbContext.FingerAreaPoints.RemoveRange(fingerArea.FingerAreaPoints);


            var fingerAreaPoints = Mapper.Map<IEnumerable<FingerAreaPointModel>, IEnumerable<FingerAreaPoint>>(model.FingerAreaPoints);
            // The new points are bound to this area's code before insertion.
            fingerAreaPoints.ToList().ForEach(p => p.FingerAreaCode = model.FingerAreaCode.GetValueOrDefault());
            _dbContext.FingerAreaPoints.AddRange(fingerAreaPoints);

            // All existing project details are deleted, and the model's list, if any, is inserted
            // in their place.
            if (fingerArea.FingerAreaProjectDetails.Count > 0)
            {
                _dbContext.FingerAreaProjectDetails.RemoveRange(fingerArea.FingerAreaProjectDetails);
            }

            if(model.FingerAreaProjectDetails != null)
            {
                var fingerAreaProjDetails = Mapper.Map<IEnumerable<FingerAreaProjectDetailModel>, IEnumerable<FingerAreaProjectDetail>>(model.FingerAreaProjectDetails);
                _dbContext.FingerAreaProjectDetails.AddRange(fingerAreaProjDetails);
            }
            

            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
            // SaveChanges returns 0 when nothing changed, so a no-op edit is still reported as
            // success.
            if (OperationResult == 0) OperationResult = 1;

        }


        /// <summary>
        /// Single throws if the area does not exist. The log check below runs before any removal,
        /// so an area with check-point logs stays untouched.
        /// </summary>
        public void Delete(int id)
        {
            var fingerArea = _dbContext.FingerAreas.Include(p => p.FingerAreaPoints).Include(p => p.FingerAreaEmployees).Include(p => p.FingerAreaProjectDetails)
                .Single(p => p.FingerAreaCode == id);
            // The logs live in the branch database reached through
            // AppBranchProperties.BranchAppConnection, not in the WorkFlow context.
            using (var connection = new SqlConnection(AppBranchProperties.BranchAppConnection))
            {
                const string query = @"SELECT * FROM FingerAreaCheckPointLogs WHERE FingerAreaCode = @FingerAreaCode";
                var result = connection.Query<FingerAreaCheckPointLogModel>(query, new
                {
                    FingerAreaCode = id
                }).ToList();
                // Any log row for the area aborts the delete with a resource message.
                if (result.Any()) throw new CustomAttributeFormatException(AttendanceRes.MsgCantRemoveFingerAreaHadFingerLogs);
            }

            // Child rows are removed alongside the area itself. Everything is committed by the
            // single SaveChanges below.
            _dbContext.FingerAreaProjectDetails.RemoveRange(fingerArea.FingerAreaProjectDetails);

            _dbContext.FingerAreaEmployees.RemoveRange(fingerArea.FingerAreaEmployees);
            _dbContext.FingerAreaPoints.RemoveRange(fingerArea.FingerAreaPoints);

            _dbContext.FingerAreas.Remove(fingerArea);
            OperationResult = _dbContext.SaveChanges();

        }


        /// <summary>
        /// Takes the area code from the first item and applies it to the whole list, so an empty
        /// list throws at index 0. Existing rows for these employees in that area are deleted
        /// before the list is inserted, so saving an existing pair again does not duplicate it.
        /// </summary>
        public void SaveFingerAreaForEmployeeLst(List<FingerAreaEmployeeModel> fingerAreaEmployeeLst)
        {
            var empCodes = fingerAreaEmployeeLst.Select(x => x.EmployeeCode).ToList();
            var fingerAreaCode = fingerAreaEmployeeLst[0].FingerAreaCode;
            var fingerAreaEmployee = _dbContext.FingerAreaEmployees.Where(p => p.FingerAreaCode == fingerAreaCode && empCodes.Contains(p.EmployeeCode));

            _dbContext.FingerAreaEmployees.RemoveRange(fingerAreaEmployee);

            var fingerAreaEmployeeMapped = Mapper.Map<List<FingerAreaEmployeeModel>, List<FingerAreaEmployee>>(fingerAreaEmployeeLst);
            _dbContext.FingerAreaEmployees.AddRange(fingerAreaEmployeeMapped);


            OperationResult = _dbContext.SaveChanges();

        }

        public int GetLastSerialNo()
        {
            // The cast to int? makes an empty table yield null, which becomes 1. For serials 3 and
            // 7 the result is 7, and a table whose highest serial is 1 also gives 1.
            return _dbContext.FingerAreas.Select(x => (int?)x.SerialNo).OrderByDescending(x => x).FirstOrDefault() ?? 1;
        }


        public List<EmployeeModel> GetEmployeesFiltere(int id)
        {
            var fingerAreaEmployees = _dbContext.FingerAreaEmployees.Where(p => p.FingerAreaCode == id);

            var emps = _dbContext.Employees.AsQueryable();


            var employees = fingerAreaEmployees.Join(emps, fingerAreaEmployee => fingerAreaEmployee.EmployeeCode, employee => employee.EmployeeCode,
                 (fingerAreaEmployee, employee) => new EmployeeModel
                 {
                     EmployeeCode = fingerAreaEmployee.EmployeeCode,
                     Arabic_Name = employee.Arabic_Name,
                     Name=employee.Name

                 })
                           .Distinct().ToList();
            return employees;
        }

        /// <summary>
        /// SrchFingerAreaStatus 2 keeps only employees with no area assignment. Status 1 loads the
        /// assigned codes but does not filter on them. Null department, division or location values
        /// skip those filters, and labels read as "code - name".
        /// </summary>
        public List<EmployeeModel> GetEmployeesFilteres(EmployeeSearchModel employeeSearch, string country)
        {
            var empIds = new List<int>();
            if (employeeSearch.SrchFingerAreaStatus > 0)
            {
                empIds = _dbContext.FingerAreaEmployees.Select(p => p.EmployeeCode).ToList();
            }
            List<int> statusList;
            // Active HR status codes come from the HRStatus table, read with Dapper over the
            // context's own connection string.
            using (IDbConnection hrSystem = new SqlConnection(_dbContext.Database.Connection.ConnectionString))
            {
                const string query = @"SELECT HRStatusCode from HRStatus where HRActive=1";
                statusList = hrSystem.Query<int>(query, new
                {

                }).ToList();
            }
            // When country is "EG", activity is judged by Active == 1. Otherwise it is judged by
            // whether HRStatusCode is in the active status list.
            var employees = _dbContext.Employees.Where(p => (country == "EG" ? p.Active == 1 : statusList.Contains(p.HRStatusCode.Value)))
                .WhereIf(employeeSearch.SrchFingerAreaStatus == 2, p => !empIds.Contains(p.EmployeeCode))
                .WhereIf(employeeSearch.EmpCode != null, p => p.EmployeeCode == (employeeSearch.EmpCode))
                .WhereIf(employeeSearch.SrchSectionCodeLst != null && employeeSearch.SrchSectionCodeLst.Count > 0, p => employeeSearch.SrchSectionCodeLst.Contains(p.SectionCode))
                .Where(p => employeeSearch.SrchDepartmentCode == null || p.DepartmentCode == employeeSearch.SrchDepartmentCode)
                .Where(p => employeeSearch.SrchDivisionCode == null || p.DivisionCode == employeeSearch.SrchDivisionCode)
                .Where(p => employeeSearch.SrchLocationCode == null || p.LocationCode == employeeSearch.SrchLocationCode).Select(s => new EmployeeModel()
                {

                    EmployeeCode = s.EmployeeCode,
                    Name = s.EmployeeCode + " - " + s.Name,
                    Arabic_Name = s.EmployeeCode + " - " + s.Arabic_Name,
                    PositionCode = s.PositionCode,
                    SectionCode = s.SectionCode
                }
                );

            return employees.ToList();
        }

        /// <summary>
        /// Picks the candidate employee codes first, then applies the organisational filters. Each
        /// returned employee also carries the distinct codes of every area it is assigned to.
        /// </summary>
        public List<EmployeeFingerAreaModel> GetEmployeesFilteresForEdit(EmployeeSearchModel employeeSearch)
        {

            var employeeIds = new List<int>();
            // With status, area and employee all set, this only confirms that the employee is in
            // that area. If not, an empty list is returned at once.
            if (employeeSearch.SrchFingerAreaStatus > 0 && employeeSearch.SchFingerArea != null && employeeSearch.EmpCode != null)
            {
                employeeIds = _dbContext.FingerAreaEmployees.Where(p => p.FingerAreaCode == employeeSearch.SchFingerArea.Value).Where(p => p.EmployeeCode == employeeSearch.EmpCode.Value).Select(p => p.EmployeeCode).ToList();
                if (!employeeIds.Any()) return new List<EmployeeFingerAreaModel>();
            }
            else if (employeeSearch.EmpCode != null)
            {
                employeeIds = _dbContext.FingerAreaEmployees.Where(p => p.EmployeeCode == employeeSearch.EmpCode.Value).Select(p => p.EmployeeCode).ToList();
                if (!employeeIds.Any()) return new List<EmployeeFingerAreaModel>();
            }
            else
            {

                if (employeeSearch.SrchFingerAreaStatus > 0 && employeeSearch.SchFingerArea != null)
                {
                    employeeIds = _dbContext.FingerAreaEmployees.Where(p => p.FingerAreaCode == employeeSearch.SchFingerArea.Value).Select(p => p.EmployeeCode).ToList();
                    if (!employeeIds.Any()) return new List<EmployeeFingerAreaModel>();
                }
                else employeeIds = _dbContext.FingerAreaEmployees.Select(p => p.EmployeeCode).ToList();
            }


            var employees = _dbContext.Employees.WhereIf(employeeIds.Count != 0, p => employeeIds.Contains(p.EmployeeCode))
                .WhereIf(employeeSearch.SrchSectionCodeLst != null && employeeSearch.SrchSectionCodeLst.Count > 0, p => employeeSearch.SrchSectionCodeLst.Contains(p.SectionCode))
                .Where(p => employeeSearch.SrchDepartmentCode == null || p.DepartmentCode == employeeSearch.SrchDepartmentCode)
                .Where(p => employeeSearch.SrchDivisionCode == null || p.DivisionCode == employeeSearch.SrchDivisionCode)
            .Where(p => employeeSearch.SrchLocationCode == null || p.LocationCode == employeeSearch.SrchLocationCode)
                .Select(s => new EmployeeFingerAreaModel()
                {
                    EmployeeCode = s.EmployeeCode,
                    Name = s.EmployeeCode + " - " + s.Name,
                    Arabic_Name = s.EmployeeCode + " - " + s.Arabic_Name,
                    PositionCode = s.PositionCode,
                    SectionCode = s.SectionCode,
                    FingerAreaCodes = _dbContext.FingerAreaEmployees
                        .Where(x => x.EmployeeCode == s.EmployeeCode)
                        .Select(x => x.FingerAreaCode)
                        .Distinct()
                        .ToList()
                }
                );

            return employees.ToList();
        }




        public List<FingerAreaModel> GetAllActiveAreaSelected(List<string> fingerAreaCodesArray)
        {
            // Only the first string is read: quotes are stripped and it is split on commas, so
            // ["\"3,5\""] becomes [3, 5]. A non-numeric piece makes int.Parse throw, and an empty
            // list throws at index 0.
            var selectedFingerAreasLst = fingerAreaCodesArray != null ? fingerAreaCodesArray[0].Replace("\"", "").Split(',').Select(int.Parse).ToList() : new List<int>();
            if (selectedFingerAreasLst.Count() > 0)
            {
                var fingerAreaProject = _dbContext.FingerAreas.Where(y => selectedFingerAreasLst.Contains(y.FingerAreaCode)).ToList();
                return Mapper.Map<List<FingerArea>, List<FingerAreaModel>>(fingerAreaProject);
            }
            else
                return new List<FingerAreaModel>();

        }

        /// <summary>
        /// For each employee, all current assignments are deleted and one row is added per listed
        /// area. A null FingerAreaCodes leaves that employee with none.
        /// </summary>
        public void EditFingerAreaForEmployeeLst(List<FingerAreaEmployeesPostModel> fingerAreaEmployeeLst)
        {
            foreach (var item in fingerAreaEmployeeLst)
            {
                var fingerAreaEmployee = _dbContext.FingerAreaEmployees.Where(p => p.EmployeeCode == item.EmployeeCode);

                _dbContext.FingerAreaEmployees.RemoveRange(fingerAreaEmployee);


                if (item.FingerAreaCodes != null)
                {
                    foreach (var fingerAreaCode in item.FingerAreaCodes)
                    {
                        var newfingerArea = new FingerAreaEmployee();
                        newfingerArea.EmployeeCode = item.EmployeeCode;
                        newfingerArea.FingerAreaCode = fingerAreaCode;
                        _dbContext.FingerAreaEmployees.Add(newfingerArea);

                    }
                }


            }



            // A single SaveChanges commits the deletes and inserts for every employee together.
            OperationResult = _dbContext.SaveChanges();
        }


        #endregion
    }
}
