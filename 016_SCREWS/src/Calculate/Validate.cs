/*
 * Checks a candidate screw against the project in stages, and each stage returns localized text
 * lines for the caller to collect; an empty list means that stage passed. StartDowelValidation
 * finds hard mismatches in the product itself and StartSoftDowelValidation gives warnings.
 * StartDiameterValidation tests spacing and edge distances on both members, and
 * StartLengthValidation tests the length against member thicknesses and minimum penetration. The
 * diameter and length stages also write into the calculation's geometry state: edge calculators
 * are stored on each member and penetration values on the shared penetration object.
 */
using System;
using System.Collections.Generic;
using GALDAVO.Data;
using Helper;

namespace SCREWS.Calculate
{
    public static class Validate
    {

        #region methods

        public static List<String> StartDowelValidation(SCREWS.Project.Base projectData, GALDAVO.Data.Dowel dowel, SCREWS.Calculate.Calculate calcData)
        {
            List<String> screwReasons = new List<String>();

            // Each failed condition adds its own reason: the head type differs from the chosen
            // fastener type, the service class is below the load's, or there is no washer option
            // while the project requires a washer.
            if (dowel.Screws_type_Head.ID != projectData.fastener.type_id)
                screwReasons.Add(Helper.Helper.getWords("0084"));

            if (dowel.service_class < projectData.loads.serviceClass)
                screwReasons.Add(Helper.Helper.getWords("0085"));

            if (projectData.fastener.washer && !dowel.washer_option)
                screwReasons.Add(Helper.Helper.getWords("0086"));

            return screwReasons;
        }

        public static List<String> StartSoftDowelValidation(SCREWS.Project.Base projectData, GALDAVO.Data.Dowel dowel)
        {
            List<String> warnings = new List<String>();
            // Warns in both directions: the product needs predrilling and the project does not, or
            // the other way round.
            if (dowel.predrill_option ^ projectData.fastener.predrill) //XOR
                warnings.Add(Helper.Helper.getWords("0087"));

            return warnings;
        }

        private static bool CheckMinimmumPenetrationLength(SCREWS.Calculate.Calculate calcData, Screw_length screwLength, Screw_diameter screwDiam)
        {
            // T1 and T2 give the two geometric lengths, then Lef1 and Lef2 run on the same
            // penetration object and lef1 or lef2 is read back from its fields, so these calls
            // must come before the comparison.
            var penetration = calcData.geometryData.penetration;
            double t1 = calcData.geometryData.member1.height;
            double t2 = calcData.geometryData.member2.height;
            double l = (double)screwLength.l;
            double ltip = (double)screwLength.lg;
            double dh_head = (double)screwDiam.i_head;
            SCREWS.Project.TypeHead headType = calcData.screwData.headType;
            bool doubleConnection = calcData.doubleConnection;
            bool washer = calcData.washer;

            double geo1 = penetration.T1(t1, t2, l, dh_head, headType, doubleConnection, washer);
            double geo2 = penetration.T2(t1, t2, l, dh_head, headType, doubleConnection, washer);
            penetration.Lef1(geo1, geo2, ltip, doubleConnection);
            penetration.Lef2(geo1, geo2, ltip, t2, doubleConnection);
            double lef = 0.000d;
            if (calcData.doubleConnection) { lef = calcData.geometryData.penetration.lef1; }
            if (!calcData.doubleConnection) { lef = calcData.geometryData.penetration.lef2; }
            // The effective length must reach six screw diameters, so for d = 8 lef must be at
            // least 48; a double connection uses lef1 and a single one uses lef2.
            return (lef >= 6.000d * calcData.screwData.d);

        }

        internal static List<String> StartDiameterValidation(SCREWS.Calculate.Calculate calculate)
        {
            List<String> screwReasons = new List<String>();
            if (!VerificateSpacingAndEdgesMember1(calculate.geometryData)) screwReasons.Add(Helper.Helper.getWords("0095")); 
            if (!VerificateSpacingAndEdgesMember2(calculate.geometryData)) screwReasons.Add(Helper.Helper.getWords("0096"));
            return screwReasons;
        }

        public static List<String> StartLengthValidation(SCREWS.Calculate.Calculate calculate, SCREWS.Project.Base projectData, Screw_length screwLength, Screw_diameter screwDiam)
        {
            List<String> screwReasons = new List<String>();

            // Total thickness the screw may pass through: with a main member of 80 and a second
            // member of 60, a single connection allows 140, and a double one allows 220 because
            // the main member counts twice.
            double membersHeight = (calculate.doubleConnection ? ((2 * projectData.projectArea.mainMember.height) + (projectData.projectArea.secondMember.height)) : (projectData.projectArea.mainMember.height + projectData.projectArea.secondMember.height));

            if ((double)screwLength.l > membersHeight) screwReasons.Add(Helper.Helper.getWords("0089") + " - " + Helper.Helper.getWords("0091"));
            // The screw is too short if it does not reach past every member but the last: with the
            // numbers above, l ≤ 80 in a single connection or l ≤ 140 in a double one adds this
            // reason.
            if ((double)screwLength.l <= (calculate.doubleConnection ? projectData.projectArea.mainMember.height + projectData.projectArea.secondMember.height 
                                                             : projectData.projectArea.mainMember.height)) screwReasons.Add(Helper.Helper.getWords("0089") + " - " + Helper.Helper.getWords("0092"));

            if (!CheckMinimmumPenetrationLength(calculate, screwLength, screwDiam))   screwReasons.Add(Helper.Helper.getWords("0093"));

            return screwReasons;

        }

        private static Boolean VerificateSpacingAndEdgesMember1(CalcGeometryData calcGeometryData)
        {
            return EdgeVerification(new Member1EdgeVerification(), calcGeometryData, calcGeometryData.member1);
        }

        private static Boolean VerificateSpacingAndEdgesMember2(CalcGeometryData calcGeometryData)
        {
            return EdgeVerification(new Member2EdgeVerification(), calcGeometryData, calcGeometryData.member2);
        }

        /// <summary>
        /// All three checks run before the result is combined, so each one executes even when an
        /// earlier one fails; the calculator is then stored on the member, so its state can still
        /// be reached after validation.
        /// </summary>
        private static Boolean EdgeVerification(IEdgeVerificable calculator, CalcGeometryData calcGeometryData, CalcMember member)
        {
            Boolean spacingVerified = calculator.SpacingVerification(calcGeometryData);
            Boolean edge3Verified = calculator.Edge3Verification(calcGeometryData);
            Boolean edge4verified = calculator.Edge4Verification(calcGeometryData);
            member.edgeVerification = calculator; 
            return (spacingVerified && edge3Verified && edge4verified);
        }
        #endregion
    }
}
