/*
 * Computes the design factors of both members of a connection. Evaluate hands off to
 * EvaluateDesignFactors, which runs the same per-member step first for member1 and then for
 * member2. Each step gets kmodc from the connection, using the project's load duration and service
 * class, and then derives psid from that kmodc.
 */
using GARVEDOR.Project;

namespace GARVEDOR
{
    /// <summary>
    /// Klasse um allgemeine Berechnungen durchzuführen.
    /// </summary>
    public static class Evaluation
    {
        #region Berechnung
        /// <summary>
        /// Berechnung durchführen
        /// </summary>
        /// <param name="calculate">Berechnung und alle Zwischenergebnisse</param>
        /// <param name="projectData">Projektdaten</param>
        public static void Evaluate(GARVEDOR.Calculate.Calculate calculate, GARVEDOR.Project.Base projectData)
        {
            EvaluateDesignFactors(calculate, projectData);
        }

        private static void EvaluateDesignFactors(GARVEDOR.Calculate.Calculate calculate, GARVEDOR.Project.Base projectData)
        {
            StartDesignFactorsCalculation(calculate, projectData, true);
            StartDesignFactorsCalculation(calculate, projectData, false);
        }

        private static void StartDesignFactorsCalculation(GARVEDOR.Calculate.Calculate calculate, GARVEDOR.Project.Base projectData, bool isMember1)
        {
            GARVEDOR.Calculate.DesignFactors designFactors = isMember1 ? calculate.connection.member1.designFactors : calculate.connection.member2.designFactors;
            designFactors.kmodc = calculate.connection.KmodcCalculation(isMember1, projectData.loads.duration, projectData.loads.serviceClass);
            // This must follow the kmodc assignment because psid is kmodc divided by the member's
            // gammamc; for example, a kmodc of 0.8 and a gammamc of 1.3 give about 0.615.
            designFactors.psid = designFactors.kmodc / designFactors.gammamc;
        }
        #endregion
    }
}
