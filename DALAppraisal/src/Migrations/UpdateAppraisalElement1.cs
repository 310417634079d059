/*
 * Adds optional DescriptionAr and DescriptionEn text columns to Appraisal.AppraisalElement, each
 * up to 500 characters, and Down drops them in reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateAppraisalElement1 : DbMigration
    {
        public override void Up()
        {
            // No nullable flag is given, so the column accepts null.
            AddColumn("Appraisal.AppraisalElement", "DescriptionAr", c => c.String(maxLength: 500));
            AddColumn("Appraisal.AppraisalElement", "DescriptionEn", c => c.String(maxLength: 500));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.AppraisalElement", "DescriptionEn");
            DropColumn("Appraisal.AppraisalElement", "DescriptionAr");
        }
    }
}
