using System;

namespace SLS.Calculate
{
    /// <summary>
    /// Abstract class that contains strength calculation algorithm.
    /// </summary>
    public abstract class Withdrawall
    {
        /// <summary>
        /// Calculates strength.
        /// </summary>
        /// <param name="dbStrength">DB strength.</param>
        /// <param name="rhok">Characteristic rho.</param>
        /// <param name="rhoa">Reference rho.</param>
        /// <returns>Strength.</returns>
        public double CalculateStrength(double dbStrength, double rhok, double rhoa)
        {
            return dbStrength * Math.Pow(rhok / rhoa, 0.8);
        }
    }
}
