namespace DAL.Appraisal.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class updateAppraisalElementWithGroup : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(updateAppraisalElementWithGroup));
        
        string IMigrationMetadata.Id {
            get { return "201912121338302_updateAppraisalElementWithGroup"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
