namespace Models.Archive
{
    /// <summary>
    /// Plain list item with no table mapping. HaveEmployee is a nullable flag and IsVisible
    /// controls whether the type is shown on the privilege screen.
    /// </summary>
    public class UserTypeModel
    {
        /// <summary>
        /// كود نوع المستخدم
        /// </summary>
        public int UserTypeCode { get; set; }

        /// <summary>
        /// نوع المستخدم
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// وصف المستخدم
        /// </summary>
        public string ArabicName { get; set; }

        /// <summary>
        /// يجب ان يكون المستخدم موظف؟
        /// </summary>
        public bool? HaveEmployee { get; set; }

        /// <summary>
        /// التصنيف الخاص بالمستخدم ان وجد
        /// </summary>
        public int? OrganizationCategoryCode { get; set; }

        /// <summary>
        /// الحقل لتخبيره من شاشة الصلاحيات
        /// </summary>
        public bool IsVisible { get; set; }
    }
}
