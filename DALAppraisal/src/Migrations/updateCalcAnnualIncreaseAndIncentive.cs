/*
 * Adds a required boolean AddRequest column to both the work incentive table and the annual
 * increase table, and Down removes both.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class updateCalcAnnualIncreaseAndIncentive : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.CalcAnnualWorkIncentive", "AddRequest", c => c.Boolean(nullable: false));
            AddColumn("Appraisal.CalculatingAnnualIncrease", "AddRequest", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // The columns are dropped in the reverse of the order Up added them.
            DropColumn("Appraisal.CalculatingAnnualIncrease", "AddRequest");
            DropColumn("Appraisal.CalcAnnualWorkIncentive", "AddRequest");
        }
    }
}
