/*
 * Opens the system's MAPI mail-compose dialog with a subject, body, recipients and file
 * attachments already filled in. ShowDialog starts a background STA thread that converts the
 * recipients and the file list into unmanaged MAPI structures, signals the waiting caller, then
 * calls MAPISendMail and frees that memory once the call returns. The caller therefore gets
 * control back as soon as the message is built, not when the dialog closes. A non-zero MAPI return
 * code is mapped to a text and a severity, and only severe codes produce a message box.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TALTANOR.Common.Properties;

namespace TALTANOR.Common
{
    public class MAPIMailMessage
    {
        /// <summary>
        /// Values run 1, 2 and 3 and are passed straight through as the MAPI recipient class.
        /// </summary>
        public enum RecipientType { To = 1, CC, BCC };

        private string _subject;
        private string _body;

        private RecipientCollection _recipientCollection;

        /// <summary>
        /// Attachment paths; each entry is sent both as the file path and as its display name.
        /// </summary>
        private List<string> _files;
        /// <summary>
        /// Created unsignaled; the worker thread sets it once the message is built, and ShowDialog
        /// waits on it.
        /// </summary>
        private ManualResetEvent _manualResetEvent;

        public MAPIMailMessage()
        {
            _files = new List<string>();
            _recipientCollection = new RecipientCollection();
            _manualResetEvent = new ManualResetEvent(false);
        }

        public MAPIMailMessage(string subject)
            : this()
        {
            _subject = subject;
        }

        public MAPIMailMessage(string subject, string body)
            : this()
        {
            _subject = subject;
            _body = body;
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }

        public RecipientCollection Recipients
        {
            get { return _recipientCollection; }
        }

        public List<string> Files
        {
            get { return _files; }
        }

        public void ShowDialog()
        {
            Thread thread = new Thread(new ThreadStart(_ShowMail));
            // A background thread does not keep the process alive if the application exits while
            // the dialog is open.
            thread.IsBackground = true;
            // The apartment must be chosen before Start; STA is the model that UI and COM-based
            // calls such as the compose dialog expect.
            thread.ApartmentState = ApartmentState.STA;
            thread.Start();
            // Waits only until _ShowMail has filled in the message, which happens before the
            // native call, so the dialog may still be open when this returns.
            _manualResetEvent.WaitOne();
            // Returning the event to unsignaled makes a later ShowDialog on the same instance wait
            // again instead of passing straight through.
            _manualResetEvent.Reset();
        }

        #region helper methods and data

        /// <summary>
        /// Sequential layout makes the marshaler write these fields in declared order to match the
        /// native file descriptor; the string fields become pointers to separately allocated ANSI
        /// strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiFileDescriptor
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type = IntPtr.Zero;
        }

        internal class MAPIHelperInterop
        {
            public const int MAPI_LOGON_UI = 0x00000001;

            /// <summary>
            /// Fields follow the native message structure's order; the object is passed by
            /// reference to MAPISendMail, and Recipients and Files point at arrays built by
            /// RecipientCollection and _AllocAttachments.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public class MapiMessage
            {
                public int Reserved;
                public string Subject;
                public string NoteText;
                public string MessageType;
                public string DateReceived;
                public string ConversationID;
                public int Flags;
                public IntPtr Originator = IntPtr.Zero;
                public int RecipientCount;
                public IntPtr Recipients = IntPtr.Zero;
                public int FileCount;
                public IntPtr Files = IntPtr.Zero;
            }

            [StructLayout(LayoutKind.Sequential)]
            public class MapiRecipDesc
            {
                public int Reserved;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int eIDSize;
                public IntPtr EntryID = IntPtr.Zero;
            }

            [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
            public static extern int MAPILogon(IntPtr hwnd, string prf,
                                        string pw, int flg, int rsv, ref IntPtr sess);

            /// <summary>
            /// With no CharSet given, the strings inside MapiMessage marshal as ANSI, like
            /// MAPILogon's explicit setting.
            /// </summary>
            [DllImport("MAPI32.DLL")]
            public static extern int MAPISendMail(IntPtr session, IntPtr hwnd,
                               MapiMessage message, int flg, int rsv);

            /// <summary>
            /// A private constructor keeps this holder of constants, structures and imports from
            /// being created from outside.
            /// </summary>
            private MAPIHelperInterop()
            {
            }
        }

        /// <summary>
        /// Walks the block written by _AllocAttachments one descriptor at a time, letting
        /// DestroyStructure free the native strings each one points to, then frees the block
        /// itself. It relies on FileCount still matching the number of descriptors written; a zero
        /// Files pointer means nothing was allocated and nothing is freed.
        /// </summary>
        private void _DeallocFiles(MAPIHelperInterop.MapiMessage message)
        {
            if (message.Files != IntPtr.Zero)
            {
                Type fileDescType = typeof(MapiFileDescriptor);
                int fileDescSize = Marshal.SizeOf(fileDescType);
                long runptr = (long)message.Files;
                for (int i = 0; i < message.FileCount; i++)
                {
                    Marshal.DestroyStructure((IntPtr)runptr, fileDescType);
                    runptr += fileDescSize;
                }
                Marshal.FreeHGlobal(message.Files);
            }
        }

        /// <summary>
        /// Returns an unmanaged array of file descriptors, one per path in list order, and its
        /// length through fileCount. With no list, an empty list or more than 100 paths it returns
        /// a zero pointer and a count of 0, so the mail goes out without attachments. For example,
        /// 3 paths allocate 3 times the descriptor size in bytes.
        /// </summary>
        private IntPtr _AllocAttachments(out int fileCount)
        {
            fileCount = 0;
            if (_files == null)
                return IntPtr.Zero;

            if ((_files.Count <= 0) || (_files.Count > 100))
                return IntPtr.Zero;

            Type fileDescType = typeof(MapiFileDescriptor);
            int fileDescSize = Marshal.SizeOf(fileDescType);
            IntPtr attPtr = Marshal.AllocHGlobal(_files.Count * fileDescSize);

            // One managed descriptor is reused; StructureToPtr copies its current values into each
            // slot, so changing name and path on each pass is enough.
            MapiFileDescriptor fileDesc = new MapiFileDescriptor();
            fileDesc.position = -1;
            long ptr = (long)attPtr;
            for (int i = 0; i < _files.Count; i++)
            {
                fileDesc.name = _files[i];
                fileDesc.path = _files[i];
                // false for fDeleteOld because each slot is fresh memory with no earlier strings
                // to free.
                Marshal.StructureToPtr(fileDesc, (IntPtr)ptr, false);
                ptr += fileDescSize;
            }
            fileCount = _files.Count;
            return attPtr;
        }

        private void _ShowMail()
        {
            _ShowMail(null);
        }

        private void _ShowMail(object ignore)
        {
            MAPIHelperInterop.MapiMessage msg = new MAPIHelperInterop.MapiMessage();

            // The recipient array lives only inside this using block, so it is freed after
            // MAPISendMail returns and has been read.
            using ( RecipientCollection.InteropRecipientCollection interop =
                    _recipientCollection.GetInteropRepresentation())
            {
                msg.Subject = _subject;
                msg.NoteText = _body;
                msg.Recipients = interop.Handle;
                // The count comes from the same collection the array was built from, so it matches
                // the number of entries written.
                msg.RecipientCount = _recipientCollection.Count;

                if (_files.Count > 0)
                    msg.Files = _AllocAttachments(out msg.FileCount);

                // Signaled before the blocking native call, so ShowDialog returns while the
                // compose dialog is still up.
                _manualResetEvent.Set();

                int error = MAPIHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero,
                            msg, 0x00000008, 0);

                // Freed only after the call returns, because MAPI reads the descriptors and their
                // strings during the call.
                if (_files.Count > 0)
                    _DeallocFiles(msg);

                // Codes of Normal severity, such as 1 when the user aborts, end here without any
                // message to the user.
                if (0 != error)
                {
                    ErrorSeverity severity;
                    string errorMessage;
                    GetErrorDetail(error, out severity, out errorMessage);
                    string errorText = "Email Error! \n" + errorMessage + " (code = " + error + ").";
                    if (severity == ErrorSeverity.Severe)
                    {
                        MessageBox.Show(Common_Resources.Text_Email_Error_Severe, Common_Resources.Text_Email_Error_Caption);
                    }
                }
            }
        }

        private void _LogErrorMapi(int errorCode)
        {
            ErrorSeverity severity;
            string errorMessage;
            GetErrorDetail(errorCode, out severity, out errorMessage);
            string errorText = "Email Error! \n" + errorMessage + " (code = " + errorCode + ").";
        }

        enum ErrorSeverity { Severe = 0, Normal = 1 };

        /// <summary>
        /// Maps a MAPI return code to a text and a severity. Both start as Severe and empty, so a
        /// code that is not listed, such as 7, comes back Severe with no text. Codes 1, 14, 15, 16,
        /// 18, 21 and 25 are set to Normal; every other listed code stays Severe.
        /// </summary>
        private static void GetErrorDetail(int errorCode, out ErrorSeverity errorSeverity, out string error)
        {
            errorSeverity = ErrorSeverity.Severe;
            error = String.Empty;
            switch (errorCode)
            {
                case 1:
                    errorSeverity = ErrorSeverity.Normal;
                    error = "User Aborted Email";
                    break;
                case 2:
                    error = "Error in Email transaction";
                    break;
                case 3:
                    error = "Error in Email transaction: Login Failure.";
                    break;
                case 4:
                    error = "Error in Email transaction: Disk full.";
                    break;
                case 5:
                    error = "Error in Email transaction: Insufficient memory.";
                    break;
                case 6:
                    error = "Error in Email transaction: Block too small.";
                    break;
                case 8:
                    error = "Error in Email transaction: Too many sessions.";
                    break;
                case 9:
                    error = "Error in Email transaction: Too many files.";
                    break;
                case 10:
                    error = "Error in Email transaction: Too many recipients.";
                    break;
                case 11:
                    error = "Error in Email transaction: Attachment not found.";
                    break;
                case 12:
                    error = "Error in Email transaction: Attachment open failure.";
                    break;
                case 13:
                    error = "Error in Email transaction: Attachment Write Failure.";
                    break;
                case 14:
                    errorSeverity = ErrorSeverity.Normal;
                    error = "Error in Email transaction: Unknown recipient.";
                    break;
                case 15:
                    errorSeverity = ErrorSeverity.Normal;
                    error = "Error in Email transaction: Bad recipient type.";
                    break;
                case 16:
                    errorSeverity = ErrorSeverity.Normal;
                    error = "Error in Email transaction: No messages.";
                    break;
                case 17:
                    error = "Error in Email transaction: Invalid message.";
                    break;
                case 18:
                    errorSeverity = ErrorSeverity.Normal;
                    error = "Error in Email transaction: Text too large.";
                    break;
                case 19:
                    error = "Error in Email transaction: Invalid session.";
                    break;
                case 20:
                    error = "Error in Email transaction: Type not supported.";
                    break;
                case 21:
                    errorSeverity = ErrorSeverity.Normal;
                    error = "Error in Email transaction: Ambiguous recipient.";
                    break;
                case 22:
                    error = "Error in Email transaction: Message in use.";
                    break;
                case 23:
                    error = "Error in Email transaction: Network failure.";
                    break;
                case 24:
                    error = "Error in Email transaction: Invalid edit fields.";
                    break;
                case 25:
                    errorSeverity = ErrorSeverity.Normal;
                    error = "Error in Email transaction: Invalid Recipients.";
                    break;
                case 26:
                    error = "Error in Email transaction: Not supported.";
                    break;
                case 999:
                    error = "Error in Email transaction: No Library.";
                    break;
                case 998:
                    error = "Error in Email transaction: Invalid parameter.";
                    break;
            }
        }
        #endregion
    }
}
