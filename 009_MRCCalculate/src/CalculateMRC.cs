/*
 * Drives the moment-resisting screw connection calculation for the DORVADEX project model.
 * Evaluate builds the fastener layout, turns factored loads into per-screw forces and sets lever
 * values, storing all of it in the layout and designActions fields. StartCalc reads those fields,
 * so Evaluate must run first on the same instance. StartCalc then computes penetration lengths,
 * strengths and axial capacity, checks each member in turn and sets a verdict. HardInputPrechecks
 * and Validate reject geometry and product choices, reporting through the output manager or an
 * OutputList.
 */
using System;
using CalculatorHelper;
using Helper;
using OutputManager;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace MRC.Calculate
{
    public class CalculateMRC : CalculatorHelper.Calculate
    {
        /// <summary>
        /// Built in Evaluate. It holds per-member coordinates, the distributed forces, and the l
        /// and h values that StartCalc passes to each member check.
        /// </summary>
        public ConnectionLayout layout;
        /// <summary>
        /// Factored Md, Hd and Vd from the most recent Evaluate.
        /// </summary>
        public DesignActions designActions;

        public override ResultData StartCalc(Base projectData, Product abstractProduct, ProductDependantData productDependantData)
        {
            var data = (BaseDORVADEX)projectData;
            var area = (ProjectAreaMRC)data.projectArea;
            var prod = (ProductDORVADEX)abstractProduct;
            var result = new ResultDataMRC(area.connectionType);
            result.thicknessPenetrationLength.StartThicknessAndPenetrationLengthEval(area, prod);
            // The strengths take the penetration lengths just computed and the total screw count
            // nPar * nPerp.
            result.strengths.StartStrengthsCalculation(prod, data, result.thicknessPenetrationLength, layout, 
                area.layout.nPar*area.layout.nPerp);
            result.thicknessPenetrationLength.StartThicknessAndPenetrationLengthEval(area, prod);
            result.strengths.StartStrengthsCalculation(prod, data, result.thicknessPenetrationLength, layout,
                area.layout.nPar*area.layout.nPerp);
            // When member1 belongs to group "932", the axial capacity uses member2's material;
            // otherwise it uses member1's. Only that material's rho_k is used, in the head
            // pull-through step.
            if (data.projectArea.member1.material.group.Equals(Helper.Helper.getWords("932")))
            {
                result.axialLoadCarryingCapacity.StartCalculateAxialLoadCarryingCapacity(result.strengths, prod,
                                                                                         data.projectArea.member2.
                                                                                             material,
                                                                                         area.layout.nPar*
                                                                                         area.layout.nPerp);
            }
            else
            {
                result.axialLoadCarryingCapacity.StartCalculateAxialLoadCarryingCapacity(result.strengths, prod,
                                                                                         data.projectArea.member1.
                                                                                             material,
                                                                                         area.layout.nPar*
                                                                                         area.layout.nPerp);
            }
            
            // Members are checked in the order 1, 2, 3. The first failing check stops the run with
            // verdict -1 and a warning made of word "900" plus the member number, so later members
            // are not checked.
            if(!result.member1.StartCalculation(data, (MemberMRC) area.member1, layout.member1.forces, prod, result.thicknessPenetrationLength, layout.member1.l, layout.member1.h, result.strengths, result.axialLoadCarryingCapacity))
            {
                result.verdict = -1;
                result.warning = Helper.Helper.getWords("900") + " " + 1 ;
                return result;
            }
            if (!result.member2.StartCalculation(data, (MemberMRC)area.member2, layout.member2.forces, prod, result.thicknessPenetrationLength, layout.member2.l, layout.member2.h, result.strengths, result.axialLoadCarryingCapacity))
            {
                result.verdict = -1;
                result.warning = Helper.Helper.getWords("900") + " " + 2;
                return result;
            }
            // A third member exists only for DOUBLE connections; for other types layout.member3 is
            // null.
            if (area.connectionType == ConnectionType.DOUBLE)
            {
                if (!result.member3.StartCalculation(data, (MemberMRC)area.member3, layout.member3.forces, prod, result.thicknessPenetrationLength, layout.member3.l, layout.member3.h, result.strengths, result.axialLoadCarryingCapacity))
                {
                    result.verdict = -1;
                    result.warning = Helper.Helper.getWords("900") + " " + 3;
                    return result;
                }
            }
            // For each member, Verified receives whether that member got no distributed forces
            // because its layout coordinates were null. The member3 flag is false when there is no
            // member3. A true result gives verdict 1 and a false result gives 0.
            result.verdict = result.Verified(area.connectionType, 
                layout.member1.forces==null, 
                layout.member2.forces == null, 
                (layout.member3 != null) && (layout.member3.forces == null)) ? 1 : 0;
            return result;
        }

        /// <summary>
        /// The order of steps matters. The coordinates must exist before forces are distributed,
        /// and SetLandH writes into the layout members created here.
        /// </summary>
        public override void Evaluate(Base projectData)
        {
            var data = (BaseDORVADEX)projectData;
            var area = (ProjectAreaMRC)data.projectArea;
            layout = new ConnectionLayout(area.connectionType);
            designActions = new DesignActions();
            layout.StartConnectionLayoutEvaluation(data);
            StartForceDistributionEvaluation(data, layout, designActions);
            SetLandH(area);
        }

        /// <summary>
        /// Sets each member's l and h from member widths or the overlap length, and a member in
        /// group "932" gets 0 for both. For example, at 90 degrees with member1 width 100 and
        /// member2 width 120, neither in group 932, member1 gets l = 60, h = 100 and member2 gets l
        /// = 50, h = 120.
        /// </summary>
        private void SetLandH(ProjectAreaMRC area)
        {
            var m1 = (MemberMRC)area.member1;
            var m2 = (MemberMRC)area.member2;
            var lay = (ConnectionLayoutMRC)area.layout;
            if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90)
            {
                if (area.member1.material.group.Equals(Helper.Helper.getWords("932")))
                {
                    layout.member1.l = 0; layout.member1.h = 0;
                }
                else
                {
                    layout.member1.l = m2.width/2; layout.member1.h = m1.width;
                }
                if (area.member2.material.group.Equals(Helper.Helper.getWords("932")))
                {
                    layout.member2.l = 0; layout.member2.h = 0;
                }
                else
                { 
                    layout.member2.l = m1.width / 2; layout.member2.h = m2.width;
                }
            }
            else
            {
                if (area.member1.material.group.Equals(Helper.Helper.getWords("932")))
                {
                    layout.member1.l = 0; layout.member1.h = 0;
                }
                else
                {
                    layout.member1.l = lay.overlapLength / 2; layout.member1.h = m1.width;
                }
                if (area.member2.material.group.Equals(Helper.Helper.getWords("932")))
                {
                    layout.member2.l = 0; layout.member2.h = 0;
                }
                else {
                    // In a SINGLE connection with member1 in group 932, member2 uses half of
                    // member1's width and its own width, the same as the 90-degree case.
                    if (m1.material.group.Equals(Helper.Helper.getWords("932")) && area.connectionType == ConnectionType.SINGLE)
                    {
                        layout.member2.l = m1.width/2;
                        layout.member2.h = m2.width;
                    }
                    else
                    { 
                        layout.member2.l = lay.overlapLength / 2; layout.member2.h = m1.width;
                    }
                }
            }

            // member3 exists only for DOUBLE. It gets zeros when member1 is in group 932 and
            // member2 is in group 931. Otherwise it uses the same formula as member1's non-zero
            // case for the application type.
            if (area.connectionType == ConnectionType.DOUBLE)
            {
                if (m1.material.group.Equals(Helper.Helper.getWords("932")) &&
                    m2.material.group.Equals(Helper.Helper.getWords("931")))
                {
                    layout.member3.l = 0; layout.member3.h = 0;
                }
                else if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90)
                {
                    layout.member3.l = m2.width/2; layout.member3.h = m1.width;        
                }
                else
                {
                    layout.member3.l = lay.overlapLength/2; layout.member3.h = m1.width;
                }
            }
        }

        /// <summary>
        /// Factors the loads once, then distributes them to every member whose layout coordinates
        /// are not null. Members whose coordinates were nulled keep null forces, and StartCalc
        /// later reports that to Verified.
        /// </summary>
        public void StartForceDistributionEvaluation(BaseDORVADEX data, ConnectionLayout connectionLayout, 
                                                DesignActions designActions)
        {
            var area = (ProjectAreaMRC) data.projectArea;
            Coordinate[] coord;
            double[] inputForces;
            // nsp is 1 for SINGLE and 2 otherwise, and it is passed unchanged to every fastener's
            // force evaluation.
            var nsp = area.connectionType.Equals(ConnectionType.SINGLE) ? 1 : 2;
            designActions.StartDesignActionsEvaluation(data.safetyFactors.loadPartialSafetyFactors, (PermanentLoadsMRC)data.loads.permanent, 
                                                      (VariableLoadsMRC)data.loads.variable);
            if (connectionLayout.member1.coordinates != null)
            {
                coord = connectionLayout.member1.coordinates;
                // The input order is Md, Hd, Vd, and CalculateForceDistribution passes the array
                // on unchanged.
                inputForces = new[] {designActions.Md, designActions.Hd, designActions.Vd};
                connectionLayout.member1.forces = CalculateForceDistribution(coord, inputForces, nsp);
            }
            if (connectionLayout.member2.coordinates != null)
            {
                coord = connectionLayout.member2.coordinates;
                inputForces = new double[3];
                inputForces[0] = designActions.Md;
                // For a 90-degree application, or a SINGLE connection with member1 in group 932,
                // member2 receives [Md, Vd, -Hd]; in all other cases it receives [Md, -Hd, Vd]. In
                // both cases Hd enters member2 with the opposite sign to member1.
                if (area.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_90) ||
                    (area.connectionType.Equals(ConnectionType.SINGLE) &&
                     area.member1.material.group.Equals(Helper.Helper.getWords("932"))))
                {
                    inputForces[1] = designActions.Vd;
                    inputForces[2] = -designActions.Hd;
                }
                else
                {
                    inputForces[1] = -designActions.Hd;
                    inputForces[2] = designActions.Vd;
                }
                connectionLayout.member2.forces = CalculateForceDistribution(coord, inputForces, nsp);
            }
            // member3 reuses member1's coordinate array and gets the same input order and signs as
            // member1.
            if(area.connectionType.Equals(ConnectionType.DOUBLE) && connectionLayout.member3.coordinates!=null)
            {
                coord = connectionLayout.member3.coordinates;
                inputForces = new[] { designActions.Md, designActions.Hd, designActions.Vd };
                connectionLayout.member3.forces = CalculateForceDistribution(coord, inputForces, nsp);
            }
        }

        /// <summary>
        /// Returns one Forces object per coordinate, in coordinate order. The polar-moment setup on
        /// Forces runs once for the whole set before any fastener is evaluated, and each evaluation
        /// also receives the total count coord.Length.
        /// </summary>
        private Forces[] CalculateForceDistribution(Coordinate[] coord, double[] inputForces, int nsp)
        {
            var forces = new Forces[coord.Length];
            Forces.InitializePolarMoment(coord);
            for (var i = 0; i < coord.Length; i++)
            {
                forces[i] = new Forces();
                forces[i].EvaluateForces(coord[i], inputForces, nsp, coord.Length);
            }
            return forces;
        }

        /// <summary>
        /// Adds error messages for screw count, member widths, matching widths and overlap length,
        /// without stopping at the first failure. It returns true only when the output manager's
        /// ERROR-level list is empty afterwards.
        /// </summary>
        public override bool HardInputPrechecks(Base inputData)
        {
            var data = (ProjectAreaMRC) ((BaseDORVADEX) inputData).projectArea;
            var member1 = (MemberMRC) data.member1;
            var member2 = (MemberMRC) data.member2;
            var member3 = (MemberMRC) data.member3;
            //Message for two is number of screws
            if ((data.layout.nPar*data.layout.nPerp) < 2)
            {
                OutputManager.OutputManager.AddMessage(Level.ERROR,
                                                       "There should be at least 2 screw in a connection");
            }
            //Message for three minimum width of member is sPerp*nPerp 
            if (member1.width <=
                (data.layout.sPerp*(data.layout.nPerp - 1) + 10 + 10))
            { 
                // The bound is the perpendicular row span plus 10 at each edge, and reaching it
                // exactly also fails. For example, sPerp = 40 and nPerp = 3 give 100, so width 100
                // is rejected and 101 passes.
                OutputManager.OutputManager.AddMessage(Level.ERROR, "Member 1 width is too small." +
                                                             "Please increase it or reduce the perpendicular spacing or the number of perpendicular screws");
            }
            //Message for four minimum width of member is sPar*nPar
            if (member2.width <=
                (data.layout.sPar*(data.layout.nPar - 1) + 10 + 10))
            {
                // This applies the same rule to member2's width, using sPar and nPar.
                OutputManager.OutputManager.AddMessage(Level.ERROR, "Member 2 width is too small." +
                                                             " Please increase it or reduce the parallel spacing or the number of parallel screws");
            }
            //Message for five wood to wood connection must have the same width in both member
            if (data.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_180) && (member1.width != member2.width))
            {
                // At 180 degrees, members 1 and 2 must have exactly the same width.
                OutputManager.OutputManager.AddMessage(Level.ERROR, "Member 1 and member 2 must have the same width");

            }
            //Message for six in double shear
            if (data.connectionType.Equals(ConnectionType.DOUBLE))
            {
                // In DOUBLE connections member3 must match member1's width at 180 degrees, and
                // also at 90 degrees when member2 is in group 931.
                if ((data.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_180) && member1.width != member3.width)
                    ||
                    (data.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_90) && member2.material.group.Equals(Helper.Helper.getWords("931")) && member1.width != member3.width))
                {
                    OutputManager.OutputManager.AddMessage(Level.ERROR, "Member 1 and member 3 must have the same width");
                }
                //Message for seven
                if (data.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_90) &&
                    member1.material.group.Equals(Helper.Helper.getWords("931")) &&
                    member2.material.group.Equals(Helper.Helper.getWords("932")) && member1.width != member3.width)
                {
                    // At 90 degrees the same width match is also required when member1 is in group
                    // 931 and member2 is in group 932.
                    OutputManager.OutputManager.AddMessage(Level.ERROR, "Member 1 and member 3 must have the same width");
                }
            }
            //Message for eight overlapping
            double overlapLength = ((ConnectionLayoutMRC) data.layout).overlapLength;
            // At 90 degrees the overlap must be at least member2's width. At 180 degrees it must
            // cover the parallel row span plus 20, so sPar = 60 and nPar = 3 need at least 140.
            if ((data.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_90) && overlapLength < member2.width)
                ||
                (data.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_180) &&
                 (overlapLength < (data.layout.sPar*(data.layout.nPar - 1) + 20))))
            {
                OutputManager.OutputManager.AddMessage(Level.ERROR, "Overlapping length is too small");
            }
            return (OutputManager.OutputManager.GetAllOfLevel(Level.ERROR, false).Count == 0);
        }

        /// <summary>
        /// Checks the service class first and returns at once if the product's class is lower than
        /// the loads' class. Otherwise it checks the screw length against member thicknesses and
        /// returns any errors found, or an empty list when all checks pass.
        /// </summary>
        public override OutputList Validate(Base abstractProjectData, Product abstractProduct, ProductDependantData productDependantData)
        {
            var list = new OutputList();
            var data = (BaseDORVADEX)abstractProjectData;
            var area = (ProjectAreaMRC)data.projectArea;
            var product = (ProductDORVADEX) abstractProduct;

            //Serviceclass check
            if (product.dowel.service_class < data.loads.serviceClass)
            {
                list.AddError(Helper.Helper.getWords("898"));
                return list;
            }

            //Screw length check to thickness
            var member1 = (MemberMRC) area.member1;
            var member2 = (MemberMRC) area.member2;
            var thickness_s = member1.thickness;
            var thickness_d = member1.thickness + member2.thickness;
            // thickness_min, the summed thickness of all members present, is the upper limit on
            // screw length in both connection types.
            var thickness_min = member1.thickness + member2.thickness;
            
            if (area.connectionType == ConnectionType.DOUBLE)
            {
                var member3 = (MemberMRC)area.member3;
                thickness_min += member3.thickness;
            }
            
            // For SINGLE, the screw must be at least member1's thickness + 1 and at most the total
            // thickness, so thicknesses 40 and 60 allow lengths 41 to 100. For DOUBLE, the lower
            // limit is members 1 and 2 together + 1.
            if (area.connectionType == ConnectionType.SINGLE)
            {
                if ((double)product.screw_length.l < (thickness_s + 1) || (double)product.screw_length.l > thickness_min)
                    list.AddError(Helper.Helper.getWords("899"));
            }
            else
            {
                if ((double)product.screw_length.l < (thickness_d + 1) || (double)product.screw_length.l > thickness_min)
                    list.AddError(Helper.Helper.getWords("899"));
            }

            return list;
        }
    }
}
