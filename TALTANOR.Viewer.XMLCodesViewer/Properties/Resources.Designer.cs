namespace TALTANOR.Viewer.XMLCodesViewer.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TALTANOR.Viewer.XMLCodesViewer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DortaTro.
        /// </summary>
        internal static string Text_CompanyName {
            get {
                return ResourceManager.GetString("Text_CompanyName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All rights reserved..
        /// </summary>
        internal static string Text_CopyrightRightsStatement {
            get {
                return ResourceManager.GetString("Text_CopyrightRightsStatement");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The codes file could not be read..
        /// </summary>
        internal static string Text_ErrorMessage_BadCodesFile {
            get {
                return ResourceManager.GetString("Text_ErrorMessage_BadCodesFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        internal static string Text_MainWindow_MenuItem_About {
            get {
                return ResourceManager.GetString("Text_MainWindow_MenuItem_About");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        internal static string Text_MainWindow_MenuItem_Exit {
            get {
                return ResourceManager.GetString("Text_MainWindow_MenuItem_Exit");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        internal static string Text_MainWindow_MenuItem_File {
            get {
                return ResourceManager.GetString("Text_MainWindow_MenuItem_File");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string Text_MainWindow_MenuItem_Help {
            get {
                return ResourceManager.GetString("Text_MainWindow_MenuItem_Help");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string Text_MainWindow_MenuItem_Print {
            get {
                return ResourceManager.GetString("Text_MainWindow_MenuItem_Print");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print Preview.
        /// </summary>
        internal static string Text_MainWindow_MenuItem_PrintPreview {
            get {
                return ResourceManager.GetString("Text_MainWindow_MenuItem_PrintPreview");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User's Manual.
        /// </summary>
        internal static string Text_MainWindow_MenuItem_UsersManual {
            get {
                return ResourceManager.GetString("Text_MainWindow_MenuItem_UsersManual");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vehicle Codes.
        /// </summary>
        internal static string Text_MainWindow_SectionTitle_VehicleCodes {
            get {
                return ResourceManager.GetString("Text_MainWindow_SectionTitle_VehicleCodes");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vehicle Information.
        /// </summary>
        internal static string Text_MainWindow_SectionTitle_VehicleInfo {
            get {
                return ResourceManager.GetString("Text_MainWindow_SectionTitle_VehicleInfo");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Codes Viewer.
        /// </summary>
        internal static string Text_MainWindow_Title {
            get {
                return ResourceManager.GetString("Text_MainWindow_Title");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string Text_OK_Button {
            get {
                return ResourceManager.GetString("Text_OK_Button");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string Text_Version {
            get {
                return ResourceManager.GetString("Text_Version");
            }
        }
    }
}
