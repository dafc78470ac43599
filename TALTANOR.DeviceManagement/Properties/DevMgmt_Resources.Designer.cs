using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace TALTANOR.DeviceManagement.Properties
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class DevMgmt_Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal DevMgmt_Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("TALTANOR.DeviceManagement.Properties.DevMgmt_Resources", typeof(DevMgmt_Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap Data_Files
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Files", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Ethos_Icon_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("Ethos_Icon_16x16", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Microscan_Icon_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("Microscan_Icon_16x16", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Modis_Icon_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("Modis_Icon_16x16", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Solus_Icon_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("Solus_Icon_16x16", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Solus_pro_Icon_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("Solus_pro_Icon_16x16", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static string Text_CD_DVD_Drive
        {
            get { return ResourceManager.GetString("Text_CD_DVD_Drive", resourceCulture); }
        }

        internal static string Text_DeviceInit_Error
        {
            get { return ResourceManager.GetString("Text_DeviceInit_Error", resourceCulture); }
        }

        internal static string Text_DeviceInitialSubscriptionStatus
        {
            get { return ResourceManager.GetString("Text_DeviceInitialSubscriptionStatus", resourceCulture); }
        }

        internal static string Text_Invalid_License
        {
            get { return ResourceManager.GetString("Text_Invalid_License", resourceCulture); }
        }

        internal static string Text_Invalid_Missing_DID
        {
            get { return ResourceManager.GetString("Text_Invalid_Missing_DID", resourceCulture); }
        }

        internal static string Text_Local_Disk
        {
            get { return ResourceManager.GetString("Text_Local_Disk", resourceCulture); }
        }

        internal static string Text_Missing_Invalid_SerialNumber
        {
            get { return ResourceManager.GetString("Text_Missing_Invalid_SerialNumber", resourceCulture); }
        }

        internal static string Text_Network_Drive
        {
            get { return ResourceManager.GetString("Text_Network_Drive", resourceCulture); }
        }

        internal static string Text_Removable_Disk
        {
            get { return ResourceManager.GetString("Text_Removable_Disk", resourceCulture); }
        }

        internal static string Text_SPIF_SerialNumber_Error
        {
            get { return ResourceManager.GetString("Text_SPIF_SerialNumber_Error", resourceCulture); }
        }

        internal static Bitmap Vantage_Icon_16x16
        {
            get
            {
                object obj = ResourceManager.GetObject("Vantage_Icon_16x16", resourceCulture);
                return (Bitmap)obj;
            }
        }
    }
}
