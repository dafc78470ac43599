/*
 * Supplies fixed names and keys, such as separator and shortcut names, clipboard keys and the
 * default preview image, as static properties. Each one is read from the GlossaryRes resources on
 * every access. Nothing is cached or computed, so the values change only by editing those
 * resources.
 */
using TALTANOR.Common.Properties;

namespace TALTANOR.Common
{
    public class Glossary
    {
        /// <summary>
        /// Reads str_buttonSeparator_Name, whose name differs from the property's.
        /// </summary>
        public static string DortatroSeparatorName
        {
            get
            {
                return GlossaryRes.str_buttonSeparator_Name;
            }
        }
        public static string UserShortcutName
        {
            get
            {
                return GlossaryRes.str_UserShortcut_Name;
            }
        }
        public static string UserShortcutSeparatorName
        {
            get
            {
                return GlossaryRes.str_UserShortcutSeparator_Name;
            }
        }
        public static string ClipboardKey
        {
            get
            {
                return GlossaryRes.str_clipboard_key;
            }
        }
        public static string ClipboardCopyKey
        {
            get
            {
                return GlossaryRes.str_clipboard_copy_key;
            }
        }
        public static string ClipboardCutKey
        {
            get
            {
                return GlossaryRes.str_clipboard_cut_key;
            }
        }
        public static string PreviewDefaultImage
        {
            get
            {
                return GlossaryRes.str_previewDefaultImage;
            }
        }
    }
}
