/*
 * Renders an MRC screw-connection calculation as nested text sections through the static
 * OutputManager. It fills the PrinterDORVADEX hooks for loads, safety factors, project area and
 * member data, and adds two public entry points, one for evaluated geometry and one for
 * per-product results. Each printer first downcasts its base-typed argument to the MRC subtype,
 * then walks the object tree top-down: StartParagraph opens a section, child printers add lines or
 * nested sections, and EndParagraph closes it. Optional parts are skipped by null checks made
 * before any section opens, or by testing whether the connection type is DOUBLE.
 */
using CalculatorHelper;
using Helper;
using OutputManager;
using System;
using System.Linq;
using System.Threading.Tasks;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace MRC.Calculate
{
    /// <summary>
    /// The protected overrides are hooks declared by PrinterDORVADEX; this class supplies only the
    /// MRC-specific content of each section, plus the private printers for evaluated and result
    /// data.
    /// </summary>
    public class PrinterMRC : PrinterDORVADEX
    {
        protected override void PrintLoadsValuePer(LoadsValue loadsValue)
        {
            // The cast comes before StartParagraph, so a LoadsValue of another subtype throws
            // InvalidCastException before anything is written and no section is left open.
            PermanentLoadsMRC permanentLoadsMRC = (PermanentLoadsMRC)loadsValue;
            OutputManager.OutputManager.StartParagraph("Permanent loads:");
            OutputManager.OutputManager.AddTxtMessage("mg: " + permanentLoadsMRC.mg);
            OutputManager.OutputManager.AddTxtMessage("hg: " + permanentLoadsMRC.hg);
            OutputManager.OutputManager.AddTxtMessage("vg: " + permanentLoadsMRC.vg);
            OutputManager.OutputManager.EndParagraph();
        }

        protected override void PrintLoadsValueVar(LoadsValue loadsValue)
        {
            // Same pattern as the permanent loads: cast first, then one labelled line per variable
            // load component inside its own section.
            VariableLoadsMRC variableLoadsMRC = (VariableLoadsMRC)loadsValue;
            OutputManager.OutputManager.StartParagraph("Variable loads:");
            OutputManager.OutputManager.AddTxtMessage("mq: " + variableLoadsMRC.mq);
            OutputManager.OutputManager.AddTxtMessage("hq: " + variableLoadsMRC.hq);
            OutputManager.OutputManager.AddTxtMessage("vq: " + variableLoadsMRC.vq);
            OutputManager.OutputManager.EndParagraph();
        }

        protected override void PrintMaterialPartialSafetyFactors(MaterialPartialSafetyFactors materialPartialSafetyFactors)
        {
            // Casting to the MRC factors gives access to the separate timber and steel gamma M2
            // values, which the base type does not carry.
            MaterialPartialSafetyFactorsMRC materialPartialSafetyFactorsMRC = (MaterialPartialSafetyFactorsMRC)materialPartialSafetyFactors;
            OutputManager.OutputManager.StartParagraph("Material partial safety factors:");
            OutputManager.OutputManager.AddTxtMessage("gamma Mi" + materialPartialSafetyFactorsMRC.gammaMi);
            OutputManager.OutputManager.AddTxtMessage("gamma M2 timber: " + materialPartialSafetyFactorsMRC.gammaM2timber);
            OutputManager.OutputManager.AddTxtMessage("gamma M2 steel: " + materialPartialSafetyFactorsMRC.gammaM2steel);
            OutputManager.OutputManager.AddTxtMessage("gamma M3: " + materialPartialSafetyFactorsMRC.gammaM3);
            OutputManager.OutputManager.EndParagraph();
        }

        protected override void PrintProjectAreaProgram(ProjectArea inputArea)
        {
            // Unlike the other hooks, this one opens no section of its own, so its lines go into
            // whatever section the caller has open; only the layout at the end gets a titled
            // section.
            ProjectAreaMRC projectAreaMRC = (ProjectAreaMRC)inputArea;
            OutputManager.OutputManager.AddTxtMessage("Application Type: " + projectAreaMRC.applicationType);
            OutputManager.OutputManager.AddTxtMessage("Connection Type: " + projectAreaMRC.connectionType);
            OutputManager.OutputManager.AddTxtMessage("Washer: " + projectAreaMRC.washer.ToString());
            // Members 1 and 2 are printed for every connection type through the base PrintMember,
            // each under its own title.
            base.PrintMember(projectAreaMRC.member1, "Member1");
            base.PrintMember(projectAreaMRC.member2, "Member2");
            // The third member is gated on the connection type rather than on a null test, so for
            // any type other than DOUBLE, member3 is never read and output moves straight on to
            // the layout.
            if (projectAreaMRC.connectionType.Equals(ConnectionType.DOUBLE))
            {
                base.PrintMember(projectAreaMRC.member3, "Member3");
            }
            PrintLayout(projectAreaMRC.layout);
        }

        /// <summary>
        /// Prints the input layout as screw counts and spacings in the parallel and perpendicular
        /// directions. This type is written with its full namespace, while PrintConnectionLayout
        /// below takes an unqualified ConnectionLayout that carries coordinates and a centroid
        /// instead, so check which type each name binds to before swapping them.
        /// </summary>
        private void PrintLayout(DORVADEX.Project.ConnectionLayout layout)
        {
            OutputManager.OutputManager.StartParagraph("Layout");
            OutputManager.OutputManager.AddTxtMessage("Parallel screws: " + layout.nPar);
            OutputManager.OutputManager.AddTxtMessage("Perpendicular screws: " + layout.nPerp);
            OutputManager.OutputManager.AddTxtMessage("Parallel spacing: " + layout.sPar);
            OutputManager.OutputManager.AddTxtMessage("Perpendicular spacing: " + layout.sPerp);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Adds only the two cross-section lines without opening a section, so they appear inside
        /// whatever section the caller opened for the member; the labels pair thickness with b and
        /// width with h.
        /// </summary>
        protected override void PrintMemberData(Member abstactMember)
        {
            MemberMRC memberMRC = (MemberMRC)abstactMember;
            OutputManager.OutputManager.AddTxtMessage("Thickness: b: " + memberMRC.thickness);
            OutputManager.OutputManager.AddTxtMessage("Width: h: " + memberMRC.width);
        }

        /// <summary>
        /// Public entry for the evaluated stage: one EVALUATED DATA section holding the design
        /// actions first, then the evaluated layout with its coordinates and per-member forces.
        /// </summary>
        public override void PrintEvaluationData(CalculatorHelper.Calculate calculate)
        {
            CalculateMRC calculateMRC = (CalculateMRC)calculate;
            OutputManager.OutputManager.StartParagraph("EVALUATED DATA:");
            PrintDesignActions(calculateMRC.designActions);
            PrintConnectionLayout(calculateMRC.layout);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints Md, Hd and Vd unconditionally; designActions has no null guard, so it must be set
        /// before this runs or the first field access throws.
        /// </summary>
        private void PrintDesignActions(DesignActions designActions)
        {
            OutputManager.OutputManager.StartParagraph("Design Actions");
            OutputManager.OutputManager.AddTxtMessage("Md: " + designActions.Md);
            OutputManager.OutputManager.AddTxtMessage("Hd: " + designActions.Hd);
            OutputManager.OutputManager.AddTxtMessage("Vd: " + designActions.Vd);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints the global coordinate set, the centroid, then each evaluated member. Here the
        /// third member is chosen by a null test rather than by connection type, so it follows
        /// whatever the evaluation filled in.
        /// </summary>
        private void PrintConnectionLayout(ConnectionLayout connectionLayout)
        {
            OutputManager.OutputManager.StartParagraph("Connection layout:");
            PrintCoordinates(connectionLayout.coordinates0, "System 0 coordinates:");
            // The centroid is one line with both values, e.g. Xg 40 and Yg 25 give "Centroid (X ,
            // Y): 40 , 25".
            OutputManager.OutputManager.AddTxtMessage("Centroid (X , Y): " + connectionLayout.Xg + " , " + connectionLayout.Yg);
            PrintEvalMember(connectionLayout.member1, "Member1");
            PrintEvalMember(connectionLayout.member2, "Member2");
            if (connectionLayout.member3 != null)
            {
                PrintEvalMember(connectionLayout.member3, "Member3");
            }
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Shared by the global coordinates and each member's coordinates. A null array prints
        /// nothing, not even the title, while an empty array prints the title and the column header
        /// only.
        /// </summary>
        private void PrintCoordinates(Coordinate[] coordinate, string title)
        {
            if (coordinate == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph(title);
            // The header columns must stay in step with the row built in the loop below.
            OutputManager.OutputManager.AddTxtMessage("  x  \t  y  \t alignX \t alignY");
            foreach (Coordinate coordinate2 in coordinate)
            {
                // One tab-separated row per coordinate in header order, e.g. X 10 and Y 20 start
                // the row as "10\t20\t", followed by the two alignment values.
                OutputManager.OutputManager.AddTxtMessage(coordinate2.X + "\t" + coordinate2.Y + "\t" + coordinate2.align_x + "\t" + coordinate2.align_y);
            }
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Opens a section titled with the member name and nests the coordinate table and the force
        /// table inside it. Either table drops out when its array is null, leaving that part of the
        /// titled section empty. evalMember itself is not null-checked.
        /// </summary>
        private void PrintEvalMember(EvalMember evalMember, string title)
        {
            OutputManager.OutputManager.StartParagraph(title);
            PrintCoordinates(evalMember.coordinates, "Coordinates:");
            PrintForceDistribution(evalMember.forces);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// A null force array returns before the section opens, which keeps every StartParagraph
        /// paired with an EndParagraph.
        /// </summary>
        private void PrintForceDistribution(Forces[] forces)
        {
            if (forces == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Forces");
            // Twelve columns: position and alignment, then r and alpha, then the force components
            // and ftot.
            OutputManager.OutputManager.AddTxtMessage("  x  \t  y  \t alignX \t alignY \t  r  \t alpha \t  Fm  \t Fm_90 \t Fm_0 \t  Fv  \t  Fh  \t  Ftot");
            foreach (Forces forces2 in forces)
            {
                // Values are concatenated in exactly the header's order, so a new column has to be
                // added to both the header and this row at the same position.
                OutputManager.OutputManager.AddTxtMessage(forces2.x + "\t" + forces2.y + "\t" + forces2.alignX + "\t" + forces2.alignY + "\t" + forces2.r + "\t" + forces2.alpha + "\t" + forces2.fm + "\t" + forces2.fm_90 + "\t" + forces2.fm_0 + "\t" + forces2.fv + "\t" + forces2.fh + "\t" + forces2.ftot);
            }
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Public entry for one product's results. It makes three casts: the result to
        /// ResultDataMRC, the input's projectArea through BaseDORVADEX to ProjectAreaMRC, and the
        /// product to ProductDORVADEX. The project area is read only for its connection type.
        /// </summary>
        public override void PrintCalculationData(ResultData abstractResultData, Product product, Base inputData)
        {
            ResultDataMRC resultDataMRC = (ResultDataMRC)abstractResultData;
            ProjectAreaMRC projectAreaMRC = (ProjectAreaMRC)((BaseDORVADEX)inputData).projectArea;
            ProductDORVADEX productDORVADEX = (ProductDORVADEX)product;
            // The heading names the dowel, screw diameter d and screw length l, so each result
            // block identifies the product it belongs to.
            OutputManager.OutputManager.StartParagraph("RESULT DATA FOR PROD: " + productDORVADEX.dowel.GetName() + " Diam: " + productDORVADEX.screw_diam.d + " Length: " + productDORVADEX.screw_length.l);
            // Sections follow a fixed order: thickness and penetration, strengths, axial capacity,
            // then the per-member results.
            PrintThicknessAndPenetrationLength(resultDataMRC.thicknessPenetrationLength);
            PrintStrength(resultDataMRC.strengths);
            PrinAxialLoadCarringCapacity(resultDataMRC.axialLoadCarryingCapacity);
            PrintResultMember(resultDataMRC.member1, "Result Member 1");
            PrintResultMember(resultDataMRC.member2, "Result Member 2");
            // This uses the same DOUBLE gate as the input side. ResultDataMRC creates member3 only
            // for DOUBLE connections, so without this test a null member would reach
            // PrintResultMember and throw on its first field access.
            if (projectAreaMRC.connectionType.Equals(ConnectionType.DOUBLE))
            {
                PrintResultMember(resultDataMRC.member3, "Result Member 3");
            }
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints the effective lengths lef1 and lef2 and the thicknesses t1 and t2 as plain lines,
        /// with no null guard on the holder.
        /// </summary>
        private void PrintThicknessAndPenetrationLength(ThicknessPenetrationLength thicknessPenetrationLength)
        {
            OutputManager.OutputManager.StartParagraph("Thickness and penetration length:");
            OutputManager.OutputManager.AddTxtMessage("lef1: " + thicknessPenetrationLength.lef1);
            OutputManager.OutputManager.AddTxtMessage("lef2: " + thicknessPenetrationLength.lef2);
            OutputManager.OutputManager.AddTxtMessage("t1: " + thicknessPenetrationLength.t1);
            OutputManager.OutputManager.AddTxtMessage("t2: " + thicknessPenetrationLength.t2);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Five strength subsections in fixed order. None of the sub-objects is null-checked here,
        /// so each must be set on the Strengths instance before printing.
        /// </summary>
        private void PrintStrength(Strengths strengths)
        {
            OutputManager.OutputManager.StartParagraph("Strength:");
            PrintYieldStrength(strengths.yieldStrength);
            PrintEmbedmentStrength(strengths.embedmentStrength);
            PrintWithDrawalStrength(strengths.withdrawalStrength);
            PrintTensileStrength(strengths.tensileStrength);
            PrintHeadPullThroughStrength(strengths.headPullThroughStrength);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// The characteristic yield moment is printed under the lower-case label myk.
        /// </summary>
        private void PrintYieldStrength(YieldStrength yieldStrength)
        {
            OutputManager.OutputManager.StartParagraph("Yield Strength");
            OutputManager.OutputManager.AddTxtMessage("myk: " + yieldStrength.Myk);
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintEmbedmentStrength(EmbedmentStrength embedmentStrength)
        {
            OutputManager.OutputManager.StartParagraph("Embedment strength");
            // fhk is a collection joined with " ; ", e.g. values 12 and 10 print "fhk: 12 ; 10";
            // the scalar fhZerokj and k90 follow on their own lines.
            OutputManager.OutputManager.AddTxtMessage("fhk: " + string.Join(" ; ", embedmentStrength.fhk));
            OutputManager.OutputManager.AddTxtMessage("fhZerokj: " + embedmentStrength.fhZerokj);
            OutputManager.OutputManager.AddTxtMessage("k90: " + embedmentStrength.k90);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// The labels shorten the field names, so Fax1_k_rk prints as "Fax1_k" and Fax2_k_rk as
        /// "Fax2_k"; search by field name, not by label.
        /// </summary>
        private void PrintWithDrawalStrength(WithdrawalStrength withdrawalStrength)
        {
            OutputManager.OutputManager.StartParagraph("Withdrawal strength");
            OutputManager.OutputManager.AddTxtMessage("lp1: " + withdrawalStrength.lp1);
            OutputManager.OutputManager.AddTxtMessage("lp2: " + withdrawalStrength.lp2);
            OutputManager.OutputManager.AddTxtMessage("Fax1_k: " + withdrawalStrength.Fax1_k_rk);
            OutputManager.OutputManager.AddTxtMessage("Fax2_k: " + withdrawalStrength.Fax2_k_rk);
            OutputManager.OutputManager.AddTxtMessage("kd: " + withdrawalStrength.kd);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints the single characteristic tensile value ftens_k under the label ftens.
        /// </summary>
        private void PrintTensileStrength(TensileStrength tensileStrength)
        {
            OutputManager.OutputManager.StartParagraph("Tensile strength");
            OutputManager.OutputManager.AddTxtMessage("ftens: " + tensileStrength.ftens_k);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints the single characteristic head pull-through value fhead_k under the label fhead.
        /// </summary>
        private void PrintHeadPullThroughStrength(HeadPullThroughStrength headPullThroughStrength)
        {
            OutputManager.OutputManager.StartParagraph("Head pull through strength");
            OutputManager.OutputManager.AddTxtMessage("fhead: " + headPullThroughStrength.fhead_k);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Groups four axial subsections: the combined capacity with n_ef_ax first, then the head
        /// pull-through, tensile and withdrawal resistances.
        /// </summary>
        private void PrinAxialLoadCarringCapacity(AxialLoadCarryingCapacity axialLoadCarryingCapacity)
        {
            OutputManager.OutputManager.StartParagraph("Axial load carring capacity");
            PrintAxialCharacteristicCapacity(axialLoadCarryingCapacity.axialCharacteristicCapacity);
            PrintHeadPullThroughCharacteristcResistance(axialLoadCarryingCapacity.headPullThroughCharacteristcResistance);
            PrintTensileCharacteristicResistance(axialLoadCarryingCapacity.tensileCharacteristicResistance);
            PrintWithdrawalCharacteristicResistance(axialLoadCarryingCapacity.withdrawalCharacteristicResistance);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints Fax_rk together with n_ef_ax, the effective count used on the axial side.
        /// </summary>
        private void PrintAxialCharacteristicCapacity(AxialCharacteristicCapacity axialCharacteristicCapacity)
        {
            OutputManager.OutputManager.StartParagraph("Axial characteristic capacity");
            OutputManager.OutputManager.AddTxtMessage("faxrk: " + axialCharacteristicCapacity.Fax_rk);
            OutputManager.OutputManager.AddTxtMessage("nefax: " + axialCharacteristicCapacity.n_ef_ax);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints Fax_h_rk, the head pull-through resistance, under the label faxhrk.
        /// </summary>
        private void PrintHeadPullThroughCharacteristcResistance(HeadPullThroughCharacteristcResistance headPullThroughCharacteristcResistance)
        {
            OutputManager.OutputManager.StartParagraph("Head Pull through characteristic resistance");
            OutputManager.OutputManager.AddTxtMessage("faxhrk: " + headPullThroughCharacteristcResistance.Fax_h_rk);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints Fax_t_rk, the tensile resistance, under the label faxtrk.
        /// </summary>
        private void PrintTensileCharacteristicResistance(TensileCharacteristicResistance tensileCharacteristicResistance)
        {
            OutputManager.OutputManager.StartParagraph("Tensile characteristic resistance");
            OutputManager.OutputManager.AddTxtMessage("faxtrk: " + tensileCharacteristicResistance.Fax_t_rk);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints Fax_w_rk, the withdrawal resistance, under the label faxwrk.
        /// </summary>
        private void PrintWithdrawalCharacteristicResistance(WithdrawalCharacteristicResistance withdrawalCharacteristicResistance)
        {
            OutputManager.OutputManager.StartParagraph("Withdrawal characteristic resistance");
            OutputManager.OutputManager.AddTxtMessage("faxwrk: " + withdrawalCharacteristicResistance.Fax_w_rk);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Per-member result: spacing table, lateral capacities, then design verification. Each
        /// child returns without output when its data is absent, so a member whose calculation
        /// stopped early still gets its titled section, possibly empty.
        /// </summary>
        private void PrintResultMember(ResultMember resultMember, string title)
        {
            OutputManager.OutputManager.StartParagraph(title);
            PrintSpacingAndEndDistances(resultMember.spacingAndEdgesDistaces);
            PrintLateralLoadCarryingCapacity(resultMember.lateralLoadCarryingCapacity);
            PrintDesignVerification(resultMember.designVerification);
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintSpacingAndEndDistances(SpacingAndEdgesDistances spacingAndEdgesDistances)
        {
            // The whole section, header included, is suppressed when either the edge rows or the
            // minimum spacings are null, so a half-filled table is never printed.
            if (spacingAndEdgesDistances.edges == null || spacingAndEdgesDistances.minimumEdges == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Spacing and edge distances");
            OutputManager.OutputManager.AddTxtMessage("\tx\ty\talphaEC5\tedge x\tedge y plus\tedge y minus\tend distance\tedge y bottom\tedge y top\tedge10\tedge11");
            // One row per edge with eleven values, each followed by a tab, starting with the screw
            // position and its alpha_EC5.
            foreach (SpacingAndEdgesDistances.Edge edge in spacingAndEdgesDistances.edges)
            {
                OutputManager.OutputManager.AddTxtMessage(string.Concat(new object[]
                {
                    edge.x,
                    "\t",
                    edge.y,
                    "\t",
                    edge.alpha_EC5,
                    "\t",
                    edge.edge_x,
                    "\t",
                    edge.edge_y_plus,
                    "\t",
                    edge.edge_y_minus,
                    "\t",
                    edge.endDistance,
                    "\t",
                    edge.edge_y_bottom,
                    "\t",
                    edge.edge_y_top,
                    "\t",
                    edge.edge10,
                    "\t",
                    edge.edge11,
                    "\t"
                }));
            }
            // The blank line separates the per-screw distance table from the minimum spacing
            // values that follow.
            OutputManager.OutputManager.AddTxtMessage("");
            OutputManager.OutputManager.AddTxtMessage("Minimum Spacing:");
            // The six minimum spacings come from the minimumEdges fields with the EC5 suffix and
            // are printed after the actual distances, so the two can be read against each other.
            OutputManager.OutputManager.AddTxtMessage("a1: " + spacingAndEdgesDistances.minimumEdges.a1EC5);
            OutputManager.OutputManager.AddTxtMessage("a2: " + spacingAndEdgesDistances.minimumEdges.a2EC5);
            OutputManager.OutputManager.AddTxtMessage("a3c: " + spacingAndEdgesDistances.minimumEdges.a3cEC5);
            OutputManager.OutputManager.AddTxtMessage("a3t: " + spacingAndEdgesDistances.minimumEdges.a3tEC5);
            OutputManager.OutputManager.AddTxtMessage("a4c: " + spacingAndEdgesDistances.minimumEdges.a4cEC5);
            OutputManager.OutputManager.AddTxtMessage("a4t: " + spacingAndEdgesDistances.minimumEdges.a4tEC5);
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintLateralLoadCarryingCapacity(LateralLoadCarryingCapacity[] lateralLoadCarryingCapacity)
        {
            // ResultMember assigns this array only when StartCalculation gets past its early
            // returns, so null here means no lateral calculation ran. A null first slot is treated
            // the same way.
            if (lateralLoadCarryingCapacity == null || lateralLoadCarryingCapacity[0] == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Lateral Load Carrying Capacity");
            for (int i = 0; i < lateralLoadCarryingCapacity.Length; i++)
            {
                LateralLoadCarryingCapacity lateralLoadCarryingCapacity2 = lateralLoadCarryingCapacity[i];
                // One line per force index, each entry's LATLCC values joined with " ; ".
                OutputManager.OutputManager.AddTxtMessage("LATLCC: " + string.Join(" ; ", lateralLoadCarryingCapacity2.LATLCC));
            }
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Prints kmodc, then four checks. Each check applies its own null test, so any of them can
        /// drop out independently.
        /// </summary>
        private void PrintDesignVerification(DesignVerification designVerification)
        {
            if (designVerification == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Design Verification");
            OutputManager.OutputManager.AddTxtMessage("kmodc: " + designVerification.kmodc);
            PrintSingleFastenerCheck(designVerification.singleFastenerCheck);
            PrintPerpendicularShearCheck(designVerification.perpendicularShearCheck);
            PrintParallelGrainCheck(designVerification.parallelGrainCheck);
            PrintSplittingCheck(designVerification.splittingCheck);
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintSingleFastenerCheck(SingleFastenerCheck singleFastenerCheck)
        {
            // The whole check is skipped when its object or its ver_sf collection is null;
            // otherwise the joined values form the only line.
            if (singleFastenerCheck == null || singleFastenerCheck.ver_sf == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Single fastener check");
            OutputManager.OutputManager.AddTxtMessage(string.Join(" ; ", singleFastenerCheck.ver_sf) ?? "");
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintPerpendicularShearCheck(PerpendicularShearCheck perpendicularShearCheck)
        {
            // The presence of the f90 collection gates the whole block, including the scalar
            // values printed before it.
            if (perpendicularShearCheck == null || perpendicularShearCheck.f90 == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Perpenducular shear check");
            OutputManager.OutputManager.AddTxtMessage("av: " + perpendicularShearCheck.av);
            OutputManager.OutputManager.AddTxtMessage("fd: " + perpendicularShearCheck.fd);
            OutputManager.OutputManager.AddTxtMessage("taud: " + perpendicularShearCheck.tau_d);
            OutputManager.OutputManager.AddTxtMessage("fvrd: " + perpendicularShearCheck.fvrd);
            OutputManager.OutputManager.AddTxtMessage("uf: " + perpendicularShearCheck.uf);
            OutputManager.OutputManager.AddTxtMessage("ver_90v: " + perpendicularShearCheck.ver_90v);
            OutputManager.OutputManager.AddTxtMessage("f90: " + string.Join(" ; ", perpendicularShearCheck.f90));
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintParallelGrainCheck(ParallelGrainCheck parallelGrainCheck)
        {
            // ver_pg gates the block. f0 and r0 are joined without their own null checks, so they
            // are expected to be set whenever ver_pg is.
            if (parallelGrainCheck == null || parallelGrainCheck.ver_pg == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Parallel grain check");
            OutputManager.OutputManager.AddTxtMessage("f0: " + string.Join(" ; ", parallelGrainCheck.f0));
            OutputManager.OutputManager.AddTxtMessage("r0: " + string.Join(" ; ", parallelGrainCheck.r0));
            OutputManager.OutputManager.AddTxtMessage("ver_pg: " + string.Join(" ; ", parallelGrainCheck.ver_pg));
            OutputManager.OutputManager.AddTxtMessage("neff: " + parallelGrainCheck.neff);
            OutputManager.OutputManager.AddTxtMessage("redFact: " + parallelGrainCheck.redFact);
            OutputManager.OutputManager.EndParagraph();
        }

        private void PrintSplittingCheck(SplittingCheck splittingCheck)
        {
            // Only the object itself is checked; all seven values are then printed as scalars.
            if (splittingCheck == null)
            {
                return;
            }
            OutputManager.OutputManager.StartParagraph("Splitting check");
            OutputManager.OutputManager.AddTxtMessage("f90rd: " + splittingCheck.f90rd);
            OutputManager.OutputManager.AddTxtMessage("f90sdTot: " + splittingCheck.f90sdTot);
            OutputManager.OutputManager.AddTxtMessage("uf: " + splittingCheck.uf);
            OutputManager.OutputManager.AddTxtMessage("he: " + splittingCheck.he);
            OutputManager.OutputManager.AddTxtMessage("f90rk: " + splittingCheck.f90rk);
            OutputManager.OutputManager.AddTxtMessage("f90sdM: " + splittingCheck.f90sdM);
            OutputManager.OutputManager.AddTxtMessage("f90sdV: " + splittingCheck.f90sdV);
            OutputManager.OutputManager.EndParagraph();
        }
    }
}
