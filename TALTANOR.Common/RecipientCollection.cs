/*
 * Keeps a typed list of Recipient objects with shortcut Add overloads, plus a disposable struct
 * that lays all recipients out as one unmanaged array of MAPI recipient descriptors.
 * MAPIMailMessage gets that struct inside a using block, passes Handle and the collection's Count
 * to MAPISendMail, and the struct frees the array when disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TALTANOR.Common
{
    public class RecipientCollection : CollectionBase
    {
        /// <summary>
        /// Every Add overload ends here; the indexer casts entries back to Recipient.
        /// </summary>
        public void Add(Recipient value)
        {
            this.List.Add(value);
        }

        public void Add(string address)
        {
            this.Add(new Recipient(address));
        }

        public void Add(string address, string displayName)
        {
            this.Add(new Recipient(address, displayName));
        }

        public void Add(string address, MAPIMailMessage.RecipientType recipientType)
        {
            this.Add(new Recipient(address, recipientType));
        }

        public void Add(string address, string displayName, MAPIMailMessage.RecipientType recipientType)
        {
            this.Add(new Recipient(address, displayName, recipientType));
        }

        public Recipient this[int index]
        {
            get { return (Recipient)this.List[index]; }
        }

        /// <summary>
        /// Owns unmanaged memory: the constructor allocates the count times the descriptor size in
        /// bytes and Dispose frees it; an empty collection allocates nothing and Handle stays zero.
        /// </summary>
        internal struct InteropRecipientCollection : IDisposable
        {
            private IntPtr _handle;
            private int _count;

            public InteropRecipientCollection(RecipientCollection outer)
            {
                _count = outer.Count;
                if (_count == 0)
                {
                    _handle = IntPtr.Zero;
                    return;
                }
                int size = Marshal.SizeOf(typeof(MAPIMailMessage.MAPIHelperInterop.MapiRecipDesc));
                _handle = Marshal.AllocHGlobal(_count * size);
                long runptr = (long)_handle;
                // Entries are written in collection order; StructureToPtr also allocates native
                // copies of the name and address strings, which Dispose releases later.
                foreach (Recipient r in outer)
                {
                    MAPIMailMessage.MAPIHelperInterop.MapiRecipDesc native = r.GetInteropRepresentation();
                    Marshal.StructureToPtr(native, (IntPtr)runptr, false);
                    runptr += size;
                }
            }

            public IntPtr Handle
            {
                get
                {
                    return _handle;
                }
            }

            #region IDisposable Members
            public void Dispose()
            {
                // DestroyStructure frees each descriptor's native strings before the block itself
                // is freed; zeroing the handle and count makes a second Dispose of the same value
                // do nothing.
                if (_handle != IntPtr.Zero)
                {
                    Type interopType = typeof(MAPIMailMessage.MAPIHelperInterop.MapiRecipDesc);
                    int size = Marshal.SizeOf(interopType);
                    long runptr = (long)_handle;
                    for (int i = 0; i < _count; i++)
                    {
                        Marshal.DestroyStructure((IntPtr)runptr, interopType);
                        runptr += size;
                    }
                    Marshal.FreeHGlobal(_handle);
                    _handle = IntPtr.Zero;
                    _count = 0;
                }
            }
            #endregion
        }

        internal InteropRecipientCollection GetInteropRepresentation()
        {
            return new InteropRecipientCollection(this);
        }
    }
}
