namespace Models.Archive.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UsersFilesArchiveRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UsersFilesArchiveRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Archive.Resources.UsersFilesArchiveRes", typeof(UsersFilesArchiveRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to File date label.
        /// </summary>
        public static string FileDateLabel {
            get {
                return ResourceManager.GetString("FileDateLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to File date required.
        /// </summary>
        public static string FileDateRequired {
            get {
                return ResourceManager.GetString("FileDateRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to File description exceeded max length.
        /// </summary>
        public static string FileDescriptionExceededMaxLength {
            get {
                return ResourceManager.GetString("FileDescriptionExceededMaxLength", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to File description label.
        /// </summary>
        public static string FileDescriptionLabel {
            get {
                return ResourceManager.GetString("FileDescriptionLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to File name exceeded max length.
        /// </summary>
        public static string FileNameExceededMaxLength {
            get {
                return ResourceManager.GetString("FileNameExceededMaxLength", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to File name label.
        /// </summary>
        public static string FileNameLabel {
            get {
                return ResourceManager.GetString("FileNameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to File serial label.
        /// </summary>
        public static string FileSerialLabel {
            get {
                return ResourceManager.GetString("FileSerialLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder code.
        /// </summary>
        public static string FolderCode {
            get {
                return ResourceManager.GetString("FolderCode", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder name exceeded max length.
        /// </summary>
        public static string FolderNameExceededMaxLength {
            get {
                return ResourceManager.GetString("FolderNameExceededMaxLength", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder name label.
        /// </summary>
        public static string FolderNameLabel {
            get {
                return ResourceManager.GetString("FolderNameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder name required.
        /// </summary>
        public static string FolderNameRequired {
            get {
                return ResourceManager.GetString("FolderNameRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Enter file name.
        /// </summary>
        public static string MsgEnterFileName {
            get {
                return ResourceManager.GetString("MsgEnterFileName", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder modification date asc.
        /// </summary>
        public static string MsgFolderModificationDateAsc {
            get {
                return ResourceManager.GetString("MsgFolderModificationDateAsc", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder modification date desc.
        /// </summary>
        public static string MsgFolderModificationDateDesc {
            get {
                return ResourceManager.GetString("MsgFolderModificationDateDesc", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder name asc.
        /// </summary>
        public static string MsgFolderNameAsc {
            get {
                return ResourceManager.GetString("MsgFolderNameAsc", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Folder name desc.
        /// </summary>
        public static string MsgFolderNameDesc {
            get {
                return ResourceManager.GetString("MsgFolderNameDesc", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Parent problem.
        /// </summary>
        public static string MsgParentProblem {
            get {
                return ResourceManager.GetString("MsgParentProblem", resourceCulture);
            }
        }
    }
}
