using System;
using BLL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The workflow context (WorkFlowEntities, its database-first model embedded in DAL.WorkFlow) over the SQL Server
    /// stand-in, through the program's own repositories.
    /// </summary>
    public class WorkFlowTests
    {
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        static WorkFlowTests()
        {
            Mappings.Initialize();
        }

        [Fact]
        public void A_direction_saved_through_the_repository_reads_back_by_its_generated_code()
        {
            string name = "Direction " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var writer = new DirectionRepository(BranchDatabase, Languages.English);
            int code = writer.Add(new DirectionModel { Name = name, Arabic_Name = name + " ar" });
            writer.Dispose();
            Assert.Equal(1, writer.OperationResult);

            // A second repository (its own context) reads the row from the database.
            var reader = new DirectionRepository(BranchDatabase, Languages.English);
            DirectionModel saved = reader.GetById(code);
            Assert.Equal(name, saved.Name);
            Assert.Equal(name + " ar", saved.Arabic_Name);
            Assert.Contains(reader.GetDirections(), d => d.DirectionCode == code && d.Name == name);
            reader.Dispose();
        }

        [Fact]
        public void An_edited_resignation_request_keeps_what_the_edit_wrote()
        {
            // WorkFlowEntities detects no changes by itself, so the repository's edit must ask it to.
            var writer = new ResignationRequestRepository(BranchDatabase, Languages.English);
            int code = writer.Add(new ResignationRequestModel { EmployeeCode = 1, TrackCode = 2, Comment = "first", ResignationDate = new DateTime(2031, 1, 31),
                CreationDate = DateTime.Now });
            var request = writer.GetById(code);
            request.Comment = "edited";
            request.ResignationDate = new DateTime(2031, 2, 28);
            writer.Edit(request);
            writer.Dispose();

            var reader = new ResignationRequestRepository(BranchDatabase, Languages.English);
            ResignationRequestModel saved = reader.GetById(code);
            reader.Delete(code);
            reader.Dispose();
            Assert.Equal("edited", saved.Comment);
            Assert.Equal(new DateTime(2031, 2, 28), saved.ResignationDate);
        }
    }
}
