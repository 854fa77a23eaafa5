/*
 * Computes and stores one member's results in three stages: spacing and edge distances, then a
 * lateral load-carrying capacity per force, then design verification fed with those capacities.
 * When there are no forces or the spacing verification fails, lateralLoadCarryingCapacity stays
 * null and later stages do not run.
 */
using System;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace MRC.Calculate
{
    public class ResultMember
    {
        public SpacingAndEdgesDistances spacingAndEdgesDistaces;
        public LateralLoadCarryingCapacity[] lateralLoadCarryingCapacity;
        public DesignVerification designVerification;

        public ResultMember()
        {
            spacingAndEdgesDistaces = new SpacingAndEdgesDistances();
            designVerification = new DesignVerification();
        }

        internal bool StartCalculation(BaseDORVADEX projectData, MemberMRC member, Forces[] forces, 
            ProductDORVADEX product, ThicknessPenetrationLength th, 
            double l, double h, Strengths str, AxialLoadCarryingCapacity axialLoadCarryingCapacity)
        {
            if (forces == null)
            {
                // With no forces there is nothing to compute, and the member is reported as
                // successful.
                return true;
            }
            ProjectAreaMRC projectAreaMRC = (ProjectAreaMRC)projectData.projectArea;
            // When the material group equals the looked-up word, the spacing stage is skipped
            // entirely. A failed spacing verification returns false before any capacity is built.
            if (!member.material.group.Equals(Helper.Helper.getWords("932")))
            {
                spacingAndEdgesDistaces.StartSpacingAndEdgesCalculation(member, forces, (double)product.screw_diam.d, l, h, projectData.projectArea.predrill);
                if (!spacingAndEdgesDistaces.StartEdgesAndSpacingVerification()) return false;
            }
            lateralLoadCarryingCapacity = new LateralLoadCarryingCapacity[forces.Length];
            for (int i = 0; i < forces.Length; i++)
            {
                lateralLoadCarryingCapacity[i] = new LateralLoadCarryingCapacity();

                // Each capacity receives the total force count and its own index, e.g. three
                // forces give indices 0, 1 and 2, each told the count is 3.
                lateralLoadCarryingCapacity[i].StartLateralLoadCarryingCapacityCalc(forces.Length,
                    projectAreaMRC, th, product, str, axialLoadCarryingCapacity, i);
            }

            // This runs after the loop because it consumes the filled capacity array together with
            // the forces and the screw diameter.
            designVerification.StartDesignVerification(projectData, member, forces, lateralLoadCarryingCapacity, (double)product.screw_diam.d);

            return true;
        }
    }
}
