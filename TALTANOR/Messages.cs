namespace TALTANOR
{
    /// <summary>
    /// Texts of the prompts the program shows.
    /// </summary>
    internal static class Messages
    {
        internal const string No_Update_Check = "The update server cannot be reached, so updates cannot be checked. Do you want to continue without a connection?";
    }
}
