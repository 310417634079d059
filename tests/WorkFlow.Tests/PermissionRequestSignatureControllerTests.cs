/*
 * Calls PermissionRequestSignatureController's private ValidateSaveSignature through reflection on
 * a controller built without its constructor. The decision is given as an ApprovedSignature value.
 */
using System.Reflection;
using System.Runtime.Serialization;
using BLL.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A permission signature sent back for editing needs a comment, and a signature cannot be
    /// saved as still pending.
    /// </summary>
    public class PermissionRequestSignatureControllerTests
    {
        private static (bool Valid, string Message) Validate(ApprovedSignature approved, string comment)
        {
            // No constructor runs, so the validation can rely only on its arguments.
            var controller = FormatterServices.GetUninitializedObject(typeof(PermissionRequestSignatureController));
            // The null second slot receives the out message, which is read back from arguments[1]
            // after Invoke.
            var arguments = new object[] { new PermissionRequestSignatureModel { Approved = (byte)approved, SignatureComment = comment }, null };
            var valid = (bool)typeof(PermissionRequestSignatureController).GetMethod("ValidateSaveSignature", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controller, arguments);
            return (valid, (string)arguments[1]);
        }

        [Fact]
        public void AReturnWithoutCommentOrAPendingSignatureIsRefused()
        {
            // Inverse with an empty comment is a return with no reason, and it is refused.
            Assert.Equal((false, WFCommonRes.SignatureCommentInverseRequired), Validate(ApprovedSignature.Inverse, ""));
            // Pending is refused even with a comment.
            Assert.Equal((false, WFCommonRes.ApprovedActionCantBePending), Validate(ApprovedSignature.Pending, "ok"));
        }
    }
}
