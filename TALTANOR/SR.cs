/// <summary>
/// Texts of the update download and of the update mechanisms; in the global namespace so that
/// both TALTANOR.Update and UpdateMechanism see it.
/// </summary>
internal static class SR
{
    internal const string e_Download_InvalidUri = " is not a valid address.";
    internal const string e_Download_WebClient = "The update server could not be reached.";
    internal const string LB_UPDATEMECHANISM_INHOUSE = "In-house";
    internal const string LB_UPDATEMECHANISM_RD = "R&D";
    internal const string LB_UPDATEMECHANISM_BETA = "Beta";
}
