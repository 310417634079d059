/*
 * Calls the controller's private ValidateSaveSignature through reflection and checks both the
 * refusal and its message. The controller is built without running its constructor, and the
 * message is read back from the method's out parameter.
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
    /// A compensation request's final signature sent back needs a comment, and it cannot be saved as still pending.
    /// </summary>
    public class CompensationRequestFinalDayRestSignatureControllerTests
    {
        private static (bool Valid, string Message) Validate(ApprovalStatus approved, string comment)
        {
            // GetUninitializedObject skips the constructor, so no services or context are needed;
            // this holds only as long as the validation reads no instance state.
            var controller = FormatterServices.GetUninitializedObject(typeof(CompensationRequestFinalDayRestSignatureController));
            // The second slot is the out parameter. Invoke writes the message into this array
            // element, which is why it is read from arguments[1] after the call.
            var arguments = new object[] { new CompensationRequestFinalDayRestSignatureModel { Approved = (byte)approved, SignatureComment = comment }, null };
            var valid = (bool)typeof(CompensationRequestFinalDayRestSignatureController).GetMethod("ValidateSaveSignature", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controller, arguments);
            return (valid, (string)arguments[1]);
        }

        [Fact]
        public void AReturnWithoutCommentOrAPendingSignatureIsRefused()
        {
            // An Inversed decision with an empty comment is refused with the inverse-comment
            // message.
            Assert.Equal((false, WFCommonRes.SignatureCommentInverseRequired), Validate(ApprovalStatus.Inversed, ""));
            // A Pending decision is refused even though it has a comment.
            Assert.Equal((false, WFCommonRes.ApprovedActionCantBePending), Validate(ApprovalStatus.Pending, "ok"));
        }
    }
}
