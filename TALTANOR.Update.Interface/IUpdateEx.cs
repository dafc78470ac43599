/*
 * Holds the extended result of an update check: flags that steer the next step, server message
 * text, license bytes, user details and two updates. FullUpdate and UserInfo are read-only through
 * this interface, while ServiceUpdate can be replaced.
 */
using TALTANOR.DeviceManagement.Interface;

namespace TALTANOR.Update.Interface
{
    public interface IUpdateEx
    {
        bool OUSUpgrade { get; set; }

        bool OUSUpgradeError { get; set; }

        bool RequireRegistration { get; set; }

        bool RequireFullUpgrade { get; set; }

        bool RequireServiceUpgrade { get; set; }

        bool RequireLicenseUpdate { get; set; }

        bool SerialInternalMatchExternal { get; set; }

        bool Continue { get; set; }

        bool Stop { get; set; }

        string ServerMessage { get; set; }

        string SubscriptionStatus { get; set; }

        bool ShowMessage { get; set; }

        string DidStartWith { get; set; }

        string DeviceDrive { get; set; }

        byte[] License { get; set; }

        IUpdate FullUpdate { get; }

        IUpdate ServiceUpdate { get; set; }

        IUserInfo UserInfo { get; }
      
    }

}
