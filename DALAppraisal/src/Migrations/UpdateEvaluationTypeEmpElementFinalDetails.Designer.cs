namespace DAL.Appraisal.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class UpdateEvaluationTypeEmpElementFinalDetails : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEvaluationTypeEmpElementFinalDetails));
        
        string IMigrationMetadata.Id
        {
            get { return "202209271112175_UpdateEvaluationTypeEmpElementFinalDetails"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
