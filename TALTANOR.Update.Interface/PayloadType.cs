/*
 * Names the kind of content an update carries; Undefined is the default value.
 */
namespace TALTANOR.Update.Interface
{
    public enum PayloadType
    {
        Undefined,
        TALTANORApplication,
        ServiceRelease,
        PDLSubscriptionBundle,
        OUSSubscriptionBundle
    }
}
