/*
 * Exposes shared user-interface text, such as button captions, column labels, file and folder
 * messages and printer errors, as static read-only properties. Each getter forwards to the
 * matching entry of the Common_Resources class on every access. Nothing is cached, combined or
 * formatted here, so changing any wording means editing the resource entry rather than this class.
 * Most property names match their resource entry exactly, but a few differ and are noted where
 * they occur.
 */
using TALTANOR.Common.Properties;

namespace TALTANOR.Common
{
    public class CommonStrings
    {
        /// <summary>
        /// Each getter here is a plain read-through; adding new text means adding a resource entry
        /// and a property that returns it.
        /// </summary>
        public static string Text_Ok
        {
            get
            {
                return Common_Resources.Text_Ok;
            }
        }
        public static string Text_Cancel
        {
            get
            {
                return Common_Resources.Text_Cancel;
            }
        }
        public static string Text_Next
        {
            get
            {
                return Common_Resources.Text_Next;
            }
        }
        public static string Text_Finish
        {
            get
            {
                return Common_Resources.Text_Finish;
            }
        }
        public static string Text_Download
        {
            get
            {
                return Common_Resources.Text_Download;
            }
        }
        public static string Text_Continue
        {
            get
            {
                return Common_Resources.Text_Continue;
            }
        }

        public static string Text_Year
        {
            get
            {
                return Common_Resources.Text_Year;
            }
        }

        public static string Text_Make
        {
            get
            {
                return Common_Resources.Text_Make;
            }
        }

        public static string Text_Component
        {
            get
            {
                return Common_Resources.Text_Component;
            }
        }

        public static string Text_Condition
        {
            get
            {
                return Common_Resources.Text_Condition;
            }
        }

        public static string Text_FileName
        {
            get
            {
                return Common_Resources.Text_FileName;
            }
        }

        public static string Text_PresetFileName
        {
            get
            {
                return Common_Resources.Text_PresetFileName;
            }
        }

        public static string Text_Type
        {
            get
            {
                return Common_Resources.Text_Type;
            }
        }

        public static string Text_Modified
        {
            get
            {
                return Common_Resources.Text_Modified;
            }
        }

        public static string Text_FileSize
        {
            get
            {
                return Common_Resources.Text_FileSize;
            }
        }

        /// <summary>
        /// Message strings such as this one are returned exactly as stored, with no formatting
        /// arguments applied in this class.
        /// </summary>
        public static string Text_MaxUserShortcutsAllowedMsg
        {
            get
            {
                return Common_Resources.Text_MaxUserShortcutsAllowedMsg;
            }
        }

        public static string Text_CannotMoveFileMsg
        {
            get
            {
                return Common_Resources.Text_CannotMoveFileMsg;
            }
        }

        public static string Text_FileAlreadyExists
        {
            get
            {
                return Common_Resources.Text_FileAlreadyExists;
            }
        }

        public static string Text_FolderAlreadyExists
        {
            get
            {
                return Common_Resources.Text_FolderAlreadyExists;
            }
        }

        public static string Text_FolderNotExist
        {
            get
            {
                return Common_Resources.Text_FolderNotExist;
            }
        }

        public static string Text_FolderNotExistPrompt
        {
            get
            {
                return Common_Resources.Text_FolderNotExistPrompt;
            }
        }

        public static string Text_ErrorOccurred
        {
            get
            {
                return Common_Resources.Text_ErrorOccurred;
            }
        }

        /// <summary>
        /// Strings used by the application shell keep a Text_App_ prefix in both the property name
        /// and the resource name.
        /// </summary>
        public static string Text_App_ShortcutTo
        {
            get
            {
                return Common_Resources.Text_App_ShortcutTo;
            }
        }

        public static string Text_App_ToolsMenuOptions
        {
            get
            {
                return Common_Resources.Text_App_ToolsMenuOptions;
            }
        }
        public static string Text_Save
        {
            get
            {
                return Common_Resources.Text_Save;
            }
        }

        /// <summary>
        /// Property and resource names differ here: this reads the entry Text_NoPrinter.
        /// </summary>
        public static string Text_NoPrinters_Installed
        {
            get
            {
                return Common_Resources.Text_NoPrinter;
            }
        }

        /// <summary>
        /// Reads the resource entry Text_PrintingExceptionMsg, which carries an extra Msg suffix.
        /// </summary>
        public static string Text_PrintingException
        {
            get
            {
                return Common_Resources.Text_PrintingExceptionMsg;
            }
        }

        /// <summary>
        /// Reads Text_InstalledPrinter_error, whose spelling and casing differ from the property
        /// name.
        /// </summary>
        public static string Text_InstalledPrinterError
        {
            get
            {
                return Common_Resources.Text_InstalledPrinter_error;
            }
        }

        public static string Text_Install
        {
            get
            {
                return Common_Resources.Text_Install;
            }
        }

        public static string Text_Back
        {
            get
            {
                return Common_Resources.Text_Back;
            }
        }



        /// <summary>
        /// Reads the button caption entry Text_Button_Reload; there is no Text_Reload entry behind
        /// it.
        /// </summary>
        public static string Text_Reload
        {
            get
            {
                return Common_Resources.Text_Button_Reload;
            }
        }

    }
}
