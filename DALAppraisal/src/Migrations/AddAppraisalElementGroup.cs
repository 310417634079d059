/*
 * Creates the Appraisal.AppraisalElementGroup table when upgrading and drops it when downgrading.
 * The table is keyed by an identity integer code and holds required English and Thai names.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddAppraisalElementGroup : DbMigration {
        public override void Up() {
            // Both name columns are non-nullable and capped at 150 characters, so an insert with a
            // missing or longer name fails.
            CreateTable(
                "Appraisal.AppraisalElementGroup",
                c => new
                    {
                        AppraisalElementGroupCode = c.Int(nullable: false, identity: true),
                        AppraisalElementGroupNameEN = c.String(nullable: false, maxLength: 150),
                        AppraisalElementGroupNameTH = c.String(nullable: false, maxLength: 150),
                    })
                .PrimaryKey(t => t.AppraisalElementGroupCode);
            
        }
        
        public override void Down() {
            DropTable("Appraisal.AppraisalElementGroup");
        }
    }
}
