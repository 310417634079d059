using System;
using BLL.Base;
using BLL.Common;
using Models.Base;
using Models.Common;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The rule the e-mail template screen deletes by (EmailTemplateController.Delete), through the program's
    /// own repository over the SQL Server stand-in: a type's default template is refused, and a template saved
    /// as default takes the default from the type's other templates.
    /// </summary>
    public class EmailTemplateControllerTests
    {
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public void The_types_default_template_is_not_deleted()
        {
            int typeCode = 900000 + new Random().Next(99999);
            var repository = new EmailTemplateRepository(BranchDatabase, Languages.English);
            int firstCode = repository.Add(new EmailTemplateModel { Name = "First", EmailTemplateTypeCode = typeCode, IsDefault = true });
            int secondCode = repository.Add(new EmailTemplateModel { Name = "Second", EmailTemplateTypeCode = typeCode, IsDefault = true });

            repository.Delete(secondCode);
            Assert.Equal((int)OperationResult.AlreadyUsed, repository.OperationResult);

            repository.Delete(firstCode);
            Assert.Equal(1, repository.OperationResult);

            repository.Edit(new EmailTemplateModel { EmailTemplateCode = secondCode, Name = "Second", EmailTemplateTypeCode = typeCode });
            repository.Delete(secondCode);
            Assert.Equal(1, repository.OperationResult);
        }
    }
}
