/*
 * Calls NewHireRequestSignatureController's private validateSaveSignature through reflection on a
 * controller built without its constructor, and checks the returned flag and the message from the
 * out parameter.
 */
using System.Reflection;
using System.Runtime.Serialization;
using ERPWeb.Areas.WorkFlow.Controllers;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A new hire signature sent back for editing needs a comment, and a signature cannot be saved
    /// as still pending.
    /// </summary>
    public class NewHireRequestSignatureControllerTests
    {
        private static (bool Valid, string Message) Validate(ApprovalStatus approved, string comment)
        {
            // No constructor runs, so the method can rely only on its arguments.
            var controller = FormatterServices.GetUninitializedObject(typeof(NewHireRequestSignatureController));
            var arguments = new object[] { new NewHireRequestSignatureModel { Approved = (byte)approved, SignatureComment = comment }, null };
            // GetMethod matches names case-sensitively, so this lookup depends on the lowercase
            // first letter of validateSaveSignature.
            var valid = (bool)typeof(NewHireRequestSignatureController).GetMethod("validateSaveSignature", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controller, arguments);
            return (valid, (string)arguments[1]);
        }

        [Fact]
        public void AReturnWithoutCommentOrAPendingSignatureIsRefused()
        {
            // NeedInverse with an empty comment is a signature sent back with no reason, and it is
            // refused.
            Assert.Equal((false, WFCommonRes.SignatureCommentInverseRequired), Validate(ApprovalStatus.NeedInverse, ""));
            Assert.Equal((false, WFCommonRes.ApprovedActionCantBePending), Validate(ApprovalStatus.Pending, "ok"));
        }
    }
}
