/*
 * Keeps static lookups from each update mechanism type to a display label and a configuration file
 * location. The static constructor fills both maps, then picks the current mechanism once by
 * comparing the application's configuration with the known locations.
 */
using System.Collections.Generic;
using TALTANOR.Common;
using TALTANOR.Update.Interface;

namespace UpdateMechanism
{
    //UpdateMechanism Text
    internal class UpdateMechanismMap
    {
        static private Dictionary<UpdateMechanismTypes, string> s_MechanismNames = new Dictionary<UpdateMechanismTypes, string>();
        static private Dictionary<UpdateMechanismTypes, string> s_ConfigLocations = new Dictionary<UpdateMechanismTypes, string>();
        static private UpdateMechanismTypes s_CurrentMechanism;

        static UpdateMechanismMap()
        {
            s_MechanismNames.Add(UpdateMechanismTypes.Customer, SR.LB_UPDATEMECHANISM_INHOUSE);
            s_MechanismNames.Add(UpdateMechanismTypes.Engineering, SR.LB_UPDATEMECHANISM_RD);
            s_MechanismNames.Add(UpdateMechanismTypes.Development, SR.LB_UPDATEMECHANISM_BETA);

            s_ConfigLocations.Add(UpdateMechanismTypes.Customer, string.Empty);
            s_ConfigLocations.Add(UpdateMechanismTypes.Engineering, CommonResources.RDConfigurationFileLocation);
            s_ConfigLocations.Add(UpdateMechanismTypes.Development, CommonResources.BetaConfigFileLocation);

            // Runs after both maps are filled; nothing else in this class assigns
            // s_CurrentMechanism, so the choice stays fixed for the process.
            s_CurrentMechanism = DetermineMechanism();
        }

        static private UpdateMechanismTypes DetermineMechanism()
        {
            // Beta is compared first, so if both locations were equal the result would be
            // Development; any other configuration falls back to Customer.
            if (CommonResources.Application_Configuration == CommonResources.BetaConfigFileLocation)
                return UpdateMechanismTypes.Development;

            if (CommonResources.Application_Configuration == CommonResources.RDConfigurationFileLocation)
                return UpdateMechanismTypes.Engineering;

            return UpdateMechanismTypes.Customer;
        }

        static public string GetCurrentMechanismName()
        {
            // The key is always present, as DetermineMechanism returns only the three types added
            // to s_MechanismNames.
            return s_MechanismNames[s_CurrentMechanism];
        }
    }
}
