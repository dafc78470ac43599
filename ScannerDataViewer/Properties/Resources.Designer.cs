namespace ScannerDataViewer.Properties {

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
                    resourceMan = new global::System.Resources.ResourceManager("ScannerDataViewer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to About ShopStream Connect Scanner DataViewer.
        /// </summary>
        internal static string AboutShopStreamConnectScannerDataViewer {
            get {
                return ResourceManager.GetString("AboutShopStreamConnectScannerDataViewer");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;About ShopStream Connect Scanner DataViewer....
        /// </summary>
        internal static string AboutShopStreamDataViewer {
            get {
                return ResourceManager.GetString("AboutShopStreamDataViewer");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ShopStream Connect Scanner DataViewer.
        /// </summary>
        internal static string AboutText {
            get {
                return ResourceManager.GetString("AboutText");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Contents.
        /// </summary>
        internal static string ContentsMenuItem {
            get {
                return ResourceManager.GetString("ContentsMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to © DortaTro Incorporated. All rights reserved..
        /// </summary>
        internal static string DortaTroIncorporatedAllRightsReserved {
            get {
                return ResourceManager.GetString("DortaTroIncorporatedAllRightsReserved");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error opening file.
        /// </summary>
        internal static string ErrorOpeningFile {
            get {
                return ResourceManager.GetString("ErrorOpeningFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E&amp;xit.
        /// </summary>
        internal static string ExitMenuItem {
            get {
                return ResourceManager.GetString("ExitMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanner data files|*.spm;*.spp;*.scm;*.scs;*.scp;*.pids;*.lcm;*.LCM|All files|*.*.
        /// </summary>
        internal static string FileFilter {
            get {
                return ResourceManager.GetString("FileFilter");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;File.
        /// </summary>
        internal static string FileMenuItem {
            get {
                return ResourceManager.GetString("FileMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Graphs only.
        /// </summary>
        internal static string GraphsOnlyMenuItem {
            get {
                return ResourceManager.GetString("GraphsOnlyMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print Pre&amp;view Graphs....
        /// </summary>
        internal static string GraphsPrintPreView {
            get {
                return ResourceManager.GetString("GraphsPrintPreView");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Help.
        /// </summary>
        internal static string HelpMenuItem {
            get {
                return ResourceManager.GetString("HelpMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Load....
        /// </summary>
        internal static string LoadMenuItem {
            get {
                return ResourceManager.GetString("LoadMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OKButtonText {
            get {
                return ResourceManager.GetString("OKButtonText");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Only version 1 SPM files can be read..
        /// </summary>
        internal static string OnlyVersionOneSpmFiles {
            get {
                return ResourceManager.GetString("OnlyVersionOneSpmFiles");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open - {0}.
        /// </summary>
        internal static string OpenFile {
            get {
                return ResourceManager.GetString("OpenFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please consult the ShopStream Connect user's manual for more information..
        /// </summary>
        internal static string PleaseConsultShopStreamConnectUserSManualForMoreInformation {
            get {
                return ResourceManager.GetString("PleaseConsultShopStreamConnectUserSManualForMoreInformation");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Print Graphs....
        /// </summary>
        internal static string PrintGraphsMenuItem {
            get {
                return ResourceManager.GetString("PrintGraphsMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Properties....
        /// </summary>
        internal static string PropertiesMenuItem {
            get {
                return ResourceManager.GetString("PropertiesMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Properties....
        /// </summary>
        internal static string PropertiesMenuItem2 {
            get {
                return ResourceManager.GetString("PropertiesMenuItem2");
            }
        }

        internal static System.Drawing.Bitmap PropertiesNut {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("PropertiesNut")));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This file is version {0}.{1}Only SCM files up to version {2} can be read..
        /// </summary>
        internal static string SCMSupportedFiles {
            get {
                return ResourceManager.GetString("SCMSupportedFiles");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ShopStream Connect Scanner DataViewer.
        /// </summary>
        internal static string ShopStreamConnectScannerDataViewer {
            get {
                return ResourceManager.GetString("ShopStreamConnectScannerDataViewer");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ShopStream Connect Scanner DataViewer version {0}.
        /// </summary>
        internal static string ShopStreamScannerDataViewerV {
            get {
                return ResourceManager.GetString("ShopStreamScannerDataViewerV");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text &amp;and graphs.
        /// </summary>
        internal static string TextAndGraphsMenuItem {
            get {
                return ResourceManager.GetString("TextAndGraphsMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Text only.
        /// </summary>
        internal static string TextOnlyMenuItem {
            get {
                return ResourceManager.GetString("TextOnlyMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} cannot read {1} files..
        /// </summary>
        internal static string TheAppCannotReadTheFiles {
            get {
                return ResourceManager.GetString("TheAppCannotReadTheFiles");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The application cannot find the file {0}..
        /// </summary>
        internal static string TheApplicationCannotFindTheFile {
            get {
                return ResourceManager.GetString("TheApplicationCannotFindTheFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Tools.
        /// </summary>
        internal static string ToolsMenuItem {
            get {
                return ResourceManager.GetString("ToolsMenuItem");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;View.
        /// </summary>
        internal static string ViewMenuItem {
            get {
                return ResourceManager.GetString("ViewMenuItem");
            }
        }

        internal static System.Drawing.Bitmap Viewer_Scanner_app {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Viewer_Scanner_app")));
            }
        }
    }
}
