/*
 * Four operation ids, 1 to 4, for penalty request actions and their signature actions.
 */
namespace Models.Common
{
    public enum SecurityOperationEnum
    {
        PenaltyRequestAction_Edit = 1,
        PenaltyRequestAction_Index = 2,
        PenaltyRequestSignatureAcion_EditDiscount = 3,
        PenaltyRequestSignatureAcion_PenltyRequestSignature = 4
    }
}
