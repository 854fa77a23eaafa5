/*
 * Runs the beam checks for one application type. A notched beam gets a shear check and a support
 * pressure check, and any other type gets the reinforced support pressure check. The constructor
 * builds only the verification objects that type needs, and Calculate then fills them from the
 * project data.
 */
using DORVADEX.Project;

namespace RES.Calculate
{
    public class BeamCalculation
    {
        public NotchShearVerification notchShearVerification;
        public NotchSupportPressureVerification notchSupportPressureVerification;
        public ReinforcementSupportPressureVerification reinforcementSupportPressureVerification;

        /// <summary>
        /// The fields for the other application type stay null.
        /// </summary>
        public BeamCalculation(ApplicationTypeRES applicationTypeRES)
        {
            if (applicationTypeRES == ApplicationTypeRES.NOTCHED_BEAM)
            {
                notchShearVerification = new NotchShearVerification();
                notchSupportPressureVerification = new NotchSupportPressureVerification();
            }
            else
            {
                reinforcementSupportPressureVerification = new ReinforcementSupportPressureVerification();
            }
        }

        /// <summary>
        /// Pass the same application type given to the constructor, since the objects for any other
        /// type were never created.
        /// </summary>
        public void Calculate(DORVADEX.Project.BaseDORVADEX data, ApplicationTypeRES applicationTypeRES)
        {
            if (applicationTypeRES == ApplicationTypeRES.NOTCHED_BEAM)
            {
                notchShearVerification.CalculateNotchShearVerification(data);
                notchSupportPressureVerification.CalculateNotchSupportPressureVerification(data);
            }
            else
            {
                reinforcementSupportPressureVerification.CalculateReinforcementSupportPressureVerification(data);
            }
        }

    }
}
