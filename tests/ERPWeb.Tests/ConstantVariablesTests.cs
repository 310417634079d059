/*
 * Checks the exact Kendo grid template built for a single yes/no case, including the closing #}#
 * that ends its if block.
 */
using Xunit;

namespace ERPWeb.Tests
{
    /// <summary>
    /// The grid templates the site's constants build.
    /// </summary>
    public class ConstantVariablesTests
    {
        [Fact]
        public void AOneCaseBadgeTemplateClosesItsCodeBlock()
        {
            var template = ConstantVariables.GetKendoGridColumnYesNoMultiCases(new[] { "IsActive" }, new[] { "Active" });

            Assert.Equal("#if(IsActive){#<div class='badge rounded bg-label-success px-4'> Active</div>#}# ", template);
        }
    }
}
