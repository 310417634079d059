using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// The signed-in user's own settings: photo, default page, favourite menus, the default page
    /// under each main menu and the e-mail notifications the user receives.
    /// </summary>
    public class UserSettingsModel
    {
        public int SecurityUserCode { get; set; }
        public string UserImage { get; set; }
        public int? DefaultMenuCode { get; set; }
        public List<SecurityUserFavoriteMenuModel> UserFavoriteMenus { get; set; } = new List<SecurityUserFavoriteMenuModel>();
        public List<SecurityUserEmailNotificationModel> UserEmailNotifications { get; set; } = new List<SecurityUserEmailNotificationModel>();
        public List<SecurityUserDefaultPageModel> DefaultPagesForParentMenu { get; set; } = new List<SecurityUserDefaultPageModel>();
    }
}
