/*
 * Renders the quick-query page and, on POST, fetches one of seven employee summaries for the
 * chosen branches, returning it in the shared _Data partial view. The posted srchQuickQueryType
 * picks the repository method. A null branch list or an unknown kind sends a null model to the
 * same partial, so that view has to handle a null model.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BLL.ConsolidatedDashboard;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class QuickQueryController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index(int srchQuickQueryType,
            List<int> srchBranches,
            int pYear,
            int? period,
            string divisionCode,
            string departmentCode,
            string sectionCode)
        {
            if (srchBranches == null)
                return PartialView("_Data", null);
            var repo = new QuickQueryRepository(AppConnectionString, ClientCode, CurrentLanguage);
            // Only kinds 1 to 3 use the division, department and section filters, and only kinds 1
            // to 4 pass the current country. Kind 1 ignores year and period. Kinds 5 to 7 filter
            // by branches, year and period alone.
            switch (srchQuickQueryType)
            {
                case 1:// توزيع أعداد الموظفين
                    var data1 = repo.GetEmployeeDistributionStatistics(srchBranches, divisionCode,
                        departmentCode, sectionCode, CurrentCountry);
                    return PartialView("_Data", data1);
                case 2:// رسم بياني لحضور الموظفين خلال شهر معيّن
                    var data2 = repo.GetDailyAttandance(srchBranches, divisionCode, departmentCode,
                        sectionCode, pYear, period, CurrentCountry);
                    return PartialView("_Data", data2);
                case 3:// توزيع تكاليف الموظفين
                    var data3 = repo.GetEmployeesCostDistributionStatistics(srchBranches, divisionCode,
                        departmentCode, sectionCode, pYear, period, CurrentCountry);
                    return PartialView("_Data", data3);
                case 4:// معدلات خدمات الموظفين
                    var data4 = repo.GetServiceChargeRates(srchBranches, pYear, period, CurrentCountry);
                    return PartialView("_Data", data4);
                case 5:// إحصاءات الموظفين بحسب العقود
                    var data5 = repo.ContractEmployeeStatistics(srchBranches, pYear, period);
                    return PartialView("_Data", data5);
                case 6:// إحصاءات الموظفين بحسب الحالة
                    var data6 = repo.GetEmployeeStatusStatistics(srchBranches, pYear, period);
                    return PartialView("_Data", data6);
                case 7:// إحصاءات بالتكاليف الشهرية لرواتب الموظفين
                    var data7 = repo.GetEmployeeMonthlyCostTotalSalaries(srchBranches, pYear, period);
                    return PartialView("_Data", data7);
            } 
            // Reached for any kind outside 1 to 7.
            return PartialView("_Data", null);
        }
    }
}
