using System;
using System.Collections.Generic;
using Models.Personal;
using Models.Personal.PersonalApi;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The sections, positions and budgets of a location, offered when a casual request is filled in.
    /// </summary>
    public class SectionPositionAndBudgetCustom
    {
        public List<SectionModel> SectionNavigation { get; set; }
        public List<PositionModel> PositionNavigation { get; set; }
        public List<BudgetModel> BudgetNavigation { get; set; }
    }
}
