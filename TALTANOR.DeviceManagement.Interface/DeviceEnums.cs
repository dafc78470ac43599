namespace TALTANOR.DeviceManagement.Interface
{
    public class DeviceEnums
    {
        /// <summary>
        /// Unknown is the last member, so its numeric value shifts if a country is inserted before
        /// it.
        /// </summary>
        public enum SupportedCountryCodes
        {
            US,      // United States
            GB,      // UK
            DE,      // Germany
            ES,      // Spain
            IT,      // Italy
            NL,      // Netherlands
            Unknown,
        }
    }
}
