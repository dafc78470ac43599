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

        /// <summary>
        /// The current mechanism is fixed on first use of the class, so later configuration changes
        /// are not picked up.
        /// </summary>
        static UpdateMechanismMap()
        {
            s_MechanismNames.Add(UpdateMechanismTypes.InHouse, SR.LB_UPDATEMECHANISM_INHOUSE);
            s_MechanismNames.Add(UpdateMechanismTypes.RD, SR.LB_UPDATEMECHANISM_RD);
            s_MechanismNames.Add(UpdateMechanismTypes.BETA, SR.LB_UPDATEMECHANISM_BETA);

            s_ConfigLocations.Add(UpdateMechanismTypes.InHouse, string.Empty);
            s_ConfigLocations.Add(UpdateMechanismTypes.RD, CommonResources.RDConfigurationFileLocation);
            s_ConfigLocations.Add(UpdateMechanismTypes.BETA, CommonResources.BetaConfigFileLocation);

            s_CurrentMechanism = DetermineMechanism();
        }

        /// <summary>
        /// Beta is tested before RD, so it wins if both locations are equal. Any other
        /// configuration maps to InHouse.
        /// </summary>
        static private UpdateMechanismTypes DetermineMechanism()
        {
            if (CommonResources.Application_Configuration == CommonResources.BetaConfigFileLocation)
                return UpdateMechanismTypes.BETA;

            if (CommonResources.Application_Configuration == CommonResources.RDConfigurationFileLocation)
                return UpdateMechanismTypes.RD;

            return UpdateMechanismTypes.InHouse;
        }

        static public string GetCurrentMechanismName()
        {
            // Every value DetermineMechanism can return has an entry, so this lookup does not
            // throw.
            return s_MechanismNames[s_CurrentMechanism];
        }
    }
}
