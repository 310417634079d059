/*
 * Links Appraisal.AppraisalElement to Appraisal.AppraisalElementGroup through a new nullable
 * AppraisalElementGroupCode column, an index and a foreign key.
 */
namespace DAL.Appraisal.Migrations {
    using System.Data.Entity.Migrations;
    
    public partial class updateAppraisalElementWithGroup : DbMigration {
        public override void Up() {
            // Because the column is a nullable int, existing elements start with no group. The
            // referenced table must already exist, and it is created by AddAppraisalElementGroup,
            // whose migration id sorts earlier.
            AddColumn("Appraisal.AppraisalElement", "AppraisalElementGroupCode", c => c.Int());
            CreateIndex("Appraisal.AppraisalElement", "AppraisalElementGroupCode");
            AddForeignKey("Appraisal.AppraisalElement", "AppraisalElementGroupCode", "Appraisal.AppraisalElementGroup", "AppraisalElementGroupCode");
        }
        
        public override void Down() {
            // Removal runs in reverse: first the key, then the index, then the column, because the
            // column cannot be dropped while they depend on it.
            DropForeignKey("Appraisal.AppraisalElement", "AppraisalElementGroupCode", "Appraisal.AppraisalElementGroup");
            DropIndex("Appraisal.AppraisalElement", new[] { "AppraisalElementGroupCode" });
            DropColumn("Appraisal.AppraisalElement", "AppraisalElementGroupCode");
        }
    }
}
