/*
 * Checks the whole connection before single products are judged. The hard check returns reasons
 * and the soft check returns warnings about the predrilling choice, both as localized texts, and
 * an empty list means nothing was found.
 */
using System;
using System.Collections.Generic;
using Helper;
using System.Windows;

namespace SCREWS
{
    public static class Precheck
    {
        #region properties
        #endregion

        #region methods

        public static List<string> DoHardPrecheck(SCREWS.Calculate.Calculate calcData, SCREWS.Project.Base projectData)
        {
            List<string> reasons = new List<string>();

            if (!CheckMinimumScrewsNumber(calcData.geometryData))
                reasons.Add(Helper.Helper.getWords("0094"));

            return reasons;
        }

        private static Boolean Verificate_H_He(SCREWS.Calculate.CalcMember member)
        {
            return member.height > member.he;
        }

        public static List<string> DoSoftPrecheck(SCREWS.Calculate.Calculate calcData)
        {
            List<string> warnings = new List<string>();

            if (!CheckPredrillingRequired(calcData))
                warnings.Add(Helper.Helper.getWords("0097"));

            if (!CheckPredrillingNotRequired(calcData))
                warnings.Add(Helper.Helper.getWords("0098"));
            return warnings;
        }

        private static Boolean CheckMinimumScrewsNumber(SCREWS.Calculate.CalcGeometryData calcProjectData)
        {
            // At least two screws are needed in total: 1 × 1 fails and 2 × 1 passes.
            return (calcProjectData.npar * calcProjectData.nper >= 2);
        }

        private static Boolean CheckPredrillingRequired(SCREWS.Calculate.Calculate calcData)
        {
            //Predrilling True, Diameter <= 6, (manufacturerDrawingCategory = 1 oder 2 oder 3), w1 <= 500 und w2 <= 500 
            bool a = calcData.predrilling;
            bool b = (calcData.screwData.d <= 6);
            SCREWS.Project.MaterialCategory matCategory = calcData.geometryData.member1.material;
            Boolean c = (matCategory.Equals(Project.MaterialCategory.GLULAM) || matCategory.Equals(Project.MaterialCategory.SOLID) || matCategory.Equals(Project.MaterialCategory.LVL));
            Boolean d = calcData.screwData.rhok1 <= 500 && calcData.screwData.rhok2 <= 500;

            // Returns false, which adds the first warning, only when all of these hold:
            // predrilling is on, d is at most 6, member1 is glulam, solid timber or LVL, and both
            // rhok1 and rhok2 are at most 500. For example, d = 6 with rhok values 420 and 450
            // triggers it.
            return (!(a && b && c && d));
        }

        private static Boolean CheckPredrillingNotRequired(SCREWS.Calculate.Calculate calcData)
        {
            //Predrilling False, Diameter <= 6, (manufacturerDrawingCategory = 1 oder 2 oder 3), w1 > 500 und w2 > 500 
            bool a = calcData.predrilling == false;
            bool b = (calcData.screwData.d <= 6);
            SCREWS.Project.MaterialCategory matCategory = calcData.geometryData.member1.material;
            Boolean c = (matCategory.Equals(Project.MaterialCategory.GLULAM) || matCategory.Equals(Project.MaterialCategory.SOLID) || matCategory.Equals(Project.MaterialCategory.LVL));
            Boolean d = calcData.screwData.rhok1 > 500 && calcData.screwData.rhok2 > 500;

            // The mirror case: the second warning appears when predrilling is off, d ≤ 6, the same
            // materials apply and both rhok values exceed 500; in either check only member1's
            // material is examined.
            return (!(a && b && c && d));

        }
        #endregion
    }
}
