/*
 * Describes one mail recipient (address, optional display name and a To, CC or BCC class that
 * defaults to To) and converts it into the MAPI recipient structure that RecipientCollection
 * copies into unmanaged memory.
 */
namespace TALTANOR.Common
{
    public class Recipient
    {
        public string Address;
        public string DisplayName;
        public MAPIMailMessage.RecipientType RecipientType = MAPIMailMessage.RecipientType.To;

        public Recipient(string address)
        {
            this.Address = address;
        }

        public Recipient(string address, string displayName)
        {
            this.Address = address;
            this.DisplayName = displayName;
        }

        public Recipient(string address, MAPIMailMessage.RecipientType recipientType)
        {
            this.Address = address;
            RecipientType = recipientType;
        }

        public Recipient(string address, string displayName, MAPIMailMessage.RecipientType recipientType)
        {
            this.Address = address;
            this.DisplayName = displayName;
            RecipientType = recipientType;
        }

        /// <summary>
        /// With no display name, the address goes into Name and Address stays null; otherwise Name
        /// gets the display name and Address the address. The enum value becomes the recipient
        /// class, so CC is sent as 2.
        /// </summary>
        internal MAPIMailMessage.MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
        {
            MAPIMailMessage.MAPIHelperInterop.MapiRecipDesc interop = new MAPIMailMessage.MAPIHelperInterop.MapiRecipDesc();

            if (DisplayName == null)
                interop.Name = Address;
            else
            {
                interop.Name = DisplayName; interop.Address = Address;
            }

            interop.RecipientClass = (int)RecipientType;
            return interop;
        }
    }
}
