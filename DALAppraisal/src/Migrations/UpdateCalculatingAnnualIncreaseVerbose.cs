/*
 * Adds a required double column, NewBonusValue, to the CalculatingAnnualIncrease table, and Down
 * drops it along with any stored values.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateCalculatingAnnualIncreaseVerbose : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.CalculatingAnnualIncrease", "NewBonusValue", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.CalculatingAnnualIncrease", "NewBonusValue");
        }
    }
}
