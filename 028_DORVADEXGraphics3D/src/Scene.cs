/*
 * Builds and draws one frame of the timber connection preview from the project data. The program
 * code ("MRC", "RES" or "SLS") decides how the input member sizes, divided by 100 into scene
 * units, become Wood boxes. The boxes, axis, dimension quotes, size labels, screws and load arrows
 * are then drawn in that order. The order matters because of shared state: the Manage*Members
 * methods fill member1 to member3, DrawMembers sets overlap for the MRC quotes and labels, and
 * DrawAxis sets the axis lengths that the RES and SLS load arrows are placed from. clickOnLabel
 * hit-tests the pickingLabels list that the last UpdateScene rebuilt, so it only finds labels once
 * a frame has been drawn.
 */
namespace DORVADEX.Graphics3D {
    using Project;
    using System.Collections.Generic;
    using System.Drawing;

    using System;

    using OpenTK;
    using OpenTK.Graphics.OpenGL;

    using CalculatorHelper;
    using CommonGraphics;

    using Font = System.Drawing.Font;
    using Helper;

    /// <summary>
    /// Contains all stuff need to draw 3D Scene as well as Axis, Quote(s), Text(s), etc
    /// </summary>
    public class Scene {
        #region Private fields

        /// <summary>
        /// This variable holds constant value for inputed data, which need to be scaled
        /// </summary>
        private const Single inputedScaledBy = 100f;

        /// <summary>
        /// Scene members
        /// </summary>
        private Wood member1;
        private Wood member2;
        private Wood member3;
        /// <summary>
        /// Every label drawn this frame, in drawing order: the axis letters first, then the member
        /// sizes. DrawLabels rebuilds this list on every call.
        /// </summary>
        private List<Label> orderedLabels;
        /// <summary>
        /// The member size labels that clickOnLabel may return. Axis labels and some depth or width
        /// labels are drawn but never added here, so they cannot be picked.
        /// </summary>
        private List<Label> pickingLabels;

        /// <summary>
        /// Use to draw coordinate system.
        /// </summary>
        private Axis axis;

        /// <summary>
        /// String containers for coordinates system.
        /// </summary>
        private Label lblX;
        private Label lblY;
        private Label lblZ;

        /// <summary>
        /// String containers for members.
        /// </summary>
        private Label lblWidth1;
        private Label lblHeight1;
        private Label lblDepth1;
        private Label lblWidth2;
        private Label lblHeight2;
        private Label lblDepth2;
        private Label lblWidth3;
        private Label lblHeight3;
        private Label lblDepth3;

        /// <summary>
        /// Extra gap in scene units added beyond quote.distance, so each size label sits outside
        /// its dimension line instead of on top of it.
        /// </summary>
        private Single labelDistance = 0.2f;
        private List<Screw> screws;
        /// <summary>
        /// Draws the dimension lines. Label placement also reads its distance so labels stay clear
        /// of those lines.
        /// </summary>
        private Quote quote;
        /// <summary>
        /// Load arrows and moment symbols. appliedLoads is recreated for every program; the other
        /// five are recreated only in the MRC branch of DrawLoads.
        /// </summary>
        private Loads appliedLoads;
        private Loads appliedLoads2;
        private Loads appliedLoads3;
        private Loads secondAppliedLoads;
        private Loads secondAppliedLoads2;
        private Loads secondAppliedLoads3;
        /// <summary>
        /// Overlap length of the MRC members in scene units. DrawMembers writes it, and
        /// DrawQuoteMRC and SetMRCMembersLabels read it afterwards. It is only refreshed for MRC
        /// projects.
        /// </summary>
        private Single overlap;
        #endregion Private fields

        #region Constructor

        /// <summary>
        /// Only the axis and the quote tool live across frames. Members, labels, screws and loads
        /// are created during UpdateScene, so they stay null until the first update.
        /// </summary>
        public Scene() {
            this.axis = new Axis();
            this.quote = new Quote(0.8f);
        }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// This method update scene elements.
        /// </summary>
        public void UpdateScene(BaseDORVADEX projectData, ref Camera camera, CalcClasses.ProductDORVADEX selectedProduct, List<Point> screwCoordinates, List<Point> screwCoordinates2, Double installationDistance) {
            // Turns the project sizes into scene-sized boxes. An unknown program code creates no
            // members here, and the later switches draw no quotes or labels for it.
            switch (projectData.program) {
                case "MRC":
                    this.ManageMRCMembers(projectData);

                    break;

                case "RES":
                    this.ManageRESMembers(projectData);

                    break;

                case "SLS":
                    this.ManageSLSMembers(projectData);

                    break;
                default:

                    break;
            }

            // Must run before the quote and label steps, because for MRC it computes overlap,
            // which both of them use for positions.
            this.DrawMembers(projectData.program, projectData.projectArea);

            // Sets the axis lengths for this frame. DrawLoads later places the RES and SLS arrows
            // above axisLenghtY, so this call has to come first.
            this.DrawAxis(projectData.program, projectData.projectArea);

            // Dimension lines and size labels are chosen per program. DrawLabels also frees the
            // label and member textures once they are drawn.
            switch (projectData.program) {
                case "MRC":
                    this.DrawQuoteMRC((ProjectAreaMRC)projectData.projectArea);
                    this.DrawLabels(projectData.program, projectData.projectArea, ref camera);
                    break;

                case "RES":
                    ProjectAreaRES area = (ProjectAreaRES)projectData.projectArea;
                    this.DrawQuoteRES(area);
                    this.DrawLabels(projectData.program, projectData.projectArea, ref camera);
                    break;

                case "SLS":
                    this.DrawQuoteSLS();
                    this.DrawLabels(projectData.program, projectData.projectArea, ref camera);
                    break;
                default:
                    break;
            }

            // Rebuilds the screw list from the calculated screw coordinates, then draws every
            // screw with flags chosen by program.
            this.ManageScrews(projectData, ref camera, selectedProduct, screwCoordinates, screwCoordinates2, installationDistance);

            this.DrawScrews(projectData.program);

            this.DrawLoads(projectData);
        }

        private void DrawLoads(BaseDORVADEX projectData) {
            // A fresh Loads is built on every frame, so the arrow length it reads below is the one
            // a new Loads starts with.
            this.appliedLoads = new Loads();

            switch (projectData.program) {
                case "MRC":
                    this.appliedLoads2 = new Loads();
                    this.appliedLoads3 = new Loads();
                    this.secondAppliedLoads = new Loads();
                    this.secondAppliedLoads2 = new Loads();
                    this.secondAppliedLoads3 = new Loads();
                    Single z = 0f;
                    Single y = 0f;
                    Single x = 0f;
                    Single x2 = 0f;

                    // member2 is centred on z = 0 and member1 lies behind it, so this places the
                    // loads 1 unit beyond member1's outer face. Example: member2 thickness 0.6 and
                    // member1 thickness 0.4 give z = -0.3 - 0.4 - 1 = -1.7. The second set mirrors
                    // this at +1.7.
                    z = -this.member2.thickness / 2 - member1.thickness - 1f;

                    // With application type a, member1 hangs below member2, so the arrows start at
                    // member1's lower half (y = -height/2) and the mirrored set starts one member1
                    // width to the left. Otherwise the arrows sit at mid-height and the mirrored
                    // set starts at member2's left edge.
                    if (((ProjectAreaMRC)projectData.projectArea).applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                        y = -this.member1.height / 2;
                        x2 = 0f;
                        x = -this.member1.width;
                    }
                    else {
                        y = 0f;
                        x2 = 0f;
                        x = -this.member2.width / 2;
                    }

                    // Force along x at member1's right end. The mirrored force points the other
                    // way, 1 unit higher, on the opposite side of the connection.
                    this.appliedLoads.DrawElement(this.member1.width, y, z, "x+");
                    this.secondAppliedLoads.DrawElement(x, x2 + 1f, -z, "x-");

                    // The y-force is moved left by its own arrow length plus 0.2 and down by 0.5,
                    // so it does not cover the x-arrow that starts at the same corner.
                    this.appliedLoads2.DrawElement(this.member1.width - this.appliedLoads2.length - 0.2f, y - 0.5f, z, "y-");
                    this.secondAppliedLoads2.DrawElement(x + this.secondAppliedLoads2.length, x2, -z, "y+");

                    // Moment symbols sit 1.5 below the force arrows; the mirrored moment is moved
                    // 0.5 left and down.
                    this.appliedLoads3.DrawMomentum(this.member1.width, y - 1.5f, z, 0.7f, "z+");
                    this.secondAppliedLoads3.DrawMomentum(x - 0.5f, x2 - 0.5f, -z, 0.7f, "z-");
                    break;

                case "RES":
                    ProjectAreaRES pa = (ProjectAreaRES)projectData.projectArea;

                    if (pa.applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                        // The single downward load starts above the tip of the Y axis: axisLenghtY
                        // + 1 + arrow length. Example: axis 2.2 and arrow length 1 put it at y =
                        // 4.2.
                        this.appliedLoads.DrawElement(0f, this.axis.axisLenghtY + 1f + this.appliedLoads.length, 0f, "y-");
                    }
                    else {
                        // The other RES application type raises the arrow further by its
                        // arrowHeight.
                        this.appliedLoads.DrawElement(0f, this.axis.axisLenghtY + 1f + this.appliedLoads.length + this.appliedLoads.arrowHeight, 0f, "y-");
                    }
                    break;

                case "SLS":
                    // SLS uses the same single downward load above the Y axis tip as RES type a.
                    this.appliedLoads.DrawElement(0f, this.axis.axisLenghtY + 1f + this.appliedLoads.length, 0f, "y-");
                    break;
                default:
                    break;
            }
        }

        private void DrawScrews(String program) {
            // The flags depend only on the program, so all screws in one frame are drawn the same
            // way.
            foreach (Screw screw in this.screws) {
                if (program.Equals("SLS")) {
                    screw.DrawScrew(true, false);
                }
                else if (program.Equals("RES")) {
                    screw.DrawScrew(false, true);
                }
                else {
                    screw.DrawScrew(false, false);
                }
            }
        }

        #endregion Public methods

        #region Private methods

        private void ManageScrews(BaseDORVADEX projectData, ref Camera camera, CalcClasses.ProductDORVADEX selectedProduct, List<Point> screwCoordinates, List<Point> screwCoordinates2, Double installationDistance) {
            // The screw list is rebuilt on every call, so screws from the previous frame never
            // carry over.
            this.screws = new List<Screw>();
            Single startZ = 0f;

            // For SLS, the depth of the screw row comes from the installation distance in input
            // units divided by 100. Example: 250 gives startZ = -2.5. With a product but no
            // distance, -0.5 is used. Without a product, the row starts at half of member1's
            // thickness.
            if (projectData.program.Equals("SLS")) {
                if (selectedProduct != null) {
                    if (installationDistance > 0) {
                        startZ = -(Single)installationDistance / inputedScaledBy;
                    }
                    else {
                        startZ = -0.5f;
                    }
                }
                else {
                    startZ = -this.member1.thickness / 2;
                }

                // The first SLS row points along +z and passes 315 as the screw angle.
                this.AddScrews(selectedProduct, screwCoordinates, startZ, "z+", projectData.program, 315);
                // With screw arrangement a, a second row is mirrored to the positive z side,
                // points along -z and uses angle 45.
                if (((ProjectAreaSLS)projectData.projectArea).screwArrangement == ScrewArrangement.CROSSED_SCREW_PAIR) {
                    if (selectedProduct != null) {
                        if (installationDistance > 0) {
                            startZ = (Single)installationDistance / inputedScaledBy;
                        }
                        else {
                            startZ = 0.5f;
                        }
                    }
                    else {
                        startZ = this.member1.thickness / 2;
                    }

                    this.AddScrews(selectedProduct, screwCoordinates2, startZ, "z-", projectData.program, 45);
                }
            }
            else if (projectData.program.Equals("MRC")) {
                // member2 is centred on z = 0, so member1's outer face lies at -(member1 thickness
                // + member2 thickness / 2). MRC screws start from that face.
                startZ = -this.member1.thickness - this.member2.thickness / 2;
                this.AddScrews(selectedProduct, screwCoordinates, startZ, "z+", projectData.program);
            }
            else {
                // For RES type a, startZ is the same z offset DrawMembers gives member1, so the
                // screws start at the notched beam. The unscaled overhang length is passed on to
                // shift the screws along x.
                if (((ProjectAreaRES)projectData.projectArea).applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                    startZ = -this.member3.thickness / 2 - this.member2.thickness + this.member1.thickness;
                    this.AddScrews(selectedProduct, screwCoordinates, startZ, "y+", projectData.program, 0, ((ProjectAreaRES)projectData.projectArea).applicationType, (float)((MemberRES)projectData.projectArea.member1).overhangLength);
                }
                else {
                    // The other RES type starts the screws at 0 and passes no overhang, so
                    // AddScrews applies no overhang shift.
                    startZ = 0f;
                    this.AddScrews(selectedProduct, screwCoordinates, startZ, "y+", projectData.program, 0, ((ProjectAreaRES)projectData.projectArea).applicationType);
                }
            }
        }

        /// <summary>
        /// Adds screws at startZ for one row. Each screw is given a radius, a length, a direction
        /// and an angle. With no coordinate list it adds a single default screw.
        /// </summary>
        private void AddScrews(CalcClasses.ProductDORVADEX selectedProduct, List<Point> screwCoordinates, Single startZ, String direction, String program, Int32 angle = 0, ApplicationTypeRES type = ApplicationTypeRES.REINFORCEMENT_AT_SUPPORT, Single over = 0f) {
            Single diameter = 0f;
            Single length = 0f;
            Single x = 0f;
            Single y = 0f;
            Single z = 0f;

            if (selectedProduct != null) {
                // The product diameter is scaled and halved, so the value passed on is a radius.
                // Example: d = 8 gives 8 / 100 / 2 = 0.04. A length of 160 gives 1.6.
                diameter = (Single)selectedProduct.screw_diam.d / inputedScaledBy / 2f;
                length = (Single)selectedProduct.screw_length.l / inputedScaledBy;
            }
            else {
                // Without a product, a 0.05 radius and a length of 1 keep the screws visible.
                diameter = 0.05f;
                length = 1f;
            }

            if (screwCoordinates != null) {
                for (Int32 i = 0; i < screwCoordinates.Count; i++) {
                    // Screw coordinates arrive in input units and are divided by 100 like the
                    // member sizes.
                    x = screwCoordinates[i].X / inputedScaledBy;
                    // RES moves a lone screw 1 unit right. Several screws are moved by half the
                    // overhang instead: an overhang of 300 gives 300 / 2 / 100 = 1.5. When no
                    // overhang is passed, over is 0 and there is no shift.
                    if (program.Equals("RES") && screwCoordinates.Count == 1) {
                        x += 1;
                    }
                    else if (program.Equals("RES") && screwCoordinates.Count > 1) {
                        x += over / 2f / inputedScaledBy;
                    }

                    y = screwCoordinates[i].Y / inputedScaledBy;

                    // SLS screws with a product sit exactly at startZ. In every other case the
                    // screw point is one screw length past startZ. Example: startZ -1.0 and length
                    // 1.6 give z = 0.6.
                    if (program.Equals("SLS") && selectedProduct != null) {
                        z = startZ;
                    }
                    else {
                        z = startZ + length;
                    }

                    // RES scenes are drawn rotated, so the screw position is given as (x, -z, -y).
                    // This matches the -90 rotation of the RES members and the swapped Y/Z axis
                    // labels.
                    if (program.Equals("RES")) {
                        this.screws.Add(new Screw(new Vector3(x, -z, -y), diameter, length, direction, angle));
                    }
                    else {
                        this.screws.Add(new Screw(new Vector3(x, y, z), diameter, length, direction, angle));
                    }
                
                }
            }
            else {
                // With no coordinates, one screw is placed at a default point for each program.
                // The MRC default uses a fixed offset of 1 instead of the screw length.
                switch (program) {
                    case "MRC":
                        x = 0f;
                        y = 0f;
                        z = startZ + 1f;
                        break;
                    case "RES":
                        if (type == ApplicationTypeRES.NOTCHED_BEAM) {
                            // RES type a puts the default screw 1 unit past the right edge of the
                            // support (member3).
                            x = this.member3.width / 2 + 1f;
                            z = startZ + length;
                            y = 0f;
                        }
                        else {
                            x = 0f;
                            z = startZ + length;
                            y = 0f;
                        }

                        break;
                    case "SLS":
                        x = 0f;
                        // The SLS default screw sits at the top edge of member1.
                        y = this.member1.height / 2;
                        z = startZ;
                        break;
                    default:
                        x = 0f;
                        y = 0f;
                        z = 0f;
                        break;
                }
                
                // The same RES axis swap as in the coordinate loop above.
                if (program.Equals("RES")) {
                    this.screws.Add(new Screw(new Vector3(x, -z, -y), diameter, length, direction, angle));
                }
                else {
                    this.screws.Add(new Screw(new Vector3(x, y, z), diameter, length, direction, angle));
                }
            }
        }

        /// <summary>
        /// Places the member boxes. The first three DrawMember arguments give offsets along x, y
        /// and z, then come a rotation and the material. The offsets are derived from the sizes set
        /// by the Manage*Members methods.
        /// </summary>
        private void DrawMembers(String program, ProjectArea a) {
            switch (program) {
                case "MRC":
                    ProjectAreaMRC area = (ProjectAreaMRC)a;
                    // The layout's overlap length is scaled like the other sizes (120 gives 1.2)
                    // and kept in a field for the quote and label code.
                    this.overlap = (Single)((ConnectionLayoutMRC)area.layout).overlapLength / inputedScaledBy;
                    // In application type a, member2 is drawn with its top edge at y = 0. member1
                    // lies behind it on the -z side and hangs below, raised by the overlap so the
                    // two share that height.
                    if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                        this.member2.DrawMember(0f, -this.member2.height / 2, this.member2.thickness / 2, 0, this.member2.material);
                        this.member1.DrawMember(0f, -this.member2.height / 2 - this.member1.height + this.overlap, -this.member2.thickness / 2, 0, this.member1.material);
                        if (area.connectionType == ConnectionType.DOUBLE) {
                            // When member2's material group contains Helper.getWords("932"),
                            // member3 is aligned with member2's top edge instead of hanging below
                            // it by the overlap.
                            if (((ProjectAreaMRC)area).member2.material.group.Contains(Helper.getWords("932"))) {
                                this.member3.DrawMember(0f, -this.member2.height / 2, this.member2.thickness / 2 + this.member3.thickness, 0, this.member3.material);
                            }
                            else {
                                this.member3.DrawMember(0f, -this.member2.height / 2 - this.member3.height + this.overlap, this.member2.thickness / 2 + this.member3.thickness, 0, this.member3.material);
                            }
                        }
                    }
                    else {
                        // In the other MRC type, member1 and member3 run horizontally at
                        // mid-height and are moved right by half their width minus half the
                        // overlap.
                        this.member2.DrawMember(0f, -this.member2.height / 2, this.member2.thickness / 2, 0, this.member2.material);
                        this.member1.DrawMember(this.member1.width / 2 - this.overlap / 2, -this.member1.height / 2, -this.member2.thickness / 2, 0, this.member1.material);
                        if (area.connectionType == ConnectionType.DOUBLE) {
                            this.member3.DrawMember(this.member1.width / 2 - this.overlap / 2, -this.member3.height / 2, this.member2.thickness / 2 + this.member3.thickness, 0, this.member3.material);
                        }
                    }

                    break;

                case "RES":
                    ProjectAreaRES resArea = (ProjectAreaRES)a;

                    // RES type a is drawn rotated by -90. member1 sits to the right of member2,
                    // offset by half of both widths. member2 and member3 are centred on x = 0 and
                    // stacked in z by their thicknesses.
                    if (resArea.applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                        this.member1.DrawMember(this.member1.width / 2 + this.member2.width / 2, -this.member1.height / 2, -this.member3.thickness / 2 - this.member2.thickness + this.member1.thickness, -90, this.member1.material);
                        this.member2.DrawMember(0f, -this.member2.height / 2, -this.member3.thickness / 2, -90, this.member2.material);
                        this.member3.DrawMember(0f, -this.member3.height / 2, this.member3.thickness / 2, -90, this.member3.material);
                    }
                    else {
                        // Overhang and load span are scaled to scene units. The steel blocks
                        // (member3) are placed at the load span distance from the support.
                        Single over = (Single)((ReinforcementBeam)resArea.member1).overhangLength / inputedScaledBy;
                        Single loadSpan = (Single)((ReinforcementBeam)resArea.member1).loadSpan / inputedScaledBy;

                        this.member2.DrawMember(0f, -this.member2.height / 2, this.member2.thickness, -90, this.member2.material);
                        // With support type a, the beam is moved left so that it reaches past the
                        // support by the overhang, and one block is drawn at +loadSpan. Otherwise
                        // the beam is centred and two blocks are drawn at ±loadSpan.
                        if (resArea.support.type == SupportType.END_SUPPORT) {
                            this.member1.DrawMember(this.member1.width / 2 - over - this.member2.width / 2, -this.member1.height / 2, 0f, -90, this.member1.material);
                            this.member3.DrawMember(0f + loadSpan, -this.member3.height / 2, -this.member1.thickness, -90, this.member3.material);
                        }
                        else {
                            this.member1.DrawMember(0f, -this.member1.height / 2, 0f, -90, resArea.member1.material);
                            this.member3.DrawMember(0f + loadSpan, -this.member3.height / 2, -this.member1.thickness, -90, this.member3.material);
                            this.member3.DrawMember(0f - loadSpan, -this.member3.height / 2, -this.member1.thickness, -90, this.member3.material);
                        }
                    }

                    break;

                case "SLS":
                    // For SLS, member1 is centred at the origin. member2's top edge lines up with
                    // member1's top (y = h1/2 - h2) and it is offset forward in z by its own
                    // thickness.
                    this.member1.DrawMember(0f, -this.member1.height / 2, 0f, 0f, this.member1.material);
                    this.member2.DrawMember(0f, this.member1.height / 2 - this.member2.height, this.member2.thickness, 0f, this.member2.material);
                    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Manage Beam elements (2 and 3 element) in Scene. Calculate with and height, etc with scaling and converting to floating type.
        /// </summary>
        /// <param name="projectData"></param>
        private void ManageMRCMembers(BaseDORVADEX projectData) {
            // Each member's input record is cast to MemberMRC in the steps below. member3 is only
            // read when the connection type is b.
            ProjectAreaMRC PA = (ProjectAreaMRC)projectData.projectArea;
            Member member1 = (MemberMRC)projectData.projectArea.member1;
            Member member2 = (MemberMRC)projectData.projectArea.member2;
            Member member3 = (MemberMRC)projectData.projectArea.member3;

            this.member1 = new Wood();
            this.member2 = new Wood();

            // member3 is only rebuilt for connection type b; in other cases the field keeps
            // whatever it held before.
            if (PA.connectionType == ConnectionType.DOUBLE) {
                this.member3 = new Wood();
            }

            // The drawn member is twice as long as its input width, which stands in for the
            // member's length. In type a, member1 stands upright: input width 120 gives width 1.2
            // and height 2.4. The other type lays it flat with width 2.4 and height 1.2.
            if (PA.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                this.member1.width = (Single)((MemberMRC)member1).width / inputedScaledBy;
                this.member1.height = (Single)((MemberMRC)member1).width * 2f / inputedScaledBy;
            }
            else {
                this.member1.width = (Single)((MemberMRC)member1).width * 2f / inputedScaledBy;
                this.member1.height = (Single)((MemberMRC)member1).width / inputedScaledBy;
            }

            this.member1.thickness = (Single)((MemberMRC)member1).thickness / inputedScaledBy;
            this.member1.material = member1.material;

            if (PA.connectionType == ConnectionType.DOUBLE) {
                ((Wood)this.member3).thickness = (Single)((MemberMRC)member3).thickness / inputedScaledBy;

                if (((ProjectAreaMRC)projectData.projectArea).applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                    // For the material group that matches Helper.getWords("932"), member3 spans
                    // member1's width plus two member3 widths plus 0.5. Example: widths 120 and
                    // 100 give (120 + 200) / 100 + 0.5 = 3.7. Otherwise member3 is upright like
                    // member1.
                    if (PA.connectionType == ConnectionType.DOUBLE && ((MemberMRC)member2).material.group.Contains(Helper.getWords("932"))) {
                        ((Wood)this.member3).width = (Single)(((MemberMRC)member1).width + 2 * ((MemberMRC)member3).width) / inputedScaledBy + 0.5f;
                        ((Wood)this.member3).height = (Single)((MemberMRC)member3).width / inputedScaledBy;
                    }
                    else {
                        ((Wood)this.member3).height = (Single)((MemberMRC)member3).width * 2f / inputedScaledBy;
                        ((Wood)this.member3).width = (Single)((MemberMRC)member3).width / inputedScaledBy;
                    }
                }
                else {
                    ((Wood)this.member3).width = (Single)(((MemberMRC)member1).width * 2f) / inputedScaledBy;
                    ((Wood)this.member3).height = (Single)((MemberMRC)member3).width / inputedScaledBy;
                }

                ((Wood)this.member3).material = ((MemberMRC)member3).material;
            }

            // member2's width always includes member1's scene width, so member2 is wider than
            // member1. Example in type a: member1 width 1.2 and member2 width 140 give 1.2 + 2.8 +
            // 0.5 = 4.5.
            if (((ProjectAreaMRC)projectData.projectArea).applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                if (PA.connectionType == ConnectionType.DOUBLE && ((MemberMRC)member2).material.group.Contains(Helper.getWords("932"))) {
                    ((Wood)this.member2).width = (Single)((MemberMRC)member2).width / inputedScaledBy;
                    ((Wood)this.member2).height = (Single)((MemberMRC)member3).width / inputedScaledBy;
                }
                else {
                    ((Wood)this.member2).width = (Single)this.member1.width + 2f * (Single)((MemberMRC)member2).width / inputedScaledBy + 0.5f;
                    ((Wood)this.member2).height = (Single)((MemberMRC)member2).width / inputedScaledBy;
                }
            }
            else {
                ((Wood)this.member2).width = ((Wood)this.member1).width + 0.5f;
                ((Wood)this.member2).height = (Single)((MemberMRC)member2).width / inputedScaledBy;
            }

            this.member2.thickness = (Single)((MemberMRC)member2).thickness / inputedScaledBy;
            this.member2.material = ((MemberMRC)member2).material;
        }

        /// <summary>
        /// Manage Beams (2 and 3 element) in Scene. Calculate width and height scaling and converting them to floating type.
        /// </summary>
        private void ManageSLSMembers(BaseDORVADEX projectData) {
            // SLS members use fixed proportions. member1 is 4 × its height long and its _base sets
            // the thickness. member2's thickness is 3 × its height. Example: height 200 gives
            // member1 a width of 8 and a height of 2.
            MemberSLS member1 = (MemberSLS)projectData.projectArea.member1;
            MemberSLS member2 = (MemberSLS)projectData.projectArea.member2;

            this.member1 = new Wood();
            this.member2 = new Wood();

            ((Wood)this.member1).width = 4f * (Single)((MemberSLS)member1).height / inputedScaledBy;
            ((Wood)this.member1).height = (Single)((MemberSLS)member1).height / inputedScaledBy;
            ((Wood)this.member1).thickness = (Single)((MemberSLS)member1)._base / inputedScaledBy;
            this.member1.material = ((MemberSLS)member1).material;

            ((Wood)this.member2).width = (Single)((MemberSLS)member2)._base / inputedScaledBy;
            ((Wood)this.member2).height = (Single)((MemberSLS)member2).height / inputedScaledBy;
            ((Wood)this.member2).thickness = 3f * (Single)((MemberSLS)member2).height / inputedScaledBy;
            this.member2.material = ((MemberSLS)member2).material;
        }

        /// <summary>
        /// Manage Beams (2 and 3 element) in Scene. Calculate width and height scaling and converting them to floating type.
        /// </summary>
        private void ManageRESMembers(BaseDORVADEX projectData) {
            ProjectAreaRES area = (ProjectAreaRES)projectData.projectArea;
            ReinforcementBeam beam2;
            NotchedBeam beam1;

            // In type a, member1 and member2 are the same notched beam. member1 is the full
            // section, 3 × the beam height long. member2 is the overhang part, with the notch
            // depth taken off its thickness. Example: height 240 and notch 80 give thicknesses 2.4
            // and 1.6. member3 is the steel support.
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM) { // Notch On Beam
                beam1 = (NotchedBeam)projectData.projectArea.member1;

                this.member1 = new Wood();
                this.member2 = new Wood();
                this.member3 = new Wood();
                this.member1.width = 3f * (Single)beam1.height / inputedScaledBy;
                this.member1.height = (Single)beam1._base / inputedScaledBy;
                this.member1.thickness = (Single)beam1.height / inputedScaledBy;
                this.member1.material = projectData.projectArea.member1.material;

                this.member2.width = (Single)beam1.overhangLength / inputedScaledBy;
                this.member2.height = (Single)beam1._base / inputedScaledBy;
                this.member2.thickness = this.member1.thickness - (Single)beam1.notchedDepth / inputedScaledBy;
                this.member2.material = projectData.projectArea.member1.material;

                this.member3.width = (Single)area.support.length / inputedScaledBy;
                this.member3.height = (Single)area.support._base / inputedScaledBy;
                this.member3.thickness = (Single)area.support.height / inputedScaledBy;
                this.member3.material = new Material();
                this.member3.material.category = "steel";
            }
            else {          // Reinforced beam
                beam2 = (ReinforcementBeam)projectData.projectArea.member1;
                this.member1 = new Wood();
                this.member2 = new Wood();
                this.member3 = new Wood();

                if (area.support.type == SupportType.END_SUPPORT) {
                    this.member1.width = (Single)(area.support.length + (beam2.loadSpan + 2 * beam2.height) + beam2.overhangLength) / inputedScaledBy;
                }
                else {
                    this.member1.width = (Single)(area.support.length + (beam2.loadSpan + 2 * beam2.height)) / inputedScaledBy;
                }
                this.member1.height = (Single)beam2._base / inputedScaledBy;
                this.member1.thickness = (Single)beam2.height / inputedScaledBy;
                this.member1.material = projectData.projectArea.member1.material;

                this.member2.width = (Single)area.support.length / inputedScaledBy;
                this.member2.height = (Single)area.support._base / inputedScaledBy;
                this.member2.thickness = (Single)area.support.height / inputedScaledBy;
                this.member2.material = new Material();
                this.member2.material.category = "steel";

                // member3 is a fixed 1 × 1 steel block as tall as the beam. DrawMembers draws it
                // at the load span positions.
                this.member3.width = 1f;
                this.member3.height = this.member1.height;
                this.member3.thickness = 1f;
                this.member3.material = new Material();
                this.member3.material.category = "steel";
            }
        }

        /// <summary>
        /// Draws the MRC dimension lines. Each DrawQuote call draws a line between two points, and
        /// the string and angle set its orientation. point1 and point2 are reused, so each block
        /// sets all the coordinates its line needs.
        /// </summary>
        private void DrawQuoteMRC(ProjectAreaMRC area) {
            Vector3 point1 = new Vector3();
            Vector3 point2 = new Vector3();

            // In type a, member1's width is drawn along the top of its overlap on its outer face,
            // at the same height as the lblWidth1 label.
            if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                point1.X = this.member1.width / 2f;
                point2.X = -this.member1.width / 2f;

                point1.Y = point2.Y = -this.member2.height / 2 + this.overlap;
                point1.Z = point2.Z = -this.member2.thickness / 2f - member1.thickness;                
                this.quote.DrawQuote(point1, point2, "xz", 180);

                // In the group case, member2's width is drawn along its top edge. This pairs with
                // the width label that SetMRCMembersLabels shows for that case.
                if (area.connectionType == ConnectionType.DOUBLE && ((ProjectAreaMRC)area).member2.material.group.Contains(Helper.getWords("932"))) {
                    point1.X = -this.member2.width / 2f;
                    point2.X = this.member2.width / 2f;

                    point1.Y = point2.Y = this.member2.height / 2f;
                    point1.Z = point2.Z = this.member2.thickness / 2f;
                    this.quote.DrawQuote(point1, point2, "y+", 180);
                }

                if (area.connectionType == ConnectionType.DOUBLE) {
                    point1.X = this.member3.width / 2f;
                    point2.X = -this.member3.width / 2f;

                    point1.Y = point2.Y = -this.member2.height / 2 + this.overlap;
                    point1.Z = point2.Z = this.member2.thickness / 2f + member3.thickness;
                    this.quote.DrawQuote(point1, point2, "xz", 0);
                }

                // member2's height line is only drawn when the group case does not apply, matching
                // the choice between lblWidth2 and lblHeight2.
                if (area.connectionType != ConnectionType.DOUBLE || !((ProjectAreaMRC)area).member2.material.group.Contains(Helper.getWords("932"))) {
                    point1.X = point2.X = -this.member2.width / 2f;

                    point1.Z = point2.Z = this.member2.thickness / 2f;
                    point1.Y = this.member2.height / 2;
                    point2.Y = -this.member2.height / 2;
                    this.quote.DrawQuote(point1, point2, "xz", 270);
                }

                // member2's thickness is drawn across its top-left corner. member1's and member3's
                // thicknesses are drawn at the overlap height.
                point1.X = point2.X = -this.member2.width / 2f;

                point1.Y = point2.Y = this.member2.height / 2;
                point1.Z = this.member2.thickness / 2;
                point2.Z = -this.member2.thickness / 2;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point1.X = point2.X = -this.member1.width / 2f;

                point1.Y = point2.Y = -this.member2.height / 2 + this.overlap;
                point1.Z = -this.member2.thickness / 2;
                point2.Z = -this.member2.thickness / 2 - member1.thickness;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                if (area.connectionType == ConnectionType.DOUBLE) {
                    point1.X = point2.X = -this.member3.width / 2f;

                    point1.Y = point2.Y = -this.member2.height / 2 + this.overlap;
                    point1.Z = this.member2.thickness / 2;
                    point2.Z = this.member2.thickness / 2 + this.member3.thickness;
                    this.quote.DrawQuote(point1, point2, "xz", 270);
                }
            }
            else {

                // In the other type, the height and thickness lines of member1 and member3 sit at
                // x = -overlap / 2, the same x the labels of those members use.
                point1.X = point2.X = -this.member2.width / 2f;

                point1.Z = point2.Z = this.member2.thickness / 2f;
                point1.Y = this.member2.height / 2;
                point2.Y = -this.member2.height / 2;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point1.X = point2.X = - this.overlap / 2f;

                point1.Z = point2.Z = -this.member2.thickness / 2 - this.member1.thickness;
                point1.Y = this.member1.height / 2;
                point2.Y = -this.member1.height / 2;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                if (area.connectionType == ConnectionType.DOUBLE) {
                    point1.X = point2.X = - this.overlap / 2f;

                    point1.Z = point2.Z = this.member2.thickness / 2 + this.member3.thickness;
                    point1.Y = this.member3.height / 2;
                    point2.Y = -this.member3.height / 2;

                    this.quote.DrawQuote(point1, point2, "xz", 270);
                }

                point1.X = point2.X = -this.member2.width / 2f;

                point1.Y = point2.Y = this.member2.height / 2;
                point1.Z = this.member2.thickness/ 2;
                point2.Z = -this.member2.thickness / 2;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point1.X = point2.X = -this.overlap / 2f;

                point1.Y = point2.Y = this.member1.height / 2;
                point1.Z = -this.member2.thickness / 2;
                point2.Z = -this.member2.thickness / 2 - this.member1.thickness;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                if (area.connectionType == ConnectionType.DOUBLE) {
                    point1.X = point2.X = -this.overlap / 2f;

                    point1.Y = point2.Y = this.member3.height / 2;
                    point1.Z = this.member2.thickness / 2;
                    point2.Z = this.member2.thickness / 2 + this.member3.thickness;
                    
                    this.quote.DrawQuote(point1, point2, "xz", 270);
                }
            }
        }

        /// <summary>
        /// Draws the RES dimension lines. In this rotated layout, point Y holds thickness offsets
        /// and point Z holds height offsets. The chained coord assignments give point1 and point2
        /// the same value for the axis the line does not run along.
        /// </summary>
        private void DrawQuoteRES(ProjectAreaRES area) {
            Vector3 point1;
            Vector3 point2;
            Single coord;

            // Type a draws widths of member2 and member3, heights at the right end of member1 and
            // at the left edges of member2 and member3, then the thickness of each.
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                point1 = new Vector3();
                point2 = new Vector3();

                point1.X = -this.member2.width / 2f;
                point2.Z = coord = this.member2.height / 2f;
                point1.Z = coord;
                point2.Y = coord = this.member2.thickness + this.member3.thickness / 2f;
                point1.Y = coord;
                point2.X = this.member2.width / 2f;
                this.quote.DrawQuote(point1, point2, "y+", 0);

                point1.X = -this.member3.width / 2f;
                point2.Z = coord = this.member3.height / 2f;
                point1.Z = coord;
                point2.Y = coord = -this.member3.thickness / 2f;
                point1.Y = coord;
                point2.X = this.member3.width / 2f;
                this.quote.DrawQuote(point1, point2, "y-", 0);

                point2.X = coord = this.member2.width / 2f + this.member1.width;
                point1.X = coord;
                point1.Z = this.member1.height / 2f;
                point2.Z = -this.member1.height / 2f;
                point2.Y = coord = this.member2.thickness + this.member3.thickness / 2f;
                point1.Y = coord;
                this.quote.DrawQuote(point1, point2, "xz", 90);

                point2.X = coord = -this.member2.width / 2f;
                point1.X = coord;
                point1.Z = this.member2.height / 2f;
                point2.Z = -this.member2.height / 2f;
                point2.Y = coord = this.member2.thickness + this.member3.thickness / 2f;
                point1.Y = coord;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point2.X = coord = -this.member3.width / 2f;
                point1.X = coord;
                point1.Z = this.member3.height / 2f;
                point2.Z = -this.member3.height / 2f;
                point2.Y = coord = -this.member3.thickness / 2f;
                point1.Y  = coord;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point2.X = coord = this.member2.width / 2f + this.member1.width;
                point1.X = coord;
                point2.Z = coord = this.member1.height / 2f;
                point1.Z = coord;
                // member1's thickness line runs from its base up to the top of member2, at
                // member1's right end.
                point1.Y = -this.member1.thickness + this.member2.thickness + this.member3.thickness / 2f;
                point2.Y = this.member3.thickness / 2f + this.member2.thickness;
                this.quote.DrawQuote(point1, point2, "xz", 90);

                point2.X = coord =- this.member2.width / 2f;
                point1.X = coord;
                point2.Z = coord = this.member2.height / 2f;
                point1.Z = coord;
                point1.Y = this.member3.thickness / 2f;
                point2.Y = this.member3.thickness / 2f + this.member2.thickness;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point2.X = coord = -this.member3.width / 2f;
                point1.X = coord;
                point2.Z = coord = this.member3.height / 2f;
                point1.Z = coord;
                point1.Y = this.member3.thickness / 2f;
                point2.Y = -this.member3.thickness / 2f;
                this.quote.DrawQuote(point1, point2, "xz", 270);
            }
            else {
                // Overhang in scene units. For support type a it moves the beam's left-end lines
                // past the support.
                Single over = (Single)((ReinforcementBeam)area.member1).overhangLength / inputedScaledBy;

                point1 = new Vector3();
                point2 = new Vector3();

                // Support (member2) width along its top edge, on the negative Y side where the
                // support lies.
                point1.X = this.member2.width / 2f;
                point2.Z = coord = this.member2.height / 2f;
                point1.Z = coord;
                point2.Y = coord = -this.member2.thickness;
                point1.Y = coord;
                point2.X = -this.member2.width / 2f;
                this.quote.DrawQuote(point1, point2, "y-", 0);

                // With support type a, the beam's left end is the support's left edge minus the
                // overhang. Otherwise the beam is centred, so its left end is at -width / 2.
                if (area.support.type == SupportType.END_SUPPORT) {
                    point2.X = coord = -this.member2.width / 2f - over;
                    point1.X = coord;
                }
                else {
                    point2.X = coord = -this.member1.width / 2f;
                    point1.X = coord;
                }
                point2.Y = coord = this.member1.thickness;
                point1.Y = coord;
                point1.Z = -this.member1.height / 2f;
                point2.Z = this.member1.height / 2f;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point2.X = coord = -this.member2.width / 2f;
                point1.X = coord;
                point2.Y = coord = -this.member2.thickness;
                point1.Y = coord;
                point1.Z = -this.member2.height / 2f;
                point2.Z = this.member2.height / 2f;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                if (area.support.type == SupportType.END_SUPPORT) {
                    point2.X = coord = -this.member2.width / 2f - over;
                    point1.X = coord;
                }
                else {
                    point2.X = coord = -this.member1.width / 2f;
                    point1.X = coord;
                }
                point2.Z = coord = this.member1.height / 2f;
                point1.Z = coord;
                point1.Y = 0f;
                point2.Y = this.member1.thickness;
                this.quote.DrawQuote(point1, point2, "xz", 270);

                point2.X = coord = -this.member2.width / 2f;
                point1.X = coord;
                point2.Z = coord = this.member2.height / 2f;
                point1.Z = coord;
                point1.Y = 0f;
                point2.Y = -this.member2.thickness;
                this.quote.DrawQuote(point1, point2, "xz", 270);
            }
        }

        /// <summary>
        /// Draws six SLS dimension lines. member1's lines sit on its back face at z = -thickness
        /// and member2's lines on its front at z = thickness. Both sets run along member1's top
        /// edge.
        /// </summary>
        private void DrawQuoteSLS() {
            Vector3 point1 = new Vector3();
            Vector3 point2 = new Vector3();

            point1.X = this.member1.width / 2;
            point1.Y = point2.Y = this.member1.height / 2;
            point1.Z = point2.Z = -this.member1.thickness;
            point2.X = -this.member1.width / 2f;
            this.quote.DrawQuote(point1, point2, "xz", 180);

            point1.X = this.member2.width / 2f;
            point1.Y = point2.Y = this.member1.height / 2;
            point1.Z = point2.Z = this.member2.thickness;
            point2.X = -this.member2.width / 2f;
            this.quote.DrawQuote(point1, point2, "xz", 0);

            point1.X = point2.X = this.member1.width / 2f;
            point1.Y = this.member1.height / 2;
            point2.Y = -this.member1.height / 2;
            point1.Z = point2.Z = -this.member1.thickness;
            this.quote.DrawQuote(point1, point2, "xz", 180);

            point1.X = point2.X = this.member2.width / 2f;
            point1.Y = this.member1.height / 2;
            point2.Y = point1.Y - this.member2.height;
            point1.Z = point2.Z = this.member2.thickness;
            this.quote.DrawQuote(point1, point2, "xz", 0);

            point1.X = point2.X = -this.member1.width / 2f;
            point1.Y = point2.Y = this.member1.height / 2;
            point1.Z = -this.member1.thickness;
            point2.Z = 0f;
            // Thickness lines run from z = 0 to each member's outer face, at the left edge of that
            // member.
            this.quote.DrawQuote(point1, point2, "xz", 270);

            point1.X = point2.X = -this.member2.width / 2f;
            point1.Y = point2.Y = this.member1.height / 2;
            point1.Z = this.member2.thickness;
            point2.Z = 0f;
            this.quote.DrawQuote(point1, point2, "xz", 270);
        }

        /// <summary>
        /// Draw Text in Scene.
        /// </summary>
        private void DrawLabels(String program, ProjectArea area, ref Camera camera) {
            // Both lists are replaced on every call, so clickOnLabel only sees labels from the
            // latest frame.
            this.orderedLabels = new List<Label>();
            this.pickingLabels = new List<Label>();

            this.SetAxisLabels(program, ref camera);

            if (program.Equals("MRC")) {
                this.SetMRCMembersLabels((ProjectAreaMRC)area, ref camera);
            }
            else if (program.Equals("RES")) {
                this.SetRESMembersLabels((ProjectAreaRES)area, ref camera);
            }
            else if (program.Equals("SLS")) {
                this.SetSLSMembersLabels(ref camera);
            }

            // Labels are drawn in list order, axis letters first.
            for (Int32 i = 0; i < this.orderedLabels.Count; i++) {
                this.orderedLabels[i].DrawLabel(true);
            }

            // Deletes the GL textures named by the label and member ids right after drawing, so
            // each frame's textures are released before the next UpdateScene.
            this.CleanAll();
        }

        /// <summary>
        /// Add labels to the Collection for members.
        /// </summary>
        /// <param name="camera">Camera instance. Need for calculate location for labels.</param>
        private void SetRESMembersLabels(ProjectAreaRES area, ref Camera camera) {
            // x/y/z place width labels, x1/y1/z1 height labels and x2/y2/z2 depth labels. Each
            // value is passed on as (x, -z, y) to match the rotated RES layout.
            Single x = 0f;
            Single y = 0f;
            Single z = 0f;

            Single x1 = 0f;
            Single y1 = 0f;
            Single z1 = 0f;

            Single x2 = 0f;
            Single y2 = 0f;
            Single z2 = 0f;

            // Label values go back to input units by multiplying by 100 and rounding. Example:
            // height 2.4 shows 240. lblWidth1 gets 0 and is never placed or added, because the
            // beam length is not labelled.
            this.lblWidth1 = new Label(0, "lblRESWidth1");
            this.lblHeight1 = new Label(Math.Round((Decimal)this.member1.height * 100), "lblRESHeight1");
            this.lblDepth1 = new Label(Math.Round((Decimal)this.member1.thickness * 100), "lblRESDepth1");

            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                // Type a puts member1's labels past its right end, by labelDistance plus
                // quote.distance plus 0.3. The other type puts them left of the beam's left end,
                // which includes the overhang for support type a.
                x1 = x2 = this.member2.width / 2 + this.member1.width + this.labelDistance + this.quote.distance + 0.3f;
                z1 = -this.member2.thickness - this.member3.thickness / 2;
                z2 = -this.member3.thickness / 2 - this.member2.thickness + this.member1.thickness / 2;
            }
            else {
                Single over = (Single)((ReinforcementBeam)area.member1).overhangLength / inputedScaledBy;
                if (area.support.type == SupportType.INTERMEDIATE_SUPPORT) {
                    x1 = x2 = -this.member1.width / 2 - this.labelDistance - this.quote.distance - 0.3f;
                }
                else {
                    x1 = x2 = -this.member2.width / 2 - over - this.labelDistance - this.quote.distance - 0.3f;
                }
                z1 = -this.member1.thickness;
                z2 = -this.member1.thickness / 2;
            }

            y1 = 0f;
            y2 = this.member1.height / 2;

            this.lblHeight1.SetLabelParameters(x1, -z1, y1, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());
            this.lblDepth1.SetLabelParameters(x2, -z2, y2, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());
            this.orderedLabels.Add(this.lblHeight1);
            this.orderedLabels.Add(this.lblDepth1);
            this.pickingLabels.Add(this.lblHeight1);
            this.pickingLabels.Add(this.lblDepth1);
                        
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                // Type a labels member2 as the notched part. Otherwise member2 is the support and
                // its labels use the support keys.
                this.lblWidth2 = new Label(Math.Round((decimal)this.member2.width * 100), "lblRESWidth2");
                this.lblHeight2 = new Label(Math.Round((decimal)this.member2.height * 100), "lblRESHeight2");
                this.lblDepth2 = new Label(Math.Round((decimal)this.member2.thickness * 100), "lblRESDepth2");
            }
            else {
                this.lblWidth2 = new Label(Math.Round((decimal)this.member2.width * 100), "lblRESsupportWidth");
                this.lblHeight2 = new Label(Math.Round((decimal)this.member2.height * 100), "lblRESsupportHeight");
                this.lblDepth2 = new Label(Math.Round((decimal)this.member2.thickness * 100), "lblRESsupportDepth");            
            }

            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                // The z offsets follow the side where member2 sits. In type a it is stacked behind
                // member3 on the negative side; otherwise it lies on the positive side at its own
                // thickness.
                z = -this.member3.thickness / 2 - this.member2.thickness - this.labelDistance - this.quote.distance;
                z1 = -this.member3.thickness / 2 - this.member2.thickness;
                z2 = -this.member3.thickness / 2 - this.member2.thickness / 2;
            }
            else {
                z = this.member2.thickness + this.labelDistance + this.quote.distance;
                z1 = this.member2.thickness;
                z2 = this.member2.thickness / 2;
            }

            x = 0f;
            y = this.member2.height / 2;
            x1 = x2 = -this.member2.width / 2 - this.labelDistance - this.quote.distance - 0.3f;
            y1 = 0f;
            y2 = this.member2.height / 2;

            this.lblWidth2.SetLabelParameters(x, -z, y, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());
            this.lblHeight2.SetLabelParameters(x1, -z1, y1, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());
            this.lblDepth2.SetLabelParameters(x2, -z2, y2, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());

            this.orderedLabels.Add(this.lblWidth2);
            this.orderedLabels.Add(this.lblHeight2);
            this.orderedLabels.Add(this.lblDepth2);

            this.pickingLabels.Add(this.lblWidth2);
            this.pickingLabels.Add(this.lblHeight2);
            // member2's depth label can only be picked when member2 is the support (type b). For
            // the notched part it is drawn but not pickable.
            if (area.applicationType == ApplicationTypeRES.REINFORCEMENT_AT_SUPPORT) {
                this.pickingLabels.Add(this.lblDepth2);
            }

            // Only type a has a support as member3, so only then are its three labels placed,
            // drawn and made pickable.
            if (area.applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                this.lblWidth3 = new Label(Math.Round((decimal)this.member3.width * 100), "lblRESsupportWidth");
                this.lblHeight3 = new Label(Math.Round((decimal)this.member3.height * 100), "lblRESsupportHeight");
                this.lblDepth3 = new Label(Math.Round((decimal)this.member3.thickness * 100), "lblRESsupportDepth");

                x = 0f;
                y = this.member3.height / 2;
                z = this.member3.thickness / 2 + this.labelDistance + this.quote.distance;
                x1 = x2 = -this.member3.width / 2 - this.labelDistance - this.quote.distance - 0.3f;
                y1 = 0f;
                z1 = this.member3.thickness / 2;
                y2 = this.member3.height / 2;
                z2 = 0f;

                this.lblWidth3.SetLabelParameters(x, -z, y, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());
                this.lblHeight3.SetLabelParameters(x1, -z1, y1, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());
                this.lblDepth3.SetLabelParameters(x2, -z2, y2, 0f, camera.GetRadius(), 90f, camera.GetTheta(), camera.GetPhi());

                this.orderedLabels.Add(this.lblWidth3);
                this.orderedLabels.Add(this.lblHeight3);
                this.orderedLabels.Add(this.lblDepth3);

                this.pickingLabels.Add(this.lblWidth3);
                this.pickingLabels.Add(this.lblHeight3);
                this.pickingLabels.Add(this.lblDepth3);
            }
            else {
                // Placeholder labels with value 0 so that the lblWidth3 to lblDepth3 fields refer
                // to labels from this frame when CleanAll reads their ids.
                this.lblWidth3 = new Label(0, "");
                this.lblHeight3 = new Label(0, "");
                this.lblDepth3 = new Label(0, "");
            }
        }

        /// <summary>
        /// Add labels to the Collection for member1, member2 and member3 if it exists.
        /// </summary>
        /// <param name="camera">Camera instance. Need for calculate location for labels.</param>
        private void SetMRCMembersLabels(ProjectAreaMRC area, ref Camera camera) {
            // Values are the scene sizes × 100, rounded. In type a, member1's width shows the
            // input width, e.g. 1.2 shows 120.
            this.lblWidth1 = new Label(Math.Round((Decimal)this.member1.width * 100), "lblMRCWidth1");
            this.lblHeight1 = new Label(Math.Round((Decimal)this.member1.height * 100), "lblMRCHeight1");
            this.lblDepth1 = new Label(Math.Round((Decimal)this.member1.thickness * 100), "lblMRCDepth1");

            // Type a places member1's width label at the overlap height, past its outer face. The
            // other type places its labels relative to x = -overlap / 2.
            if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                this.lblWidth1.SetLabelParameters(0f, -this.member2.height / 2 + this.overlap, -this.member2.thickness / 2 - this.member1.thickness - this.labelDistance - this.quote.distance, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblHeight1.SetLabelParameters(-this.labelDistance - this.quote.distance, 0f, -this.member2.thickness / 2 - this.member1.thickness, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblDepth1.SetLabelParameters(-this.member1.width / 2 - this.labelDistance - this.quote.distance, -this.member2.height / 2 + this.overlap, -this.member2.thickness / 2 - this.member1.thickness / 2, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            }
            else {
                this.lblWidth1.SetLabelParameters(-this.overlap / 2, -this.member2.height / 2 + this.overlap, -this.member2.thickness / 2 - this.member1.thickness - this.labelDistance - this.quote.distance, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblHeight1.SetLabelParameters(-this.overlap / 2 - this.labelDistance - this.quote.distance, 0f, -this.member2.thickness / 2 - this.member1.thickness, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblDepth1.SetLabelParameters(-this.overlap / 2 - this.labelDistance - this.quote.distance, this.member2.height / 2, -this.member2.thickness / 2 - this.member1.thickness / 2, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            }


            // Only two of member1's three labels are drawn: depth, plus width for type a or height
            // for the other type. All drawn ones are also pickable.
            this.orderedLabels.Add(this.lblDepth1);

            this.pickingLabels.Add(this.lblDepth1);
            if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                this.orderedLabels.Add(this.lblWidth1);
                this.pickingLabels.Add(this.lblWidth1);
            }
            else {
                this.orderedLabels.Add(this.lblHeight1);
                this.pickingLabels.Add(this.lblHeight1);
            }

            this.lblWidth2 = new Label(Math.Round((Decimal)this.member2.width * 100), "lblMRCwidth2");
            this.lblHeight2 = new Label(Math.Round((Decimal)this.member2.height * 100), "lblMRCHeight2");
            this.lblDepth2 = new Label(Math.Round((Decimal)this.member2.thickness * 100), "lblMRCDepth2");

            if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                this.lblWidth2.SetLabelParameters(0f, this.member2.height / 2 + this.quote.distance + this.labelDistance, this.member2.thickness / 2f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblHeight2.SetLabelParameters(-this.member2.width / 2 - this.labelDistance - this.quote.distance, 0f, this.member2.thickness / 2f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblDepth2.SetLabelParameters(-this.member2.width / 2 - this.labelDistance - this.quote.distance, this.member2.height / 2, 0f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            }
            else {
                this.lblWidth2.SetLabelParameters(0f, this.member2.height / 2 + this.quote.distance + this.labelDistance, this.member2.thickness / 2f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblHeight2.SetLabelParameters(0 - this.member2.width / 2 - this.labelDistance - this.quote.distance, 0f, this.member2.thickness / 2f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                this.lblDepth2.SetLabelParameters(0 - this.member2.width / 2 - this.labelDistance - this.quote.distance, this.member2.height / 2, 0f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            }

            // In the group case, member2 shows its width instead of its height. This matches the
            // dimension lines DrawQuoteMRC draws for that case.
            if (area.connectionType == ConnectionType.DOUBLE && ((ProjectAreaMRC)area).member2.material.group.Contains(Helper.getWords("932"))) {
                this.orderedLabels.Add(this.lblWidth2);
                this.pickingLabels.Add(this.lblWidth2);
            }
            else {
                this.orderedLabels.Add(this.lblHeight2);
                this.pickingLabels.Add(lblHeight2);
            }
            this.orderedLabels.Add(this.lblDepth2);

            this.pickingLabels.Add(this.lblDepth2);

            // member3 labels exist only for connection type b. They mirror member1's on the
            // positive z side.
            if (area.connectionType == ConnectionType.DOUBLE) {
                this.lblWidth3 = new Label(Math.Round((Decimal)this.member3.width * 100), "lblMRCWidth3");
                this.lblHeight3 = new Label(Math.Round((Decimal)this.member3.height * 100), "lblMRCHeight3");
                this.lblDepth3 = new Label(Math.Round((Decimal)this.member3.thickness * 100), "lblMRCDepth3");

                this.lblWidth3.SetLabelParameters(0f, -this.member2.height / 2 + this.overlap, this.member2.thickness / 2 + this.member3.thickness + this.labelDistance + this.quote.distance, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                    this.lblHeight3.SetLabelParameters(-this.labelDistance - this.quote.distance, 0f, this.member2.thickness / 2f + this.member3.thickness, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    this.lblDepth3.SetLabelParameters(-this.member3.width / 2 - this.labelDistance - this.quote.distance, -this.member2.height / 2 + this.overlap, this.member2.thickness / 2 + this.member3.thickness / 2, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                }
                else {
                    this.lblHeight3.SetLabelParameters(-this.overlap / 2 - this.labelDistance - this.quote.distance, 0f, this.member2.thickness / 2f + this.member3.thickness, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    this.lblDepth3.SetLabelParameters(-this.overlap / 2 - this.labelDistance - this.quote.distance, this.member2.height / 2, this.member2.thickness / 2 + this.member3.thickness / 2, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                }

                this.orderedLabels.Add(lblDepth3);

                this.pickingLabels.Add(this.lblDepth3);
                if (area.applicationType == ApplicationTypeMRC.RELATIVE_ANGLE_90) {
                    this.orderedLabels.Add(this.lblWidth3);
                    this.pickingLabels.Add(this.lblWidth3);
                }
                else {
                    this.orderedLabels.Add(lblHeight3);
                    this.pickingLabels.Add(this.lblHeight3);
                }
            }
        }
        /// <summary>
        /// lblWidth1 shows member1's thickness (the _base input) and lblDepth1 shows its 4 × height
        /// length. The depth labels of both members are drawn but not pickable.
        /// </summary>
        private void SetSLSMembersLabels(ref Camera camera) {
            this.lblWidth1 = new Label(Math.Round((Decimal)this.member1.thickness * 100), "lblSLSWidth1");
            this.lblHeight1 = new Label(Math.Round((Decimal)this.member1.height * 100), "lblSLSHeight1");
            this.lblDepth1 = new Label(Math.Round((Decimal)this.member1.width * 100), "lblSLSDepth1");

            // member1's labels sit behind its back face; member2's labels sit in front of its
            // front face.
            this.lblDepth1.SetLabelParameters(0f, this.member1.height / 2, -this.member1.thickness - this.labelDistance - this.quote.distance, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            this.lblHeight1.SetLabelParameters(this.member1.width / 2, 0f, -this.member1.thickness - this.labelDistance - this.quote.distance, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            this.lblWidth1.SetLabelParameters(-this.member1.width / 2 - this.labelDistance - this.quote.distance, this.member1.height / 2, -this.member1.thickness / 2f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());

            this.orderedLabels.Add(this.lblWidth1);
            this.orderedLabels.Add(this.lblHeight1);
            this.orderedLabels.Add(this.lblDepth1);

            this.pickingLabels.Add(this.lblWidth1);
            this.pickingLabels.Add(this.lblHeight1);

            this.lblWidth2 = new Label(Math.Round((Decimal)this.member2.width * 100), "lblSLSWidth2");
            this.lblHeight2 = new Label(Math.Round((Decimal)this.member2.height * 100), "lblSLSHeight2");
            this.lblDepth2 = new Label(Math.Round((Decimal)this.member2.thickness * 100), "lblSLSDepth2");

            this.lblWidth2.SetLabelParameters(0f, this.member1.height / 2, this.member2.thickness + this.labelDistance + this.quote.distance, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            this.lblHeight2.SetLabelParameters(this.member2.width / 2, this.member1.height / 2 - this.member2.height / 2, this.member2.thickness + this.labelDistance + this.quote.distance, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            this.lblDepth2.SetLabelParameters(-this.member2.width / 2 - this.labelDistance - this.quote.distance, this.member1.height / 2, this.member2.thickness / 2f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());

            this.orderedLabels.Add(this.lblWidth2);
            this.orderedLabels.Add(this.lblHeight2);
            this.orderedLabels.Add(this.lblDepth2);

            this.pickingLabels.Add(this.lblWidth2);
            this.pickingLabels.Add(this.lblHeight2);
        }

        /// <summary>
        /// Set axis labels.
        /// </summary>
        private void SetAxisLabels(String program, ref Camera camera) {
            // The axis letters are not pickable. For RES the Y and Z letters are swapped to match
            // the rotated scene, where scene Y carries thickness.
            this.lblX = new Label("X", 2);
            if (program.Equals("RES")) {
                this.lblY = new Label("Z", 2);
                this.lblZ = new Label("Y", 2);
            }
            else {
                this.lblY = new Label("Y", 2);
                this.lblZ = new Label("Z", 2);
            }

            // Each letter sits just past the tip of its axis. The Y and Z letters are moved 0.5
            // sideways from their axis.
            this.lblX.SetLabelParameters(this.axis.axisLenghtX + this.labelDistance, 0f, 0f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            this.lblY.SetLabelParameters(0.5f, this.axis.axisLenghtY, 0f, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());

            this.lblZ.SetLabelParameters(-0.5f, 0f, this.axis.axisLenghtZ, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());

            this.orderedLabels.Add(this.lblX);
            this.orderedLabels.Add(this.lblY);
            this.orderedLabels.Add(this.lblZ);
        }

        /// <summary>
        /// Draw axis, calculate location, scale.
        /// </summary>
        private void DrawAxis(String program, ProjectArea area) {
            // Line width is 0.008 and arrowheads are 4 × wider (0.032) and 0.1 tall.
            this.axis.axisThick = 0.008f;
            this.axis.arrowThick = this.axis.axisThick * 4f;
            this.axis.arrowHeight = 0.1f;

            // Each axis reaches 1 unit beyond half the larger of the member sizes on that axis.
            // Example: widths 4.5 and 2.4 give axisLenghtX = 2.25 + 1 = 3.25.
            this.axis.axisLenghtX = (this.member1.width > this.member2.width ? this.member1.width : this.member2.width) / 2 + 1f;
            if (program.Equals("MRC")) {
                this.axis.axisLenghtY = this.member2.height / 2 + 1f;
            }
            else if (program.Equals("RES")) {
                // RES reads heights for Z and thicknesses for Y, matching the rotated layout in
                // which heights run along scene Z.
                this.axis.axisLenghtZ = (this.member1.height > this.member2.height ? this.member1.height : this.member2.height) / 2 + 1f;
            }
            else {
                this.axis.axisLenghtY = (this.member1.height > this.member2.height ? this.member1.height : this.member2.height) / 2 + 1f;
            }

            // MRC with connection type b reaches past member3 on the +z side. Other MRC and SLS
            // layouts reach past member2's thickness.
            if (program.Equals("MRC") && ((ProjectAreaMRC)area).connectionType == ConnectionType.DOUBLE) {
                this.axis.axisLenghtZ = this.member3.thickness + this.member2.thickness / 2 + 1f;
            }
            else if (program.Equals("RES")) {
                this.axis.axisLenghtY = (((ProjectAreaRES)area).applicationType == ApplicationTypeRES.NOTCHED_BEAM ? this.member2.thickness + this.member3.thickness / 2 : this.member1.thickness) + 1;
            }
            else {
                this.axis.axisLenghtZ = this.member2.thickness + 1f;
            }

            // For RES, X is set from the actual extent on the right side. For support type a, the
            // beam runs from the support's left edge minus the overhang. Example: width 9.5,
            // overhang 1.5 and support width 1.0 give 9.5 - 1.5 - 0.5 + 1 = 8.5.
            if (program.Equals("RES")) {
                if (((ProjectAreaRES)area).applicationType == ApplicationTypeRES.NOTCHED_BEAM) {
                    this.axis.axisLenghtX = (this.member2.width > this.member3.width ? this.member2.width : this.member3.width) / 2 + this.member1.width + 1;
                }
                else if (((ProjectAreaRES)area).support.type == SupportType.END_SUPPORT) {
                    this.axis.axisLenghtX = this.member1.width - (Single)((ReinforcementBeam)area.member1).overhangLength / inputedScaledBy - this.member2.width / 2 + 1f;
                }
                else {
                    this.axis.axisLenghtX = this.member1.width / 2 + 1f;
                }
            }

            this.axis.DrawElement(0f, 0f, 0f);
        }

        /// <summary>
        /// Check does we click on label or not.
        /// </summary>
        public Label clickOnLabel(Int32 mouseX, Int32 mouseY, Matrix4 viewMatrix, Matrix4 projectionMatrix, Int32 screenWidth, Int32 screenHeight) {
            // Returns null until the first frame has drawn labels, or when no label contains the
            // mouse point.
            if (this.pickingLabels != null) {
                Vector2 topLeftPoint, btmRightPoint;

                for (Int32 i = 0; i < this.pickingLabels.Count; i++) {
                    // Each label corner is projected to screen coordinates with the given view and
                    // projection matrices. The point is then compared with the projected box.
                    topLeftPoint = this.pickingLabels[i].Convert(this.pickingLabels[i].topLeftPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                    btmRightPoint = this.pickingLabels[i].Convert(this.pickingLabels[i].btmRightPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);

                    // The box is moved toward the centre of the screen by |topLeft.X -
                    // screenWidth| / 64 pixels. Example: 640 on a 1280-wide screen gives 10. It is
                    // also moved in Y by a quarter of its projected height.
                    Single offset = Math.Abs((topLeftPoint.X - screenWidth) / 64);
                    Single offsetY = (topLeftPoint.Y - btmRightPoint.Y) / 4;

                    topLeftPoint.Y += offsetY;
                    btmRightPoint.Y += offsetY;

                    // Boxes with both corners in the left half move right; all others move left.
                    if (topLeftPoint.X < screenWidth / 2f && btmRightPoint.X < screenWidth / 2f) {
                        topLeftPoint.X += offset;
                        btmRightPoint.X += offset;
                    }
                    else {
                        topLeftPoint.X -= offset;
                        btmRightPoint.X -= offset;
                    }

                    // The test expects topLeftPoint.Y above btmRightPoint.Y, so mouseY must use
                    // the same Y direction as Convert. The comparisons are strict, so a point
                    // exactly on an edge misses. The first match in pickingLabels order wins.
                    if (mouseX < btmRightPoint.X && mouseX > topLeftPoint.X && mouseY < topLeftPoint.Y && mouseY > btmRightPoint.Y) {
                        return this.pickingLabels[i];
                    }
                }
            }
            return null;
        }

        private void CleanAll() {
            // Frees the texture ids of the axis letters, member1's labels and member1 itself.
            // These are always set during a frame that drew labels.
            GL.DeleteTexture(lblX.id);
            GL.DeleteTexture(lblY.id);
            GL.DeleteTexture(lblZ.id);
            GL.DeleteTexture(lblWidth1.id);
            GL.DeleteTexture(lblHeight1.id);
            GL.DeleteTexture(lblDepth1.id);
            GL.DeleteTexture(member1.id);

            // member2 and member3 textures and their labels are only freed when those members
            // exist.
            if (member2 != null) {
                GL.DeleteTexture(lblWidth2.id);
                GL.DeleteTexture(lblHeight2.id);
                GL.DeleteTexture(lblDepth2.id);
                GL.DeleteTexture(member2.id);
            }
            if (member3 != null) {
                GL.DeleteTexture(lblWidth3.id);
                GL.DeleteTexture(lblHeight3.id);
                GL.DeleteTexture(lblDepth3.id);
                GL.DeleteTexture(member3.id);
            }
        }
        #endregion Private methods
    }
}
