namespace TALTANOR.Update.VisualComponents.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class UpdateVisComps_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UpdateVisComps_Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TALTANOR.Update.VisualComponents.Properties.UpdateVisComps_Resources", typeof(UpdateVisComps_Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Error_Invalid_Ex_Serial_Number {
            get {
                return ResourceManager.GetString("Error_Invalid_Ex_Serial_Number", resourceCulture);
            }
        }
        
        internal static string Label_Field_Address {
            get {
                return ResourceManager.GetString("Label_Field_Address", resourceCulture);
            }
        }
        
        internal static string Label_Field_Address2 {
            get {
                return ResourceManager.GetString("Label_Field_Address2", resourceCulture);
            }
        }
        
        internal static string Label_Field_City {
            get {
                return ResourceManager.GetString("Label_Field_City", resourceCulture);
            }
        }
        
        internal static string Label_Field_Country {
            get {
                return ResourceManager.GetString("Label_Field_Country", resourceCulture);
            }
        }
        
        internal static string Label_Field_Email {
            get {
                return ResourceManager.GetString("Label_Field_Email", resourceCulture);
            }
        }
        
        internal static string Label_Field_ExternalSerial {
            get {
                return ResourceManager.GetString("Label_Field_ExternalSerial", resourceCulture);
            }
        }
        
        internal static string Label_Field_Fax {
            get {
                return ResourceManager.GetString("Label_Field_Fax", resourceCulture);
            }
        }
        
        internal static string Label_Field_FirstName {
            get {
                return ResourceManager.GetString("Label_Field_FirstName", resourceCulture);
            }
        }
        
        internal static string Label_Field_LastName {
            get {
                return ResourceManager.GetString("Label_Field_LastName", resourceCulture);
            }
        }
        
        internal static string Label_Field_Phone {
            get {
                return ResourceManager.GetString("Label_Field_Phone", resourceCulture);
            }
        }
        
        internal static string Label_Field_Province {
            get {
                return ResourceManager.GetString("Label_Field_Province", resourceCulture);
            }
        }
        
        internal static string Label_Field_ResellerCode {
            get {
                return ResourceManager.GetString("Label_Field_ResellerCode", resourceCulture);
            }
        }
        
        internal static string Label_Field_ShopName {
            get {
                return ResourceManager.GetString("Label_Field_ShopName", resourceCulture);
            }
        }
        
        internal static string Label_Field_ZIP {
            get {
                return ResourceManager.GetString("Label_Field_ZIP", resourceCulture);
            }
        }
        
        internal static string Text_ACK_Statement {
            get {
                return ResourceManager.GetString("Text_ACK_Statement", resourceCulture);
            }
        }
        
        internal static string Text_Activation_DownloadMsg {
            get {
                return ResourceManager.GetString("Text_Activation_DownloadMsg", resourceCulture);
            }
        }
        
        internal static string TEXT_Activation_READY_MSG {
            get {
                return ResourceManager.GetString("TEXT_Activation_READY_MSG", resourceCulture);
            }
        }
        
        internal static string TEXT_Activation_READY_PROMPT {
            get {
                return ResourceManager.GetString("TEXT_Activation_READY_PROMPT", resourceCulture);
            }
        }
        
        internal static string Text_ActivationGuideMsg {
            get {
                return ResourceManager.GetString("Text_ActivationGuideMsg", resourceCulture);
            }
        }
        
        internal static string Text_ActivationRequiredMsg {
            get {
                return ResourceManager.GetString("Text_ActivationRequiredMsg", resourceCulture);
            }
        }
        
        internal static string Text_ApplyingUpdateDoNotUnplugMsg {
            get {
                return ResourceManager.GetString("Text_ApplyingUpdateDoNotUnplugMsg", resourceCulture);
            }
        }
        
        internal static string Text_ApplyingUpdateMsg {
            get {
                return ResourceManager.GetString("Text_ApplyingUpdateMsg", resourceCulture);
            }
        }
        
        internal static string Text_CheckingForUpdatesMsg {
            get {
                return ResourceManager.GetString("Text_CheckingForUpdatesMsg", resourceCulture);
            }
        }
        
        internal static string Text_CloseAppForUpdateMsg {
            get {
                return ResourceManager.GetString("Text_CloseAppForUpdateMsg", resourceCulture);
            }
        }
        
        internal static string Text_CloseAppForUpdateTitle {
            get {
                return ResourceManager.GetString("Text_CloseAppForUpdateTitle", resourceCulture);
            }
        }
        
        internal static string Text_ConfirmCancelUpdateMsg {
            get {
                return ResourceManager.GetString("Text_ConfirmCancelUpdateMsg", resourceCulture);
            }
        }
        
        internal static string Text_ConfirmCancelUpdateTitle {
            get {
                return ResourceManager.GetString("Text_ConfirmCancelUpdateTitle", resourceCulture);
            }
        }
        
        internal static string Text_DownloadingUpdateMsg {
            get {
                return ResourceManager.GetString("Text_DownloadingUpdateMsg", resourceCulture);
            }
        }
        
        internal static string Text_FollowingUpdateAvailableMsg {
            get {
                return ResourceManager.GetString("Text_FollowingUpdateAvailableMsg", resourceCulture);
            }
        }
        
        internal static string Text_Next_Navigation {
            get {
                return ResourceManager.GetString("Text_Next_Navigation", resourceCulture);
            }
        }
        
        internal static string Text_Registration_Info {
            get {
                return ResourceManager.GetString("Text_Registration_Info", resourceCulture);
            }
        }
        
        internal static string Text_Sale_Info_Page {
            get {
                return ResourceManager.GetString("Text_Sale_Info_Page", resourceCulture);
            }
        }
        
        internal static string Text_Size {
            get {
                return ResourceManager.GetString("Text_Size", resourceCulture);
            }
        }
        
        internal static string Text_SuccessUpdateToVersionMsg {
            get {
                return ResourceManager.GetString("Text_SuccessUpdateToVersionMsg", resourceCulture);
            }
        }
        
        internal static string Text_UpdateAvailableForMsg {
            get {
                return ResourceManager.GetString("Text_UpdateAvailableForMsg", resourceCulture);
            }
        }
        
        internal static string Text_UpdateFailedMsg {
            get {
                return ResourceManager.GetString("Text_UpdateFailedMsg", resourceCulture);
            }
        }
        
        internal static string Text_UpdateFailedVerifyConnectionMsg {
            get {
                return ResourceManager.GetString("Text_UpdateFailedVerifyConnectionMsg", resourceCulture);
            }
        }
        
        internal static string Text_UpdateNotCompletedMsg {
            get {
                return ResourceManager.GetString("Text_UpdateNotCompletedMsg", resourceCulture);
            }
        }
        
        internal static string Text_UpdateServerProblemMsg {
            get {
                return ResourceManager.GetString("Text_UpdateServerProblemMsg", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_Applying {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_Applying", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_ApplyingMsg {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_ApplyingMsg", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_Checking {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_Checking", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_CheckingPrompt {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_CheckingPrompt", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_ContinuePrompt {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_ContinuePrompt", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_DL_bytesDL {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_DL_bytesDL", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_DL_of {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_DL_of", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_DLComplete {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_DLComplete", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_DLCompleteInstall {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_DLCompleteInstall", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_DLDownloading {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_DLDownloading", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_dlgTitle {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_dlgTitle", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_DLPrompt {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_DLPrompt", resourceCulture);
            }
        }
        
        internal static string Text_UpdateWiz_NoUpdatesFoundMsg {
            get {
                return ResourceManager.GetString("Text_UpdateWiz_NoUpdatesFoundMsg", resourceCulture);
            }
        }
        
        internal static string Text_Version {
            get {
                return ResourceManager.GetString("Text_Version", resourceCulture);
            }
        }
    }
}
