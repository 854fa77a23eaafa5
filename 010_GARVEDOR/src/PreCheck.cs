/*
 * Checks a project's entered loads before calculation and returns one message string per problem,
 * or an empty list when nothing is found. StartPreChecks chooses the check by
 * projectData.platesType, and each check adds to the list it is given and returns it. Most tests
 * compare the permanent and the variable value of the same load component with exclusive or. A
 * message is added when exactly one of the two values is zero; when both are zero or both are
 * nonzero, the test passes. Messages are built from translated text looked up by key.
 */
using System;
using System.Collections.Generic;
using GARVEDOR.Project;

namespace GARVEDOR
{
    public static class PreCheck
    {
        /// <summary>
        /// A plates type outside the three cases returns an empty list, the same result as a
        /// project with no findings.
        /// </summary>
        public static List<String> StartPreChecks(Base projectData)
        {
            List<String> result = new List<string>();
            switch (projectData.platesType)
            {
                case PlatesType.ANGLE_BRACKETS:
                    result = AngleBracketsPrecheck(result, projectData);
                    break;
                case PlatesType.JOIST_HANGER:
                    result = JoistHangerPreCheck(result, projectData);
                    break;
                case PlatesType.POST_BASE:
                    result = PostBasePreCheck(result, projectData);
                    break;
            }
            return result;
        }

        private static List<String> AngleBracketsPrecheck(List<String> result, Base projectData)
        {
            if (projectData.loads.permanentLoads.angleBracketsLoads.F1 == 100000 || projectData.loads.variableLoads.angleBracketsLoads.F1 == 100000)
                result.Add(Helper.Helper.getWords("0117") + " F1 " + Helper.Helper.getWords("0118"));
            // Example: permanent F2 = 0 and variable F2 = 3 gives true ^ false = true, so a
            // message is added; the pairs 0 and 0, or 2 and 3, add nothing.
            if (projectData.loads.permanentLoads.angleBracketsLoads.F2 == 0 ^ projectData.loads.variableLoads.angleBracketsLoads.F2 == 0)
                result.Add(Helper.Helper.getWords("0117") + " F2 " + Helper.Helper.getWords("0118"));
            if (projectData.loads.permanentLoads.angleBracketsLoads.F3 == 0 ^ projectData.loads.variableLoads.angleBracketsLoads.F3 == 0)
                result.Add(Helper.Helper.getWords("0117") + " F3 " + Helper.Helper.getWords("0118"));
            if (projectData.loads.permanentLoads.angleBracketsLoads.F4 == 0 ^ projectData.loads.variableLoads.angleBracketsLoads.F4 == 0)
                result.Add(Helper.Helper.getWords("0117") + " F4 " + Helper.Helper.getWords("0118"));
            if (projectData.loads.permanentLoads.angleBracketsLoads.F5 == 0 ^ projectData.loads.variableLoads.angleBracketsLoads.F5 == 0)
                result.Add(Helper.Helper.getWords("0117") + " F5 " + Helper.Helper.getWords("0118"));
            return result;
        }

        private static List<String> JoistHangerPreCheck(List<String> result, Base projectData)
        {
            // When Vup and Vdown are zero in both load cases, one plural message is added; the
            // one-sided checks below then add nothing, because each of them compares two zeros.
            if (projectData.loads.permanentLoads.joistHangerLoads.Vup == 0 && projectData.loads.variableLoads.joistHangerLoads.Vup == 0 &&
                projectData.loads.permanentLoads.joistHangerLoads.Vdown == 0 && projectData.loads.variableLoads.joistHangerLoads.Vdown == 0 )
                result.Add(Helper.Helper.getWords("0117") + "s Vup / Vdown");
            if (projectData.loads.permanentLoads.joistHangerLoads.Vup == 0 ^ projectData.loads.variableLoads.joistHangerLoads.Vup == 0)
                result.Add(Helper.Helper.getWords("0117") +" Vup " + Helper.Helper.getWords("0118"));
            if (projectData.loads.permanentLoads.joistHangerLoads.Vdown == 0 ^ projectData.loads.variableLoads.joistHangerLoads.Vdown == 0)
                result.Add(Helper.Helper.getWords("0117") + " Vdown " + Helper.Helper.getWords("0118"));
            return result;
        }

        private static List<String> PostBasePreCheck(List<String> result, Base projectData)
        {
            // Same pattern as the joist hanger check: F1 and F2 all zero gives one message. H1 and
            // H2 are checked only for being one-sided, so both may be zero without any message.
            if (projectData.loads.permanentLoads.postBaseLoads.F1 == 0 && projectData.loads.variableLoads.postBaseLoads.F1 == 0 &&
                projectData.loads.permanentLoads.postBaseLoads.F2 == 0 && projectData.loads.variableLoads.postBaseLoads.F2 == 0)
                result.Add(Helper.Helper.getWords("0117") + "s  F1 / F2");
            if (projectData.loads.permanentLoads.postBaseLoads.F1 == 0 ^ projectData.loads.variableLoads.postBaseLoads.F1 == 0)
                result.Add(Helper.Helper.getWords("0117") + " F1 " + Helper.Helper.getWords("0118"));
            if (projectData.loads.permanentLoads.postBaseLoads.F2 == 0 ^ projectData.loads.variableLoads.postBaseLoads.F2 == 0)
                result.Add(Helper.Helper.getWords("0117") + " F2 " + Helper.Helper.getWords("0118"));
            if (projectData.loads.permanentLoads.postBaseLoads.H1 == 0 ^ projectData.loads.variableLoads.postBaseLoads.H1 == 0)
                result.Add(Helper.Helper.getWords("0117") + " H1 " + Helper.Helper.getWords("0118"));
            if (projectData.loads.permanentLoads.postBaseLoads.H2 == 0 ^ projectData.loads.variableLoads.postBaseLoads.H2 == 0)
                result.Add(Helper.Helper.getWords("0117") + " H2 " + Helper.Helper.getWords("0118"));
            return result;
        }
    }
}
