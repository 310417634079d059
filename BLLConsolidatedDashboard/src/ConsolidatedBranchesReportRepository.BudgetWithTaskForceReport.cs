/*
 * Builds a side-by-side staffing report that compares up to twenty branches over one shared list
 * of departments and sections. The single method first takes the department/section rows from the
 * first branch code. It then loads each selected branch and its budget records once. Finally it
 * walks every row and copies each branch's figures into the numbered set of properties that
 * matches the branch's position in the input list. Task-force codes found in a row's matched
 * records across all branches are pooled and then counted per selected branch, which gives the
 * TaskForceInCount figures.
 */
using BLL.Base;
using Models.ConsolidatedDashboard;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Languages = Models.Base.Languages;
using Models.Base;

namespace BLL.ConsolidatedDashboard
{
    public partial class ConsolidatedBranchesReportRepository : BaseRepository
    {
        /// <summary>
        /// Returns one BudgetWithTaskForceReportModel per department/section pair. branchCodesLst
        /// must hold at least one code, because element 0 is read unconditionally to choose the
        /// rows. Only the first twenty codes are used, and any further codes are ignored. The order
        /// of the list fixes the numbering: the code at index N-1 feeds every property ending in N,
        /// so reordering the input moves a branch's data to different properties of the result.
        /// </summary>
        public List<BudgetWithTaskForceReportModel> GetBudgetWithTaskForceReport(List<int> branchCodesLst)
        {
            // One repository instance serves all twenty lookups. It is built from the client
            // connection string, client code and LanguageId that this repository holds, so branch
            // details come from the same client source as the budget records loaded below.
            var branchReps = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);

            // Each slot starts as an empty BranchModel and an empty list, so every variable is
            // definitely assigned before use. A slot whose position exceeds the list length keeps
            // these initial values. The matching Count guards in the row loop keep such a slot
            // from being read. Slots 2 to 20 below follow the same pattern.
            var budget1Branch = new BranchModel();
            var budgetList1 = new List<BudgetWithTaskForceModel>();

            var budget2Branch = new BranchModel();
            var budgetList2 = new List<BudgetWithTaskForceModel>();

            var budget3Branch = new BranchModel();
            var budgetList3 = new List<BudgetWithTaskForceModel>();

            var budget4Branch = new BranchModel();
            var budgetList4 = new List<BudgetWithTaskForceModel>();

            var budget5Branch = new BranchModel();
            var budgetList5 = new List<BudgetWithTaskForceModel>();

            var budget6Branch = new BranchModel();
            var budgetList6 = new List<BudgetWithTaskForceModel>();

            var budget7Branch = new BranchModel();
            var budgetList7 = new List<BudgetWithTaskForceModel>();

            var budget8Branch = new BranchModel();
            var budgetList8 = new List<BudgetWithTaskForceModel>();

            var budget9Branch = new BranchModel();
            var budgetList9 = new List<BudgetWithTaskForceModel>();

            var budget10Branch = new BranchModel();
            var budgetList10 = new List<BudgetWithTaskForceModel>();

            var budget11Branch = new BranchModel();
            var budgetList11 = new List<BudgetWithTaskForceModel>();

            var budget12Branch = new BranchModel();
            var budgetList12 = new List<BudgetWithTaskForceModel>();

            var budget13Branch = new BranchModel();
            var budgetList13 = new List<BudgetWithTaskForceModel>();

            var budget14Branch = new BranchModel();
            var budgetList14 = new List<BudgetWithTaskForceModel>();

            var budget15Branch = new BranchModel();
            var budgetList15 = new List<BudgetWithTaskForceModel>();

            var budget16Branch = new BranchModel();
            var budgetList16 = new List<BudgetWithTaskForceModel>();

            var budget17Branch = new BranchModel();
            var budgetList17 = new List<BudgetWithTaskForceModel>();

            var budget18Branch = new BranchModel();
            var budgetList18 = new List<BudgetWithTaskForceModel>();

            var budget19Branch = new BranchModel();
            var budgetList19 = new List<BudgetWithTaskForceModel>();

            var budget20Branch = new BranchModel();
            var budgetList20 = new List<BudgetWithTaskForceModel>();

            // Rows come only from the central department sections of the first branch code. A
            // department or section that exists only in other selected branches gets no row, so
            // its records there are never matched below. With an empty list, this index throws
            // ArgumentOutOfRangeException before any other work is done.
            var departmentSection = GetCentralDepartmentSections(branchCodesLst[0]);
            // res holds the rows in the order GetCentralDepartmentSections returned them. All
            // branch figures are filled in later by changing these same objects in place, so the
            // list that is finally returned is this one.
            var res = new List<BudgetWithTaskForceReportModel>();
            // The number of sections decides the number of rows. If the first branch has no
            // sections, res stays empty and the later row loop does nothing, even though every
            // branch is still loaded.
            for (int i = 0; i < departmentSection.Count; i++)
            {
                // A row starts with only its department and section codes and names. These four
                // values are also the key used below to find each branch's matching budget record.
                var consolidatedBranchesModel = new BudgetWithTaskForceReportModel();
                consolidatedBranchesModel.DepartmentCode = departmentSection[i].DepartmentCode;
                consolidatedBranchesModel.DepartmentName = departmentSection[i].DepartmentName;
                consolidatedBranchesModel.SectionCode = departmentSection[i].SectionCode;
                consolidatedBranchesModel.SectionName = departmentSection[i].SectionName;
                res.Add(consolidatedBranchesModel);
            }

            // Branch lookups and budget loads happen here, once per branch, and not inside the row
            // loop. With R rows and B branches, this makes B budget calls instead of R×B. Each
            // guard "Count > k" admits the branch at index k, so a list of 3 codes fills slots 1,
            // 2 and 3 and leaves slots 4 to 20 at their initial values. Index 0 has already been
            // read above, so this first check holds whenever execution reaches it.
            if (branchCodesLst.Any())
            {
                // The branch object is kept as well as its budget records, because its names and
                // room count are copied into every row later.
                budget1Branch = branchReps.GetById(branchCodesLst[0]);
                // GetBudgetWithTaskForce takes the whole BranchModel that GetById returned, not
                // the raw code. The records it returns are searched per row by department and
                // section code.
                budgetList1 = this.GetBudgetWithTaskForce(budget1Branch);
            }
            // Slot 2 reads index 1. A one-code list stops here, and every property ending in 2 or
            // higher is left at the model's defaults.
            if (branchCodesLst.Count > 1)
            {
                budget2Branch = branchReps.GetById(branchCodesLst[1]);
                budgetList2 = this.GetBudgetWithTaskForce(budget2Branch);
            }
            // Slot 3 reads index 2. For a list of exactly three codes, this is the last branch
            // that is loaded.
            if (branchCodesLst.Count > 2)
            {
                budget3Branch = branchReps.GetById(branchCodesLst[2]);
                budgetList3 = this.GetBudgetWithTaskForce(budget3Branch);
            }
            if (branchCodesLst.Count > 3)
            {
                budget4Branch = branchReps.GetById(branchCodesLst[3]);
                budgetList4 = this.GetBudgetWithTaskForce(budget4Branch);
            }
            if (branchCodesLst.Count > 4)
            {
                budget5Branch = branchReps.GetById(branchCodesLst[4]);
                budgetList5 = this.GetBudgetWithTaskForce(budget5Branch);
            }
            if (branchCodesLst.Count > 5)
            {
                budget6Branch = branchReps.GetById(branchCodesLst[5]);
                budgetList6 = this.GetBudgetWithTaskForce(budget6Branch);
            }
            if (branchCodesLst.Count > 6)
            {
                budget7Branch = branchReps.GetById(branchCodesLst[6]);
                budgetList7 = this.GetBudgetWithTaskForce(budget7Branch);
            }
            if (branchCodesLst.Count > 7)
            {
                budget8Branch = branchReps.GetById(branchCodesLst[7]);
                budgetList8 = this.GetBudgetWithTaskForce(budget8Branch);
            }
            if (branchCodesLst.Count > 8)
            {
                budget9Branch = branchReps.GetById(branchCodesLst[8]);
                budgetList9 = this.GetBudgetWithTaskForce(budget9Branch);
            }
            if (branchCodesLst.Count > 9)
            {
                // Slot 10 reads index 9. The slot number is always one more than the list index it
                // reads, and the row loop below keeps the same offset.
                budget10Branch = branchReps.GetById(branchCodesLst[9]);
                budgetList10 = this.GetBudgetWithTaskForce(budget10Branch);
            }
            if (branchCodesLst.Count > 10)
            {
                budget11Branch = branchReps.GetById(branchCodesLst[10]);
                budgetList11 = this.GetBudgetWithTaskForce(budget11Branch);
            }
            if (branchCodesLst.Count > 11)
            {
                budget12Branch = branchReps.GetById(branchCodesLst[11]);
                budgetList12 = this.GetBudgetWithTaskForce(budget12Branch);
            }
            if (branchCodesLst.Count > 12)
            {
                budget13Branch = branchReps.GetById(branchCodesLst[12]);
                budgetList13 = this.GetBudgetWithTaskForce(budget13Branch);
            }
            if (branchCodesLst.Count > 13)
            {
                budget14Branch = branchReps.GetById(branchCodesLst[13]);
                budgetList14 = this.GetBudgetWithTaskForce(budget14Branch);
            }
            if (branchCodesLst.Count > 14)
            {
                budget15Branch = branchReps.GetById(branchCodesLst[14]);
                budgetList15 = this.GetBudgetWithTaskForce(budget15Branch);
            }
            if (branchCodesLst.Count > 15)
            {
                budget16Branch = branchReps.GetById(branchCodesLst[15]);
                budgetList16 = this.GetBudgetWithTaskForce(budget16Branch);
            }
            if (branchCodesLst.Count > 16)
            {
                budget17Branch = branchReps.GetById(branchCodesLst[16]);
                budgetList17 = this.GetBudgetWithTaskForce(budget17Branch);
            }
            if (branchCodesLst.Count > 17)
            {
                budget18Branch = branchReps.GetById(branchCodesLst[17]);
                budgetList18 = this.GetBudgetWithTaskForce(budget18Branch);
            }
            if (branchCodesLst.Count > 18)
            {
                budget19Branch = branchReps.GetById(branchCodesLst[18]);
                budgetList19 = this.GetBudgetWithTaskForce(budget19Branch);
            }
            // The twentieth and last slot reads index 19. A list of 21 or more codes still gives
            // only twenty sets of properties, because no guard goes past Count > 19.
            if (branchCodesLst.Count > 19)
            {
                budget20Branch = branchReps.GetById(branchCodesLst[19]);
                budgetList20 = this.GetBudgetWithTaskForce(budget20Branch);
            }

            // Each row is handled on its own. For every filled slot, the loop copies branch-level
            // values and the row's matching budget record, and collects that record's task-force
            // codes. Those codes are then counted per selected branch at the end of the row.
            foreach (var branch in res)
            {
                // taskForceCodes is created fresh for each row, so codes from one
                // department/section never reach another. Duplicates are kept, because the counts
                // at the end depend on how often each code occurs.
                var taskForceCodes = new List<int>();
                // Each guard here uses the same condition that loaded the slot, so a slot is read
                // only if it was loaded. Adding or removing slots needs both places changed
                // together.
                if (branchCodesLst.Any())
                {
                    // The display name depends only on LanguageId. Languages.English selects Name,
                    // and every other language selects NameAr. The same name is written into every
                    // row for this slot.
                    branch.BranchName1 = LanguageId == Languages.English ? budget1Branch.Name : budget1Branch.NameAr;
                    // RoomsCount belongs to the branch, not to a section, so every row of the
                    // report shows the same value for slot 1.
                    branch.RoomCount1 = budget1Branch.RoomsCount;
                    // EmpCount sums EmpCount over every record of the branch, not just the record
                    // for this row's department and section. Each row therefore repeats the same
                    // branch total. For example, records with EmpCount 4, 6 and 5 give 15 in every
                    // row. A null list gives 0. The sum is worked out again for each row.
                    branch.EmpCount1 = budgetList1 == null ? 0 : budgetList1.Select(x => x.EmpCount).Sum();
                    // FirstOrDefault takes the first record whose DepartmentCode and SectionCode
                    // both equal the row's. If the branch has several records for the same pair,
                    // only the first one counts and the rest are ignored.
                    var model = budgetList1.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    // When the branch has no record for this pair, the five per-section counts
                    // below are set to 0 rather than left unset. In the report, a section missing
                    // from the branch and a section with a real zero look the same.
                    branch.ActualCount1 = model == null ? 0 : model.ActualCount;
                    // ActualCount and BudgetCount come from the same matched record, so both
                    // values in slot 1 describe the same department and section of the same
                    // branch.
                    branch.BudgetCount1 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount1 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount1 = model == null ? 0 : model.EmpResignationCount;
                    // TaskForceOutCount is copied as stored on the record. Unlike the incoming
                    // figure, it is not derived from the pooled codes of other branches.
                    branch.TaskForceOutCount1 = model == null ? 0 : model.TaskForceOutCount;
                    // BranchTaskForceCodes holds integer codes separated by commas. A missing
                    // record is treated as an empty string, so it adds nothing to the pool.
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    // IsNullOrEmpty skips both a null field and an empty string. Any other text
                    // goes on to be split and parsed.
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        // Every piece between commas must parse as an int, or int.Parse throws
                        // FormatException and the whole report call fails. For example, "3,7,3"
                        // adds 3, 7 and 3, keeping the repeated 3. int.Parse accepts spaces around
                        // a piece, but an empty piece such as the one in "3,,7" does not parse.
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                // Slot 2 repeats slot 1's steps against budget2Branch and budgetList2 and writes
                // the properties ending in 2. The codes it parses are appended to the same
                // taskForceCodes list, so the pool for this row grows with every filled slot.
                if (branchCodesLst.Count > 1)
                {
                    branch.BranchName2 = LanguageId == Languages.English ? budget2Branch.Name : budget2Branch.NameAr;
                    branch.RoomCount2 = budget2Branch.RoomsCount;
                    // Like slot 1, this is a branch-wide total repeated in every row. It is not
                    // the headcount of the row's own section.
                    branch.EmpCount2 = budgetList2 == null ? 0 : budgetList2.Select(x => x.EmpCount).Sum();
                    // The match uses the row's own codes, which came from the first branch's
                    // sections. A record in this branch under a different department/section pair
                    // is never shown.
                    var model = budgetList2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount2 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount2 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount2 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount2 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount2 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 2)
                {
                    branch.BranchName3 = LanguageId == Languages.English ? budget3Branch.Name : budget3Branch.NameAr;
                    branch.RoomCount3 = budget3Branch.RoomsCount;
                    branch.EmpCount3 = budgetList3 == null ? 0 : budgetList3.Select(x => x.EmpCount).Sum();
                    var model = budgetList3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount3 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount3 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount3 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount3 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount3 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 3)
                {
                    branch.BranchName4 = LanguageId == Languages.English ? budget4Branch.Name : budget4Branch.NameAr;
                    branch.RoomCount4 = budget4Branch.RoomsCount;
                    branch.EmpCount4 = budgetList4 == null ? 0 : budgetList4.Select(x => x.EmpCount).Sum();
                    var model = budgetList4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount4 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount4 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount4 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount4 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount4 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                // Slot 5 reads the fifth loaded branch. Its records are matched on the same two
                // codes, and a missing match gives zeros just as in slot 1.
                if (branchCodesLst.Count > 4)
                {
                    branch.BranchName5 = LanguageId == Languages.English ? budget5Branch.Name : budget5Branch.NameAr;
                    branch.RoomCount5 = budget5Branch.RoomsCount;
                    branch.EmpCount5 = budgetList5 == null ? 0 : budgetList5.Select(x => x.EmpCount).Sum();
                    var model = budgetList5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount5 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount5 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount5 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount5 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount5 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 5)
                {
                    branch.BranchName6 = LanguageId == Languages.English ? budget6Branch.Name : budget6Branch.NameAr;
                    branch.RoomCount6 = budget6Branch.RoomsCount;
                    branch.EmpCount6 = budgetList6 == null ? 0 : budgetList6.Select(x => x.EmpCount).Sum();
                    var model = budgetList6.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount6 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount6 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount6 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount6 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount6 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 6)
                {
                    branch.BranchName7 = LanguageId == Languages.English ? budget7Branch.Name : budget7Branch.NameAr;
                    branch.RoomCount7 = budget7Branch.RoomsCount;
                    branch.EmpCount7 = budgetList7 == null ? 0 : budgetList7.Select(x => x.EmpCount).Sum();
                    var model = budgetList7.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount7 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount7 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount7 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount7 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount7 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 7)
                {
                    branch.BranchName8 = LanguageId == Languages.English ? budget8Branch.Name : budget8Branch.NameAr;
                    branch.RoomCount8 = budget8Branch.RoomsCount;
                    branch.EmpCount8 = budgetList8 == null ? 0 : budgetList8.Select(x => x.EmpCount).Sum();
                    var model = budgetList8.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount8 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount8 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount8 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount8 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount8 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 8)
                {
                    branch.BranchName9 = LanguageId == Languages.English ? budget9Branch.Name : budget9Branch.NameAr;
                    branch.RoomCount9 = budget9Branch.RoomsCount;
                    branch.EmpCount9 = budgetList9 == null ? 0 : budgetList9.Select(x => x.EmpCount).Sum();
                    var model = budgetList9.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount9 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount9 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount9 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount9 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount9 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                // Slot 10 pairs with index 9 of the input, which was loaded into budget10Branch
                // and budgetList10 above.
                if (branchCodesLst.Count > 9)
                {
                    branch.BranchName10 = LanguageId == Languages.English ? budget10Branch.Name : budget10Branch.NameAr;
                    branch.RoomCount10 = budget10Branch.RoomsCount;
                    branch.EmpCount10 = budgetList10 == null ? 0 : budgetList10.Select(x => x.EmpCount).Sum();
                    var model = budgetList10.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount10 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount10 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount10 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount10 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount10 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 10)
                {
                    branch.BranchName11 = LanguageId == Languages.English ? budget11Branch.Name : budget11Branch.NameAr;
                    branch.RoomCount11 = budget11Branch.RoomsCount;
                    branch.EmpCount11 = budgetList11 == null ? 0 : budgetList11.Select(x => x.EmpCount).Sum();
                    var model = budgetList11.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount11 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount11 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount11 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount11 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount11 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 11)
                {
                    branch.BranchName12 = LanguageId == Languages.English ? budget12Branch.Name : budget12Branch.NameAr;
                    branch.RoomCount12 = budget12Branch.RoomsCount;
                    branch.EmpCount12 = budgetList12 == null ? 0 : budgetList12.Select(x => x.EmpCount).Sum();
                    var model = budgetList12.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount12 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount12 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount12 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount12 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount12 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 12)
                {
                    branch.BranchName13 = LanguageId == Languages.English ? budget13Branch.Name : budget13Branch.NameAr;
                    branch.RoomCount13 = budget13Branch.RoomsCount;
                    branch.EmpCount13 = budgetList13 == null ? 0 : budgetList13.Select(x => x.EmpCount).Sum();
                    var model = budgetList13.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount13 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount13 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount13 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount13 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount13 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 13)
                {
                    branch.BranchName14 = LanguageId == Languages.English ? budget14Branch.Name : budget14Branch.NameAr;
                    branch.RoomCount14 = budget14Branch.RoomsCount;
                    branch.EmpCount14 = budgetList14 == null ? 0 : budgetList14.Select(x => x.EmpCount).Sum();
                    var model = budgetList14.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount14 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount14 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount14 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount14 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount14 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                // Slot 15 adds its parsed codes to the pool after slots 1 to 14. The order of
                // codes in the pool does not affect the counts below, which only count how often
                // each code occurs.
                if (branchCodesLst.Count > 14)
                {
                    branch.BranchName15 = LanguageId == Languages.English ? budget15Branch.Name : budget15Branch.NameAr;
                    branch.RoomCount15 = budget15Branch.RoomsCount;
                    branch.EmpCount15 = budgetList15 == null ? 0 : budgetList15.Select(x => x.EmpCount).Sum();
                    var model = budgetList15.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount15 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount15 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount15 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount15 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount15 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 15)
                {
                    branch.BranchName16 = LanguageId == Languages.English ? budget16Branch.Name : budget16Branch.NameAr;
                    branch.RoomCount16 = budget16Branch.RoomsCount;
                    branch.EmpCount16 = budgetList16 == null ? 0 : budgetList16.Select(x => x.EmpCount).Sum();
                    var model = budgetList16.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount16 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount16 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount16 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount16 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount16 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 16)
                {
                    branch.BranchName17 = LanguageId == Languages.English ? budget17Branch.Name : budget17Branch.NameAr;
                    branch.RoomCount17 = budget17Branch.RoomsCount;
                    branch.EmpCount17 = budgetList17 == null ? 0 : budgetList17.Select(x => x.EmpCount).Sum();
                    var model = budgetList17.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount17 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount17 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount17 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount17 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount17 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 17)
                {
                    branch.BranchName18 = LanguageId == Languages.English ? budget18Branch.Name : budget18Branch.NameAr;
                    branch.RoomCount18 = budget18Branch.RoomsCount;
                    branch.EmpCount18 = budgetList18 == null ? 0 : budgetList18.Select(x => x.EmpCount).Sum();
                    var model = budgetList18.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount18 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount18 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount18 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount18 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount18 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                if (branchCodesLst.Count > 18)
                {
                    branch.BranchName19 = LanguageId == Languages.English ? budget19Branch.Name : budget19Branch.NameAr;
                    branch.RoomCount19 = budget19Branch.RoomsCount;
                    branch.EmpCount19 = budgetList19 == null ? 0 : budgetList19.Select(x => x.EmpCount).Sum();
                    var model = budgetList19.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount19 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount19 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount19 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount19 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount19 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }
                // This is the last set of properties, fed by index 19. After this block,
                // taskForceCodes holds every task-force code from the matched records of all
                // filled slots for the current row.
                if (branchCodesLst.Count > 19)
                {
                    branch.BranchName20 = LanguageId == Languages.English ? budget20Branch.Name : budget20Branch.NameAr;
                    branch.RoomCount20 = budget20Branch.RoomsCount;
                    branch.EmpCount20 = budgetList20 == null ? 0 : budgetList20.Select(x => x.EmpCount).Sum();
                    var model = budgetList20.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode && w.SectionCode == branch.SectionCode);
                    branch.ActualCount20 = model == null ? 0 : model.ActualCount;
                    branch.BudgetCount20 = model == null ? 0 : model.BudgetCount;
                    branch.EmpHiringCount20 = model == null ? 0 : model.EmpHiringCount;
                    branch.EmpResignationCount20 = model == null ? 0 : model.EmpResignationCount;
                    branch.TaskForceOutCount20 = model == null ? 0 : model.TaskForceOutCount;
                    var branchTaskForceCodes = model == null ? "" : model.BranchTaskForceCodes;
                    if (!string.IsNullOrEmpty(branchTaskForceCodes))
                    {
                        taskForceCodes.AddRange(branchTaskForceCodes.Split(',').Select(int.Parse).ToList());
                    }
                }

                // The incoming counts run only when at least one code was collected. Otherwise
                // every TaskForceInCount property of this row keeps the value the model gave it
                // when it was created.
                if (taskForceCodes.Count > 0)
                {
                    // For slot 1, the count is how many times the first selected branch code
                    // occurs in the pooled codes. Example: with branchCodesLst = [12, 15], slot
                    // 1's record lists "15,12" and slot 2's lists "12". The pool is then [15, 12,
                    // 12], so TaskForceInCount1 = 2 and TaskForceInCount2 = 1. Codes that match no
                    // selected branch are not counted anywhere.
                    if (branchCodesLst.Count > 0 && taskForceCodes.Contains(branchCodesLst[0]))
                    {
                        // Contains is checked first, so the property is assigned only when the
                        // count is at least 1. When the code is absent, the property keeps its
                        // initial value instead of being set to 0.
                        var taskForceInCount1 = taskForceCodes.Where(n => n == branchCodesLst[0]).ToList();
                        // The count covers codes from every slot's record, including slot 1's own,
                        // so a branch listing its own code adds to its own incoming count.
                        branch.TaskForceInCount1 = taskForceInCount1.Count;
                    }
                    // Slot 2 matches branchCodesLst[1]. If the same branch code appears twice in
                    // the input, both slots count the same occurrences and get equal values.
                    if (branchCodesLst.Count > 1 && taskForceCodes.Contains(branchCodesLst[1]))
                    {
                        var taskForceInCount2 = taskForceCodes.Where(n => n == branchCodesLst[1]).ToList();
                        branch.TaskForceInCount2 = taskForceInCount2.Count;
                    }
                    if (branchCodesLst.Count > 2 && taskForceCodes.Contains(branchCodesLst[2]))
                    {
                        var taskForceInCount3 = taskForceCodes.Where(n => n == branchCodesLst[2]).ToList();
                        branch.TaskForceInCount3 = taskForceInCount3.Count;
                    }
                    if (branchCodesLst.Count > 3 && taskForceCodes.Contains(branchCodesLst[3]))
                    {
                        var taskForceInCount4 = taskForceCodes.Where(n => n == branchCodesLst[3]).ToList();
                        branch.TaskForceInCount4 = taskForceInCount4.Count;
                    }
                    if (branchCodesLst.Count > 4 && taskForceCodes.Contains(branchCodesLst[4]))
                    {
                        var taskForceInCount5 = taskForceCodes.Where(n => n == branchCodesLst[4]).ToList();
                        branch.TaskForceInCount5 = taskForceInCount5.Count;
                    }
                    if (branchCodesLst.Count > 5 && taskForceCodes.Contains(branchCodesLst[5]))
                    {
                        var taskForceInCount6 = taskForceCodes.Where(n => n == branchCodesLst[5]).ToList();
                        branch.TaskForceInCount6 = taskForceInCount6.Count;
                    }
                    if (branchCodesLst.Count > 6 && taskForceCodes.Contains(branchCodesLst[6]))
                    {
                        var taskForceInCount7 = taskForceCodes.Where(n => n == branchCodesLst[6]).ToList();
                        branch.TaskForceInCount7 = taskForceInCount7.Count;
                    }
                    if (branchCodesLst.Count > 7 && taskForceCodes.Contains(branchCodesLst[7]))
                    {
                        var taskForceInCount8 = taskForceCodes.Where(n => n == branchCodesLst[7]).ToList();
                        branch.TaskForceInCount8 = taskForceInCount8.Count;
                    }
                    if (branchCodesLst.Count > 8 && taskForceCodes.Contains(branchCodesLst[8]))
                    {
                        var taskForceInCount9 = taskForceCodes.Where(n => n == branchCodesLst[8]).ToList();
                        branch.TaskForceInCount9 = taskForceInCount9.Count;
                    }
                    if (branchCodesLst.Count > 9 && taskForceCodes.Contains(branchCodesLst[9]))
                    {
                        var taskForceInCount10 = taskForceCodes.Where(n => n == branchCodesLst[9]).ToList();
                        branch.TaskForceInCount10 = taskForceInCount10.Count;
                    }
                    // Slot 11 checks index 10. The Count guard comes before the index read, so a
                    // shorter list never reaches branchCodesLst[10].
                    if (branchCodesLst.Count > 10 && taskForceCodes.Contains(branchCodesLst[10]))
                    {
                        var taskForceInCount11 = taskForceCodes.Where(n => n == branchCodesLst[10]).ToList();
                        branch.TaskForceInCount11 = taskForceInCount11.Count;
                    }
                    if (branchCodesLst.Count > 11 && taskForceCodes.Contains(branchCodesLst[11]))
                    {
                        var taskForceInCount12 = taskForceCodes.Where(n => n == branchCodesLst[11]).ToList();
                        branch.TaskForceInCount12 = taskForceInCount12.Count;
                    }
                    if (branchCodesLst.Count > 12 && taskForceCodes.Contains(branchCodesLst[12]))
                    {
                        var taskForceInCount13 = taskForceCodes.Where(n => n == branchCodesLst[12]).ToList();
                        branch.TaskForceInCount13 = taskForceInCount13.Count;
                    }
                    if (branchCodesLst.Count > 13 && taskForceCodes.Contains(branchCodesLst[13]))
                    {
                        var taskForceInCount14 = taskForceCodes.Where(n => n == branchCodesLst[13]).ToList();
                        branch.TaskForceInCount14 = taskForceInCount14.Count;
                    }
                    if (branchCodesLst.Count > 14 && taskForceCodes.Contains(branchCodesLst[14]))
                    {
                        var taskForceInCount15 = taskForceCodes.Where(n => n == branchCodesLst[14]).ToList();
                        branch.TaskForceInCount15 = taskForceInCount15.Count;
                    }
                    if (branchCodesLst.Count > 15 && taskForceCodes.Contains(branchCodesLst[15]))
                    {
                        var taskForceInCount16 = taskForceCodes.Where(n => n == branchCodesLst[15]).ToList();
                        branch.TaskForceInCount16 = taskForceInCount16.Count;
                    }
                    if (branchCodesLst.Count > 16 && taskForceCodes.Contains(branchCodesLst[16]))
                    {
                        var taskForceInCount17 = taskForceCodes.Where(n => n == branchCodesLst[16]).ToList();
                        branch.TaskForceInCount17 = taskForceInCount17.Count;
                    }
                    if (branchCodesLst.Count > 17 && taskForceCodes.Contains(branchCodesLst[17]))
                    {
                        var taskForceInCount18 = taskForceCodes.Where(n => n == branchCodesLst[17]).ToList();
                        branch.TaskForceInCount18 = taskForceInCount18.Count;
                    }
                    if (branchCodesLst.Count > 18 && taskForceCodes.Contains(branchCodesLst[18]))
                    {
                        var taskForceInCount19 = taskForceCodes.Where(n => n == branchCodesLst[18]).ToList();
                        branch.TaskForceInCount19 = taskForceInCount19.Count;
                    }
                    // The last check, at index 19. As with the loading guards, a code beyond the
                    // twentieth input position is never counted as incoming.
                    if (branchCodesLst.Count > 19 && taskForceCodes.Contains(branchCodesLst[19]))
                    {
                        var taskForceInCount20 = taskForceCodes.Where(n => n == branchCodesLst[19]).ToList();
                        branch.TaskForceInCount20 = taskForceInCount20.Count;
                    }
                }
            }
            // The rows come back in the department/section order of the first branch. Each row
            // carries every filled slot's figures and whatever incoming counts were found in its
            // pooled codes.
            return res;
        }
    }
}
