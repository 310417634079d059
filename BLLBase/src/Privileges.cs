/*
 * Names numeric privilege ids. Each member's value is the id itself, and the values run without
 * gaps from 8001 to 8047. Renaming a member keeps its id, while changing a number changes which
 * privilege the member stands for.
 */
namespace BLL.Base
{
    /// <summary>
    /// Privilege ids of setup and request screens of the areas (finger areas, personal lookups,
    /// air tickets, tracks, medical insurance), numbered from 8001 after the privilege lists of
    /// Models.Base.
    /// </summary>
    public enum Privileges
    {
        FingerAreaView = 8001,
        FingerAreaDetails = 8002,
        FingerAreaAdd = 8003,
        FingerAreaEdit = 8004,
        FingerAreaDelete = 8005,
        FingerAreaEmployeeView = 8006,
        /// <summary>
        /// From here through Military, each of the five lookup screens takes five consecutive ids,
        /// in the order screen, _Edit, _New, _Add, _Delete.
        /// </summary>
        HealthInsuranceType = 8007,
        HealthInsuranceType_Edit = 8008,
        HealthInsuranceType_New = 8009,
        HealthInsuranceType_Add = 8010,
        HealthInsuranceType_Delete = 8011,
        PromotionReason = 8012,
        PromotionReason_Edit = 8013,
        PromotionReason_New = 8014,
        PromotionReason_Add = 8015,
        PromotionReason_Delete = 8016,
        InvestigationRelatedType = 8017,
        InvestigationRelatedType_Edit = 8018,
        InvestigationRelatedType_New = 8019,
        InvestigationRelatedType_Add = 8020,
        InvestigationRelatedType_Delete = 8021,
        DocumentsTypes = 8022,
        DocumentsTypes_Edit = 8023,
        DocumentsTypes_New = 8024,
        DocumentsTypes_Add = 8025,
        DocumentsTypes_Delete = 8026,
        Military = 8027,
        Military_Edit = 8028,
        Military_New = 8029,
        Military_Add = 8030,
        Military_Delete = 8031,
        WorkSettings = 8032,
        EditWorkSettings = 8033,
        /// <summary>
        /// The air ticket request ids run in the order view, add, edit, cancel, delete.
        /// </summary>
        AirTicketViewRequest = 8034,
        AirTicketAddRequest = 8035,
        AirTicketEditRequest = 8036,
        AirTicketCancelRequest = 8037,
        AirTicketDeleteRequest = 8038,
        CopyAccessPermissions = 8039,
        ViewMedicalInsuranceCancelRequestSignature = 8040,
        EditMedicalInsuranceCancelRequestSignature = 8041,
        AddMedicalInsuranceCancelRequestSignature = 8042,
        /// <summary>
        /// New members continue after 8047. PermissionOption begins at 8301, so ids up to 8300 do
        /// not clash with it.
        /// </summary>
        VoucherPayment = 8043,
        VoucherPaymentSaveNew = 8044,
        VoucherPaymentDelete = 8045,
        VoucherReceiptSaveNew = 8046,
        VoucherReceiptEditNew = 8047
    }
}
