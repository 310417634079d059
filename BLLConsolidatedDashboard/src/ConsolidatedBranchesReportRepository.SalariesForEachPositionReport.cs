/*
 * Builds a side-by-side salary comparison with one row per department and position, and up to
 * twenty numbered branch column groups filled from per-branch position salary reports. The set of
 * rows is taken once from GetCentralDepartmentPosition for the first branch code. Each of the
 * first twenty codes is then resolved to a branch through BranchRepository, and that branch's
 * report is fetched with GetPositionSalariesReport into a numbered slot. A final pass walks the
 * rows and, for each fetched slot, copies the branch name in the current language, the room count,
 * and the employee count, salary total and average matched by department and position code. The
 * fetch steps must run before that pass, because the pass reads the numbered branch and report
 * variables they set.
 */
using BLL.Base;
using BLL.Personal;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.Personal;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;
using System.Collections.Generic;
using System.Linq;

namespace BLL.ConsolidatedDashboard
{
    public partial class ConsolidatedBranchesReportRepository : BaseRepository
    {
        /// <summary>
        /// Returns one row per department/position from the first branch's central list, with
        /// column group N filled from the Nth code in branchCodesLst. Only indices 0 to 19 are
        /// read, so a list of 25 codes fills groups 1 to 20 and the other five codes are not looked
        /// at. An empty list gives an empty result, and no GetById or report calls are made.
        /// </summary>
        public List<SalariesForEachPositionReportModel> GetTotalSalariesForEachPositionReport(List<int> branchCodesLst)
        {
            // One repository instance serves every GetById call below. It is built from the base
            // class connection string, client code and language.
            BranchRepository branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            // Slots start as blank models and empty lists. A slot is replaced only when the list
            // has an entry at its index, and the fill loop reads it under the same count test, so
            // a blank placeholder is never copied into the result.
            var branch1 = new BranchModel();
            var report1 = new List<PositionSalariesReportModel>();

            // Slot 2 holds the branch at list index 1, and each later slot follows the same
            // pattern: slot N pairs with index N-1 and is guarded by Count > N-1.
            var branch2 = new BranchModel();
            var report2 = new List<PositionSalariesReportModel>();

            var branch3 = new BranchModel();
            var report3 = new List<PositionSalariesReportModel>();

            var branch4 = new BranchModel();
            var report4 = new List<PositionSalariesReportModel>();

            var branch5 = new BranchModel();
            var report5 = new List<PositionSalariesReportModel>();


            // Slots 6 to 10 follow the same branch/report pairing as the first five.
            var branch6 = new BranchModel();
            var report6 = new List<PositionSalariesReportModel>();

            var branch7 = new BranchModel();
            var report7 = new List<PositionSalariesReportModel>();

            var branch8 = new BranchModel();
            var report8 = new List<PositionSalariesReportModel>();

            var branch9 = new BranchModel();
            var report9 = new List<PositionSalariesReportModel>();

            var branch10 = new BranchModel();
            var report10 = new List<PositionSalariesReportModel>();


            // Slots 11 to 15 follow the same pairing.
            var branch11 = new BranchModel();
            var report11 = new List<PositionSalariesReportModel>();

            var branch12 = new BranchModel();
            var report12 = new List<PositionSalariesReportModel>();

            var branch13 = new BranchModel();
            var report13 = new List<PositionSalariesReportModel>();

            var branch14 = new BranchModel();
            var report14 = new List<PositionSalariesReportModel>();

            var branch15 = new BranchModel();
            var report15 = new List<PositionSalariesReportModel>();


            // Slots 16 to 20 complete the fixed set of twenty. That count matches the numbered
            // fields 1 to 20 that the fill loop writes on each result row.
            var branch16 = new BranchModel();
            var report16 = new List<PositionSalariesReportModel>();

            var branch17 = new BranchModel();
            var report17 = new List<PositionSalariesReportModel>();

            var branch18 = new BranchModel();
            var report18 = new List<PositionSalariesReportModel>();

            var branch19 = new BranchModel();
            var report19 = new List<PositionSalariesReportModel>();

            var branch20 = new BranchModel();
            var report20 = new List<PositionSalariesReportModel>();

            // The rows come only from the first branch code's central department/position list. A
            // position that appears in another branch's report but not in this list gets no row,
            // so its figures never reach the result. With an empty input the list stays empty and
            // the rest of the method produces nothing.
            var reportMerged = branchCodesLst.Any() ? GetCentralDepartmentPosition(branchCodesLst[0]) : new List<SalariesForEachPositionReportModel>();
            // New rows are built instead of reusing the reportMerged entries, so only the four
            // identifying fields carry over. Every branch column is set later, in the fill loop.
            var report = new List<SalariesForEachPositionReportModel>();

            // Rows keep reportMerged's order and count. A repeated department/position pair
            // therefore yields two rows, and the fill loop gives both the same figures, because
            // its lookups use only those two codes.
            for (int i1 = 0; i1 < reportMerged.Count; i1++)
            {
                // Department and position codes set here are the join keys that every later lookup
                // in the per-branch reports matches on. The names are carried over only for
                // display.
                report.Add(new SalariesForEachPositionReportModel
                {
                    DepartmentCode = reportMerged[i1].DepartmentCode,
                    DepartmentName = reportMerged[i1].DepartmentName,
                    PositionCode = reportMerged[i1].PositionCode,
                    PositionName = reportMerged[i1].PositionName,

                });
            }
            // Fetch phase. Each guard checks whether the list is long enough to have the slot's
            // index. For example, Count 3 passes the first three guards (Any, > 1, > 2) and fails
            // every guard from Count > 3 onward, so only slots 1 to 3 are filled.
            if (branchCodesLst.Any())
            {
                // The same first code already used for reportMerged is looked up again here, to
                // get the branch model that column group 1 reads its name and room count from.
                branch1 = branchRepository.GetById(branchCodesLst[0]);
                // This per-branch report is what the fill loop searches by department and position
                // code for group 1's counts and salaries.
                report1 = GetPositionSalariesReport(branch1);
            }
            // If the same code appears twice in the list, that branch is fetched twice and its
            // figures show up in two column groups.
            if (branchCodesLst.Count > 1)
            {

                // List index 1 feeds column group 2.
                branch2 = branchRepository.GetById(branchCodesLst[1]);
                report2 = GetPositionSalariesReport(branch2);
            }
            if (branchCodesLst.Count > 2)
            {

                // List index 2 feeds column group 3.
                branch3 = branchRepository.GetById(branchCodesLst[2]);
                report3 = GetPositionSalariesReport(branch3);
            }
            if (branchCodesLst.Count > 3)
            {

                // List index 3 feeds column group 4. Later guards keep the same index-to-group
                // offset of one.
                branch4 = branchRepository.GetById(branchCodesLst[3]);
                report4 = GetPositionSalariesReport(branch4);
            }
            if (branchCodesLst.Count > 4)
            {

                branch5 = branchRepository.GetById(branchCodesLst[4]);
                report5 = GetPositionSalariesReport(branch5);
            }
            if (branchCodesLst.Count > 5)
            {

                branch6 = branchRepository.GetById(branchCodesLst[5]);
                report6 = GetPositionSalariesReport(branch6);
            }
            if (branchCodesLst.Count > 6)
            {

                branch7 = branchRepository.GetById(branchCodesLst[6]);
                report7 = GetPositionSalariesReport(branch7);
            }
            if (branchCodesLst.Count > 7)
            {

                branch8 = branchRepository.GetById(branchCodesLst[7]);
                report8 = GetPositionSalariesReport(branch8);
            }
            if (branchCodesLst.Count > 8)
            {

                branch9 = branchRepository.GetById(branchCodesLst[8]);
                report9 = GetPositionSalariesReport(branch9);
            }
            if (branchCodesLst.Count > 9)
            {

                branch10 = branchRepository.GetById(branchCodesLst[9]);
                report10 = GetPositionSalariesReport(branch10);
            }
            // The guards from here to index 19 repeat the pattern. Each passing guard costs one
            // GetById call and one report fetch, so a full list of twenty or more codes makes
            // forty calls before any row is filled.
            if (branchCodesLst.Count > 10)
            {

                branch11 = branchRepository.GetById(branchCodesLst[10]);
                report11 = GetPositionSalariesReport(branch11);
            }
            if (branchCodesLst.Count > 11)
            {

                branch12 = branchRepository.GetById(branchCodesLst[11]);
                report12 = GetPositionSalariesReport(branch12);
            }
            if (branchCodesLst.Count > 12)
            {

                branch13 = branchRepository.GetById(branchCodesLst[12]);
                report13 = GetPositionSalariesReport(branch13);
            }
            if (branchCodesLst.Count > 13)
            {

                branch14 = branchRepository.GetById(branchCodesLst[13]);
                report14 = GetPositionSalariesReport(branch14);
            }
            if (branchCodesLst.Count > 14)
            {

                branch15 = branchRepository.GetById(branchCodesLst[14]);
                report15 = GetPositionSalariesReport(branch15);
            }
            if (branchCodesLst.Count > 15)
            {

                // List index 15 feeds column group 16.
                branch16 = branchRepository.GetById(branchCodesLst[15]);
                report16 = GetPositionSalariesReport(branch16);
            }
            if (branchCodesLst.Count > 16)
            {

                branch17 = branchRepository.GetById(branchCodesLst[16]);
                report17 = GetPositionSalariesReport(branch17);
            }
            if (branchCodesLst.Count > 17)
            {

                branch18 = branchRepository.GetById(branchCodesLst[17]);
                report18 = GetPositionSalariesReport(branch18);
            }
            if (branchCodesLst.Count > 18)
            {

                branch19 = branchRepository.GetById(branchCodesLst[18]);
                report19 = GetPositionSalariesReport(branch19);
            }
            if (branchCodesLst.Count > 19)
            {

                // Index 19 is the last one read. No guard checks for Count > 20, so any further
                // codes have no effect on the result.
                branch20 = branchRepository.GetById(branchCodesLst[19]);
                report20 = GetPositionSalariesReport(branch20);
            }


            // Fill phase. The loop variable is a result row (one department/position), not a
            // branch. Every branchN and reportN it reads was set above, so this loop must stay
            // after the fetch steps.
            foreach (var branch in report)
            {
                // Each block repeats the fetch guard for its slot, which keeps unfetched
                // placeholders out of the result. Column groups past the list's count are not
                // assigned anywhere in this method.
                if(branchCodesLst.Any())
                {
                    // Any language other than English takes NameAr. The branch name column follows
                    // the repository's LanguageId, and every row gets the same name for a given
                    // group.
                    branch.BranchName1 = LanguageId == Languages.English ? branch1.Name : branch1.NameAr;
                    // Room count belongs to the branch, not to the position, so it is repeated
                    // unchanged on every row in this column group.
                    branch.RoomCount1 = branch1.RoomsCount;
                    // The lookup takes the first report row whose department and position codes
                    // both match. When nothing matches, the null-conditional yields null and the
                    // count falls back to 0.
                    branch.EmpCount1 = report1.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    // Each field runs its own scan of report1. A row therefore costs three linear
                    // searches per filled column group. If the report repeats a
                    // department/position pair, only the first entry contributes.
                    branch.PosSalaries1 = report1.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    // The average comes back as text, and a missing match gives an empty string
                    // rather than 0. A position absent from a branch therefore shows a blank
                    // average while its count and total show zero.
                    branch.AvPosSalaries1 = report1.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // For example, take a row with DepartmentCode D and PositionCode P when report2
                // has no D/P entry: EmpCount2 and PosSalaries2 become 0 and AvPosSalaries2 becomes
                // an empty string. BranchName2 and RoomCount2 are still set from branch2.
                if (branchCodesLst.Count > 1)
                {
                    branch.BranchName2= LanguageId == Languages.English ? branch2.Name : branch2.NameAr;
                    branch.RoomCount2 = branch2.RoomsCount;
                    // Group 2 onward matches on department and position code in the same way as
                    // group 1, and applies the same zero fallback.
                    branch.EmpCount2 = report2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries2 = report2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries2 = report2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 3 reads branch3 and report3 and needs at least three codes.
                if (branchCodesLst.Count > 2)
                {
                    branch.BranchName3 = LanguageId == Languages.English ? branch3.Name : branch3.NameAr;
                    branch.RoomCount3 = branch3.RoomsCount;
                    branch.EmpCount3 = report3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries3 = report3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries3 = report3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 4 needs at least four codes. Each further block raises the count threshold
                // by one.
                if (branchCodesLst.Count > 3)
                {
                    branch.BranchName4 = LanguageId == Languages.English ? branch4.Name : branch4.NameAr;
                    branch.RoomCount4 = branch4.RoomsCount;
                    branch.EmpCount4 = report4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries4 = report4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries4 = report4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 5 reads branch5 and report5 under the guard Count > 4.
                if (branchCodesLst.Count > 4)
                {
                    branch.BranchName5 = LanguageId == Languages.English ? branch5.Name : branch5.NameAr;
                    branch.RoomCount5 = branch5.RoomsCount;
                    branch.EmpCount5 = report5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries5 = report5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries5 = report5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 6 needs at least six codes, matching the fetch guard for list index 5.
                if (branchCodesLst.Count > 5)
                {
                    branch.BranchName6 = LanguageId == Languages.English ? branch6.Name : branch6.NameAr;
                    branch.RoomCount6 =branch6.RoomsCount;
                    branch.EmpCount6 = report6.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries6 = report6.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries6 = report6.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                if (branchCodesLst.Count > 6)
                {
                    branch.BranchName7 = LanguageId == Languages.English ? branch7.Name : branch7.NameAr;
                    branch.RoomCount7 = branch7.RoomsCount;
                    branch.EmpCount7 = report7.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries7 = report7.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries7 = report7.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 8 reads branch8 and report8 and needs at least eight codes.
                if (branchCodesLst.Count > 7)
                {
                    branch.BranchName8 = LanguageId == Languages.English ? branch8.Name : branch8.NameAr;
                    branch.RoomCount8 = branch8.RoomsCount;
                    branch.EmpCount8 = report8.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries8 = report8.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries8 = report8.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                if (branchCodesLst.Count > 8)
                {
                    branch.BranchName9 = LanguageId == Languages.English ? branch9.Name : branch9.NameAr;
                    branch.RoomCount9 = branch9.RoomsCount;
                    branch.EmpCount9 = report9.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries9 = report9.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries9 = report9.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 10 needs at least ten codes, matching the fetch guard for list index 9.
                if (branchCodesLst.Count > 9)
                {
                    branch.BranchName10 = LanguageId == Languages.English ? branch10.Name : branch10.NameAr;
                    branch.RoomCount10 = branch10.RoomsCount;
                    branch.EmpCount10 = report10.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries10 = report10.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries10 = report10.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 11 onward keeps the same mapping: group N reads branchN and reportN and
                // needs Count > N-1.
                if (branchCodesLst.Count > 10)
                {

                    branch.BranchName11 = LanguageId == Languages.English ? branch11.Name : branch11.NameAr;
                    branch.RoomCount11 = branch11.RoomsCount;
                    branch.EmpCount11 = report11.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries11 = report11.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries11 = report11.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                if (branchCodesLst.Count > 11)
                {
                    branch.BranchName12 = LanguageId == Languages.English ? branch12.Name : branch12.NameAr;
                    branch.RoomCount12 = branch12.RoomsCount;
                    branch.EmpCount12 = report12.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries12 = report12.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries12 = report12.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }

                // Group 13 needs at least thirteen codes.
                if (branchCodesLst.Count > 12)
                {
                    branch.BranchName13 = LanguageId == Languages.English ? branch13.Name : branch13.NameAr;
                    branch.RoomCount13 = branch13.RoomsCount;
                    branch.EmpCount13 = report13.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries13 = report13.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries13 = report13.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                if (branchCodesLst.Count > 13)
                {
                    branch.BranchName14 = LanguageId == Languages.English ? branch14.Name : branch14.NameAr;
                    branch.RoomCount14 = branch14.RoomsCount;
                    branch.EmpCount14 = report14.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries14 = report14.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries14 = report14.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 15 reads branch15 and report15 under the guard Count > 14.
                if (branchCodesLst.Count > 14)
                {
                    branch.BranchName15 = LanguageId == Languages.English ? branch15.Name : branch15.NameAr;
                    branch.RoomCount15 = branch15.RoomsCount;
                    branch.EmpCount15 = report15.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries15 = report15.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries15 = report15.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                if (branchCodesLst.Count > 15)
                {
                    branch.BranchName16 = LanguageId == Languages.English ? branch16.Name : branch16.NameAr;
                    branch.RoomCount16 = branch16.RoomsCount;
                    branch.EmpCount16 = report16.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries16 = report16.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries16 = report16.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 17 needs at least seventeen codes.
                if (branchCodesLst.Count > 16)
                {
                    branch.BranchName17 = LanguageId == Languages.English ? branch17.Name : branch17.NameAr;
                    branch.RoomCount17 = branch17.RoomsCount;
                    branch.EmpCount17 = report17.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries17 = report17.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries17 = report17.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                if (branchCodesLst.Count > 17)
                {
                    branch.BranchName18 = LanguageId == Languages.English ? branch18.Name : branch18.NameAr;
                    branch.RoomCount18 = branch18.RoomsCount;
                    branch.EmpCount18 = report18.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries18 = report18.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries18 = report18.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 19 needs at least nineteen codes, matching the fetch guard for list index
                // 18.
                if (branchCodesLst.Count > 18)
                {
                    branch.BranchName19 = LanguageId == Languages.English ? branch19.Name : branch19.NameAr;
                    branch.RoomCount19 = branch19.RoomsCount;
                    branch.EmpCount19 = report19.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries19 = report19.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    branch.AvPosSalaries19 = report19.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
                // Group 20 is filled only when the list has at least twenty codes. It is the last
                // group this loop writes.
                if (branchCodesLst.Count > 19)
                {
                    branch.BranchName20 = LanguageId == Languages.English ? branch20.Name : branch20.NameAr;
                    branch.RoomCount20 = branch20.RoomsCount;
                    branch.EmpCount20 = report20.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.EmpCount ?? 0;
                    branch.PosSalaries20 = report20.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode)?.PosSalaries ?? 0;
                    // The blank fallback for the average holds for group 20 as for every other
                    // group. A branch with no entry for this department/position leaves the
                    // average empty.
                    branch.AvPosSalaries20 = report20.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode &&
                     w.PositionCode == branch.PositionCode && w.PositionCode == branch.PositionCode)?.AveragePosSalaries ?? "";
                }
            }
            // Rows come back in reportMerged's order. Column groups beyond the list's count keep
            // whatever defaults the model gives them, since nothing here assigns them.
            return report;
        }
    }
}
