/*
 * Builds a per-department comparison of actual versus budgeted counts across up to twenty
 * branches, plus totals for up to two branch groups. It reads the department list using the first
 * branch code, then loads each of the first twenty branches and that branch's department actual
 * and budget records. It then walks every department row and copies each branch's name, room count
 * and matching counts into numbered slot properties on the row. While filling the slots it
 * collects one flattened record per department and branch, tagged with the branch's group code,
 * and later sums those records per group. The group names and totals are written only onto the
 * first department row, and the order of the branch codes decides which numbered slot each branch
 * lands in.
 */
using BLL.Base;
using BLL.Common;
using DAL.Common;
using Models.Base;
using Models.Common;
using Models.ConsolidatedDashboard;
using Models.Personal;
using Models.DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using DALTATO.Dapper;
using Dapper;
using BranchModel = Models.DALTATOWebClients.BranchModel;

namespace BLL.ConsolidatedDashboard
{
    public partial class ConsolidatedBranchesReportRepository : BaseRepository
    {
        /// <summary>
        /// Returns one row per department, where slot N of each row holds the branch at index N-1
        /// of branchCodesLst. Codes after the twentieth get no slot and add nothing to the group
        /// actual and budget totals, but they still count towards group room totals through the
        /// Contains check below. Example: codes [12, 40] give rows whose BranchName1 and DepartAct1
        /// describe branch 12 and whose BranchName2 and DepartAct2 describe branch 40; slots 3 to
        /// 20 keep their defaults.
        /// </summary>
        public List<BudgetAfterTaskForceDepartmentReportModel> GetBudgetAfterTaskForceReport(List<int> branchCodesLst)
        {
            // Branch lookups use this repository's connection string, client code and language.
            var Branchrepo = new BranchRepository(this._clientConnectionString, this._clientCode,this.LanguageId);
            var dataList = new List<BudgetAfterTaskForceDepartmentReportModel>();
            // The twenty result lists and the twenty branch models below start out empty rather
            // than null. Each one is read only when the matching count check passes, so unused
            // slots never reach the report.
            var actualsAndBudgets = new List<BudgetActualReportModel>();
            var actualsAndBudgets2 = new List<BudgetActualReportModel>();
            var actualsAndBudgets3 = new List<BudgetActualReportModel>();
            var actualsAndBudgets4 = new List<BudgetActualReportModel>();
            var actualsAndBudgets5 = new List<BudgetActualReportModel>();

            var actualsAndBudgets6 = new List<BudgetActualReportModel>();
            var actualsAndBudgets7 = new List<BudgetActualReportModel>();
            var actualsAndBudgets8 = new List<BudgetActualReportModel>();
            var actualsAndBudgets9 = new List<BudgetActualReportModel>();
            var actualsAndBudgets10 = new List<BudgetActualReportModel>();

            var actualsAndBudgets11 = new List<BudgetActualReportModel>();
            var actualsAndBudgets12 = new List<BudgetActualReportModel>();
            var actualsAndBudgets13 = new List<BudgetActualReportModel>();
            var actualsAndBudgets14 = new List<BudgetActualReportModel>();
            var actualsAndBudgets15 = new List<BudgetActualReportModel>();

            var actualsAndBudgets16 = new List<BudgetActualReportModel>();
            var actualsAndBudgets17 = new List<BudgetActualReportModel>();
            var actualsAndBudgets18 = new List<BudgetActualReportModel>();
            var actualsAndBudgets19 = new List<BudgetActualReportModel>();
            var actualsAndBudgets20 = new List<BudgetActualReportModel>();

            // firstBranch and x2 to x20 pair by number with actualsAndBudgets and
            // actualsAndBudgets2 to actualsAndBudgets20. Any change to how one slot is loaded must
            // keep that pairing intact.
            var firstBranch = new BranchModel();
            var x2 = new BranchModel();
            var x3 = new BranchModel();
            var x4 = new BranchModel();
            var x5 = new BranchModel();

            var x6 = new BranchModel();
            var x7 = new BranchModel();
            var x8 = new BranchModel();
            var x9 = new BranchModel();
            var x10 = new BranchModel();

            var x11 = new BranchModel();
            var x12 = new BranchModel();
            var x13 = new BranchModel();
            var x14 = new BranchModel();
            var x15 = new BranchModel();

            var x16 = new BranchModel();
            var x17 = new BranchModel();
            var x18 = new BranchModel();
            var x19 = new BranchModel();
            var x20 = new BranchModel();


            // The department rows come only from the first branch code, so every branch is
            // reported against that branch's department list. branchCodesLst must hold at least
            // one code, because index 0 is read here.
            var depts = GetCentralDepartments(branchCodesLst[0]);
            // Row order follows the order of depts, so dataList[0], which later holds the group
            // totals, is the first department returned.
            for (int i = 0; i < depts.Count; i++)
            {
                var x1 = new BudgetAfterTaskForceDepartmentReportModel();

                x1.DepartmentCode = depts[i].DepartmentCode;
                x1.DepartmentName = depts[i].DepartmentName;
                dataList.Add(x1);
            }

            // Each check Count > i guards index i: it loads that branch and then the branch's
            // department actual and budget records. The same checks reappear in the loop below, so
            // a slot is filled only when its branch was loaded.
            if (branchCodesLst.Any())
            {
                // The branch's Name, NameAr, RoomsCount and BranchGroupCode are read again on
                // every department row.
                firstBranch = Branchrepo.GetById(branchCodesLst[0]);
                actualsAndBudgets = GetDepartmentActAndBudgetReport(firstBranch);
            }
            if (branchCodesLst.Count > 1)
            {
                x2 = Branchrepo.GetById(branchCodesLst[1]);
                actualsAndBudgets2 = GetDepartmentActAndBudgetReport(x2);
            }
            if (branchCodesLst.Count > 2)
            {
                x3 = Branchrepo.GetById(branchCodesLst[2]);
                actualsAndBudgets3 = GetDepartmentActAndBudgetReport(x3);
            }
            if (branchCodesLst.Count > 3)
            {
                x4 = Branchrepo.GetById(branchCodesLst[3]);
                actualsAndBudgets4 = GetDepartmentActAndBudgetReport(x4);
            }
            if (branchCodesLst.Count > 4)
            {
                x5 = Branchrepo.GetById(branchCodesLst[4]);
                actualsAndBudgets5 = GetDepartmentActAndBudgetReport(x5);
            }
            if (branchCodesLst.Count > 5)
            {
                x6 = Branchrepo.GetById(branchCodesLst[5]);
                actualsAndBudgets6 = GetDepartmentActAndBudgetReport(x6);
            }
            if (branchCodesLst.Count > 6)
            {
                x7 = Branchrepo.GetById(branchCodesLst[6]);
                actualsAndBudgets7 = GetDepartmentActAndBudgetReport(x7);
            }
            if (branchCodesLst.Count > 7)
            {
                x8 = Branchrepo.GetById(branchCodesLst[7]);
                actualsAndBudgets8 = GetDepartmentActAndBudgetReport(x8);
            }
            if (branchCodesLst.Count > 8)
            {
                x9 = Branchrepo.GetById(branchCodesLst[8]);
                actualsAndBudgets9 = GetDepartmentActAndBudgetReport(x9);
            }
            if (branchCodesLst.Count > 9)
            {
                x10 = Branchrepo.GetById(branchCodesLst[9]);
                actualsAndBudgets10 = GetDepartmentActAndBudgetReport(x10);
            }
            if (branchCodesLst.Count > 10)
            {
                x11 = Branchrepo.GetById(branchCodesLst[10]);
                actualsAndBudgets11 = GetDepartmentActAndBudgetReport(x11);
            }
            if (branchCodesLst.Count > 11)
            {
                x12 = Branchrepo.GetById(branchCodesLst[11]);
                actualsAndBudgets12 = GetDepartmentActAndBudgetReport(x12);
            }
            if (branchCodesLst.Count > 12)
            {
                x13 = Branchrepo.GetById(branchCodesLst[12]);
                actualsAndBudgets13 = GetDepartmentActAndBudgetReport(x13);
            }
            if (branchCodesLst.Count > 13)
            {
                x14 = Branchrepo.GetById(branchCodesLst[13]);
                actualsAndBudgets14 = GetDepartmentActAndBudgetReport(x14);
            }
            if (branchCodesLst.Count > 14)
            {
                x15 = Branchrepo.GetById(branchCodesLst[14]);
                actualsAndBudgets15 = GetDepartmentActAndBudgetReport(x15);
            }
            if (branchCodesLst.Count > 15)
            {
                x16 = Branchrepo.GetById(branchCodesLst[15]);
                actualsAndBudgets16 = GetDepartmentActAndBudgetReport(x16);
            }
            if (branchCodesLst.Count > 16)
            {
                x17 = Branchrepo.GetById(branchCodesLst[16]);
                actualsAndBudgets17 = GetDepartmentActAndBudgetReport(x17);
            }
            if (branchCodesLst.Count > 17)
            {
                x18 = Branchrepo.GetById(branchCodesLst[17]);
                actualsAndBudgets18 = GetDepartmentActAndBudgetReport(x18);
            }
            if (branchCodesLst.Count > 18)
            {
                x19 = Branchrepo.GetById(branchCodesLst[18]);
                actualsAndBudgets19 = GetDepartmentActAndBudgetReport(x19);
            }
            // This is the last slot, so branch codes at index 20 and beyond are never loaded.
            if (branchCodesLst.Count > 19)
            {
                x20 = Branchrepo.GetById(branchCodesLst[19]);
                actualsAndBudgets20 = GetDepartmentActAndBudgetReport(x20);
            }
            // newLists gets one entry per department row for each loaded branch; for example, 8
            // departments and 3 branches give 24 entries. The entries store only counts and the
            // branch group, not the department code.
            var newLists = new List<BudgetActualReportModel>();

            // The loop variable is a department row. Each pass fills every loaded branch slot on
            // that one row.
            foreach (var branch in dataList)
            {

                if (branchCodesLst.Any())
                {

                    // Any language other than English takes the Arabic name. The name and room
                    // count are the same on every department row.
                    branch.BranchName1 = (this.LanguageId == Languages.English ? firstBranch.Name : firstBranch.NameAr);
                    branch.RoomCount1 = firstBranch.RoomsCount;
                    // Matching is by department code against the branch's own records. A
                    // department the branch has no record for gets 0, and when several records
                    // share a code only the first one counts. Example: with records A 5/6 and B
                    // 2/3, department C gives DepartAct1 = 0 and DepartBud1 = 0.
                    branch.DepartAct1 = actualsAndBudgets.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud1 = actualsAndBudgets.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    // Zero-filled counts are added here too. A branch with no group code is tagged
                    // with group 0, which is then looked up like any other group code.
                    newLists.Add(new BudgetActualReportModel{ ActualCount = branch.DepartAct1, BudgetCount = branch.DepartBud1,BranchGroupId= firstBranch.BranchGroupCode.GetValueOrDefault() });
                }
                // Slots 2 to 20 repeat slot 1, each with its own branch model and record list. The
                // slot numbers here must stay aligned with the loading checks above.
                if (branchCodesLst.Count > 1)
                {

                    branch.BranchName2 = (this.LanguageId == Languages.English ? x2.Name : x2.NameAr);
                    branch.RoomCount2 = x2.RoomsCount;
                    branch.DepartAct2 = actualsAndBudgets2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud2 = actualsAndBudgets2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel{ ActualCount = branch.DepartAct2, BudgetCount = branch.DepartBud2, BranchGroupId = x2.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 2)
                {

                    branch.BranchName3 = (this.LanguageId == Languages.English ? x3.Name : x3.NameAr);
                    branch.RoomCount3 = x3.RoomsCount;
                    branch.DepartAct3 = actualsAndBudgets3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud3 = actualsAndBudgets3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel{ ActualCount = branch.DepartAct3, BudgetCount = branch.DepartBud3, BranchGroupId = x3.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 3)
                {

                    branch.BranchName4 = (this.LanguageId == Languages.English ? x4.Name : x4.NameAr);
                    branch.RoomCount4 = x4.RoomsCount;
                    branch.DepartAct4 = actualsAndBudgets4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud4 = actualsAndBudgets4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel{ ActualCount = branch.DepartAct4 ,BudgetCount = branch.DepartBud4,BranchGroupId = x4.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 4)
                {

                    branch.BranchName5 = (this.LanguageId == Languages.English ? x5.Name : x5.NameAr);
                    branch.RoomCount5 = x5.RoomsCount;
                    branch.DepartAct5 = actualsAndBudgets5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud5 = actualsAndBudgets5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct5, BudgetCount = branch.DepartBud5, BranchGroupId = x5.BranchGroupCode.GetValueOrDefault() });
                }
                if (branchCodesLst.Count > 5)
                {

                    branch.BranchName6 = (this.LanguageId == Languages.English ? x6.Name : x6.NameAr);
                    branch.RoomCount6 = x6.RoomsCount;
                    branch.DepartAct6 = actualsAndBudgets6.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud6 = actualsAndBudgets6.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct6, BudgetCount = branch.DepartBud6, BranchGroupId = x6.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 6)
                {

                    branch.BranchName7 = (this.LanguageId == Languages.English ? x7.Name : x7.NameAr);
                    branch.RoomCount7 = x7.RoomsCount;
                    branch.DepartAct7 = actualsAndBudgets7.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud7 = actualsAndBudgets7.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct7, BudgetCount = branch.DepartBud7, BranchGroupId = x7.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 7)
                {

                    branch.BranchName8 = (this.LanguageId == Languages.English ? x8.Name : x8.NameAr);
                    branch.RoomCount8 = x8.RoomsCount;
                    branch.DepartAct8 = actualsAndBudgets8.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud8 = actualsAndBudgets8.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct8 ,BudgetCount = branch.DepartBud8, BranchGroupId = x8.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 8)
                {

                    branch.BranchName9 = (this.LanguageId == Languages.English ? x9.Name : x9.NameAr);
                    branch.RoomCount9 = x9.RoomsCount;
                    branch.DepartAct9 = actualsAndBudgets9.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud9 = actualsAndBudgets9.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct9, BudgetCount = branch.DepartBud9, BranchGroupId = x9.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 9)
                {

                    branch.BranchName10 = (this.LanguageId == Languages.English ? x10.Name : x10.NameAr);
                    branch.RoomCount10 = x10.RoomsCount;
                    branch.DepartAct10 = actualsAndBudgets10.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud10 = actualsAndBudgets10.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct10, BudgetCount = branch.DepartBud10, BranchGroupId = x10.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 10)
                {

                    branch.BranchName11 = (this.LanguageId == Languages.English ? x11.Name : x11.NameAr);
                    branch.RoomCount11 = x11.RoomsCount;
                    branch.DepartAct11 = actualsAndBudgets11.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud11 = actualsAndBudgets11.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct11 ,BudgetCount = branch.DepartBud11,BranchGroupId = x11.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 11)
                {

                    branch.BranchName12 = (this.LanguageId == Languages.English ? x12.Name : x12.NameAr);
                    branch.RoomCount12 = x12.RoomsCount;
                    branch.DepartAct12 = actualsAndBudgets12.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud12 = actualsAndBudgets12.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct12 ,BudgetCount = branch.DepartBud12,BranchGroupId = x12.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 12)
                {

                    branch.BranchName13 = (this.LanguageId == Languages.English ? x13.Name : x13.NameAr);
                    branch.RoomCount13 = x13.RoomsCount;
                    branch.DepartAct13 = actualsAndBudgets13.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud13 = actualsAndBudgets13.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct13 ,BudgetCount = branch.DepartBud13, BranchGroupId = x13.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 13)
                {

                    branch.BranchName14 = (this.LanguageId == Languages.English ? x14.Name : x14.NameAr);
                    branch.RoomCount14 = x14.RoomsCount;
                    branch.DepartAct14 = actualsAndBudgets14.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud14 = actualsAndBudgets14.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct14 ,BudgetCount = branch.DepartBud14 ,BranchGroupId = x14.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 14)
                {

                    branch.BranchName15 = (this.LanguageId == Languages.English ? x15.Name : x15.NameAr);
                    branch.RoomCount15 = x15.RoomsCount;
                    branch.DepartAct15 = actualsAndBudgets15.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud15 = actualsAndBudgets15.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct15 ,BudgetCount = branch.DepartBud15,BranchGroupId = x15.BranchGroupCode.GetValueOrDefault() });

                }

                if (branchCodesLst.Count > 15)
                {

                    branch.BranchName16 = (this.LanguageId == Languages.English ? x16.Name : x16.NameAr);
                    branch.RoomCount16 = x16.RoomsCount;
                    branch.DepartAct16 = actualsAndBudgets16.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud16 = actualsAndBudgets16.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct16 ,BudgetCount = branch.DepartBud16, BranchGroupId = x16.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 16)
                {

                    branch.BranchName17 = (this.LanguageId == Languages.English ? x17.Name : x17.NameAr);
                    branch.RoomCount17 = x17.RoomsCount;
                    branch.DepartAct17 = actualsAndBudgets17.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud17 = actualsAndBudgets17.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct17,BudgetCount = branch.DepartBud17 ,BranchGroupId = x17.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 17)
                {

                    branch.BranchName18 = (this.LanguageId == Languages.English ? x18.Name : x18.NameAr);
                    branch.RoomCount18 = x18.RoomsCount;
                    branch.DepartAct18 = actualsAndBudgets18.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud18 = actualsAndBudgets18.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct18 ,BudgetCount = branch.DepartBud18 ,BranchGroupId=x18.BranchGroupCode.GetValueOrDefault() });

                }
                if (branchCodesLst.Count > 18)
                {

                    branch.BranchName19 = (this.LanguageId == Languages.English ? x19.Name : x19.NameAr);
                    branch.RoomCount19 = x19.RoomsCount;
                    branch.DepartAct19 = actualsAndBudgets19.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud19 = actualsAndBudgets19.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct19 ,BudgetCount = branch.DepartBud19, BranchGroupId = x19.BranchGroupCode.GetValueOrDefault() });

                }
                // The twentieth slot closes the row; there is no slot for a twenty-first code.
                if (branchCodesLst.Count > 19)
                {

                    branch.BranchName20 = (this.LanguageId == Languages.English ? x20.Name : x20.NameAr);
                    branch.RoomCount20 = x20.RoomsCount;
                    branch.DepartAct20 = actualsAndBudgets20.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.ActualCount ?? 0;
                    branch.DepartBud20 = actualsAndBudgets20.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode)?.BudgetCount ?? 0;
                    newLists.Add(new BudgetActualReportModel { ActualCount = branch.DepartAct20 , BudgetCount = branch.DepartBud20 ,BranchGroupId = x20.BranchGroupCode.GetValueOrDefault() });

                }
            }
            // The group totals read the flattened entries collected in the department loop, so
            // this part must run after that loop.
            BranchGroupsRepository branchGroupsRepo = new BranchGroupsRepository(_clientConnectionString, _clientCode, LanguageId);
            // Distinct keeps first-seen order, and the first department row adds entries in
            // branch-code order. The group of the first branch therefore becomes group 1, and the
            // next different group becomes group 2. Example: branches in groups 5, 5, 7, 5 give
            // [5, 7].
            List<int> branchGroupCodes = newLists.Select(x => x.BranchGroupId).Distinct().ToList();

            // With no departments newLists is empty, so neither block runs and dataList[0] is
            // never indexed. Only the first two distinct groups get totals; a third group gets
            // none.
            if (branchGroupCodes.Count > 0)
            {
                // The group's name, Arabic name and branch list are read from this lookup.
                var branchgroup1 = branchGroupsRepo.GetById(branchGroupCodes[0]);
                
                // All group fields go onto the first department row only; the other rows keep
                // their default group values.
                dataList[0].GroupName1 = branchgroup1.Name;
                dataList[0].GroupNameAr1 = branchgroup1.Arabic_Name;
                // The sum covers every department of every loaded branch in the group. Example:
                // two branches in group 5 with actuals 3 and 4 in department A and 1 and 0 in
                // department B give GroupAct1 = 8. A branch code repeated in the input was loaded
                // into two slots, so it is counted once for each occurrence here.
                dataList[0].GroupAct1 = newLists.Where(x=>x.BranchGroupId== branchGroupCodes[0]).Select(x=>x.ActualCount).ToList().Sum();
                dataList[0].GroupBud1 = newLists.Where(x => x.BranchGroupId == branchGroupCodes[0]).Select(x => x.BudgetCount).ToList().Sum();
                // Room totals come from the group's own branch list, filtered by the requested
                // codes. A branch is counted once even if its code is repeated, and codes past the
                // twentieth still count. Each branch's nullable BranchCode is unwrapped with
                // Value.
                dataList[0].GroupRoomsCount1 = branchgroup1.Branches.Where(x => branchCodesLst.Contains(x.BranchCode.Value)).Sum(x => x.RoomsCount);
            }
            // The second distinct group is handled the same way as the first, writing the index-2
            // fields on the first row.
            if (branchGroupCodes.Count > 1)
            {
                var branchgroup2 = branchGroupsRepo.GetById(branchGroupCodes[1]);
                
                dataList[0].GroupName2 = branchgroup2.Name;
                dataList[0].GroupNameAr2 = branchgroup2.Arabic_Name;
                dataList[0].GroupAct2 = newLists.Where(x => x.BranchGroupId == branchGroupCodes[1]).Select(x => x.ActualCount).ToList().Sum();
                dataList[0].GroupBud2 = newLists.Where(x => x.BranchGroupId == branchGroupCodes[1]).Select(x => x.BudgetCount).ToList().Sum();
                // As with group 1, rooms are counted from the group's branch list rather than from
                // the loaded slots.
                dataList[0].GroupRoomsCount2 = branchgroup2.Branches.Where(x => branchCodesLst.Contains(x.BranchCode.Value)).Sum(x => x.RoomsCount);

            }


            // Rows come back in department order, with their branch slots filled and the group
            // totals on the first row.
            return dataList;

        }
    }
}
