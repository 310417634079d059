/*
 * Checks which monthly row VacationDueRepository picks from a list of balances passed in memory.
 * Each test uses twelve rows for balance year 2024 and a request date of 10 March 2024, and reads
 * the chosen row's Period and TAnnual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.WorkFlow;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A vacation request is checked against the balance of one month of the employee's balance
    /// year; which month depends on the vacation balance setting.
    /// </summary>
    public class VacationBalanceTests
    {
        /// <summary>
        /// Builds periods 1 to 12 with TAnnual = period × 2.5, so a row's TAnnual identifies its
        /// period: period 5 gives 12.5 and period 12 gives 30.0.
        /// </summary>
        private static List<VacationsBalancesModel> BalancesOf(int year)
        {
            return Enumerable.Range(1, 12).Select(m => new VacationsBalancesModel { PYear = year, Period = m, TAnnual = m * 2.5 }).ToList();
        }

        [Fact]
        public void EndOfYearSettingReadsTheLastPeriodOfACalendarBalanceYear()
        {
            var repository = new VacationDueRepository("data source=127.0.0.1", Languages.English);

            // The contract month is null here and the setting is end of year, so period 12
            // (TAnnual 12 × 2.5 = 30.0) is expected.
            var balance = repository.GetEmployeeVacationBalanceProfile(BalancesOf(2024), new DateTime(2024, 3, 10), "", null, (int)MonthType.MonthOfEndYear, 12);

            Assert.Equal(12, balance.Period);
            Assert.Equal(30.0, balance.TAnnual);
        }

        [Fact]
        public void EndOfContractSettingReadsTheContractMonth()
        {
            var repository = new VacationDueRepository("data source=127.0.0.1", Languages.English);

            // Contract month 5 with the end-of-contract setting selects period 5, so TAnnual is 5
            // × 2.5 = 12.5.
            var balance = repository.GetEmployeeVacationBalanceProfile(BalancesOf(2024), new DateTime(2024, 3, 10), "", 5, (int)MonthType.MonthOfEndContract, 12);

            Assert.Equal(5, balance.Period);
            Assert.Equal(12.5, balance.TAnnual);
        }

        [Fact]
        public void OpeningBalanceOfACalendarBalanceYearIsItsFirstPeriod()
        {
            var repository = new VacationDueRepository("data source=127.0.0.1", Languages.English);

            // The opening balance is expected to be the year's first row: period 1 of 2024.
            var balance = repository.GetEmployeeVacationBalanceOpenBalance(BalancesOf(2024), new DateTime(2024, 3, 10), "", 12);

            Assert.Equal(1, balance.Period);
            Assert.Equal(2024, balance.PYear);
        }
    }
}
