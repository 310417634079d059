/*
 * Migration that adds a non-nullable IsClosed flag to Appraisal.AppraisalElement. The false
 * default lets existing rows take the new column without a supplied value.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ModifyAppraisalElementAddIsClosedColumn : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.AppraisalElement", "IsClosed", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.AppraisalElement", "IsClosed");
        }
    }
}
