/*
 * Renders one frame of a timber connection and records which value labels can be clicked in it.
 * DrawScene sizes the two members from the project data and picks their colours and the axis and
 * force-arrow settings. It then positions the labels and draws the dimension lines, draws the
 * members, plates, axes and forces, and draws the labels last. The member sizes are computed first
 * because the axis lengths, label positions and dimension lines are all derived from them. The
 * labels and their lists are rebuilt on every frame, and clickOnLabel tests the mouse against the
 * list from the most recent frame.
 */
using CommonGraphics;
using GARVEDOR.Project;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GARVEDOR.Graphics3D
{
  public class Scene
  {
    private float length = 7f;
    private float labelDistance = 0.5f;
    private const float inputedScaledBy = 100f;
    public float glHeight;
    public float glWidth;
    public float glCornerX;
    public float glCornerY;
    public static float Zfit = 15f;
    /// <summary>
    /// The two members, the plate and the axis are created once in the constructor and reused on
    /// every frame. Their sizes, colours and texture names are overwritten before each draw.
    /// </summary>
    private Member member1;
    private Member member2;
    private Plate plate;
    private Quote quote;
    private Axis axis;
    private Label lblX;
    private Label lblY;
    private Label lblZ;
    private Label lblMember1Width;
    private Label lblMember2Width;
    private Label lblMember1Height;
    private Label lblMember2Height;
    private Label lblVupPerm;
    private Label lblVupVar;
    private Label lblVdownPerm;
    private Label lblVdownVar;
    private Label lblF1perm;
    private Label lblF2perm;
    private Label lblF1var;
    private Label lblF2var;
    private Label lblF4perm;
    private Label lblF5perm;
    private Label lblF4var;
    private Label lblF5var;
    private Label lblH1perm;
    private Label lblH2perm;
    private Label lblH1var;
    private Label lblH2var;
    /// <summary>
    /// Every label built for the current frame goes in this list. It is sorted by camera distance
    /// just before drawing.
    /// </summary>
    private List<Label> orderedLabels;
    /// <summary>
    /// Holds only the editable value labels: dimensions and loads, never the X/Y/Z axis letters. It
    /// stays null until the first frame is drawn, which clickOnLabel checks for.
    /// </summary>
    private List<Label> pickingLabels;
    private bool NPOT;

    public Scene()
    {
      this.member1 = new Member();
      this.member2 = new Member();
      this.plate = new Plate();
      this.axis = new Axis();
    }

    /// <summary>
    /// Each step depends on the one before it. ManageMembers must run before ManageAxis and
    /// ManageLabelsAndQuotes, because both read the member sizes. ManageAxis must run before the
    /// labels are placed, because force labels use its forceDist, forceLenght and forceSpacing. The
    /// colour methods must run before SetTexture, which reads the texture names they set.
    /// </summary>
    internal void DrawScene(Base data, ref Camera camera)
    {
      // Clears both colour and depth on every call, so each frame is redrawn from scratch. Nothing
      // here swaps buffers.
      GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
      this.ManageMembers(data);
      this.ManageMemberColor(data);
      this.ManageAxis(data);
      this.ManagePlateColor();
      // This call also draws the dimension lines, so those are issued before any member geometry.
      this.ManageLabelsAndQuotes(ref camera, data);
      this.member1.SetTexture();
      this.member2.SetTexture();
      this.plate.SetTexture();
      // In the timber and steel layouts the second member sticks out along Z from the main
      // member's front face. Example: a main member 20 wide gives member1.depth 0.2, and
      // member2.depth is 5, so member2's centre sits at z = 0.1 + 2.5 = 2.6. Its back face is then
      // at z = 0.1, exactly where the plates and axes are drawn.
      if (data.connectionType == ConnectionType.WOOD_TO_WOOD || data.connectionType == ConnectionType.WOOD_TO_MASONRY)
      {
        this.member1.DrawMember1(0.0f, 0.0f, 0.0f, 0.0);
        this.member2.DrawMember2(0.0f, 0.0f, (float) ((double) this.member1.depth / 2.0 + (double) this.member2.depth / 2.0), 0.0, false);
        this.plate.DrawPlates(data.platesType, -this.member2.width / 2f, (float) (-(double) this.member2.height / 2.0), this.member1.depth / 2f, this.member2.width, this.member2.height, 0.0f);
        this.axis.DrawElement(0.0f, 0.0f, this.member1.depth / 2f);
      }
      else if (data.connectionType == ConnectionType.WOOD_TO_CONCRETE)
      {
        // With a post base, the second member stands on top of the first along Y. Its centre is at
        // half of each height added together, and the plates and axes sit on the top face at y =
        // member1.height / 2.
        if (data.platesType == PlatesType.POST_BASE)
        {
          this.member1.DrawMember1(0.0f, 0.0f, 0.0f, 0.0);
          this.member2.DrawMember2(0.0f, (float) ((double) this.member1.height / 2.0 + (double) this.member2.height / 2.0), 0.0f, 0.0, data.circular);
          this.plate.DrawPBPlates(data.platesType, -this.member2.width / 2f, this.member1.height / 2f, (float) (-(double) this.member2.depth / 2.0), this.member2.width, this.member2.height, this.member2.depth, 0.0f, data.circular);
          this.axis.DrawElement(0.0f, this.member1.height / 2f, 0.0f);
        }
        else
        {
          this.member1.DrawMember1(0.0f, 0.0f, 0.0f, 0.0);
          this.member2.DrawMember2(0.0f, 0.0f, (float) ((double) this.member1.depth / 2.0 + (double) this.member2.depth / 2.0), 0.0, false);
          this.plate.DrawPlates(data.platesType, -this.member2.width / 2f, (float) (-(double) this.member2.height / 2.0), this.member1.depth / 2f, this.member2.width, this.member2.height, 0.0f);
          this.axis.DrawElement(0.0f, 0.0f, this.member1.depth / 2f);
        }
      }
      else if (data.connectionType == ConnectionType.WOOD_TO_GROUND && data.platesType != PlatesType.JOIST_HANGER)
      {
        this.member1.DrawMember1(0.0f, 0.0f, 0.0f, 0.0);
        this.member2.DrawMember2(0.0f, (float) ((double) this.member1.height / 2.0 + (double) this.member2.height / 2.0), 0.0f, 0.0, data.circular);
        this.plate.DrawPBPlates(data.platesType, -this.member2.width / 2f, this.member1.height / 2f, (float) (-(double) this.member2.depth / 2.0), this.member2.width, this.member2.height, this.member2.depth, 0.0f, data.circular);
        this.axis.DrawElement(0.0f, this.member1.height / 2f, 0.0f);
      }
      this.axis.DrawForces(this.member1.height, this.member1.depth, this.member1.width, this.member2.height, this.member2.depth, this.member2.width, data.platesType, data.connectionType);
      // Sorts by descending distance from the camera, so the farthest labels are drawn first and
      // nearer ones are painted over them.
      this.orderedLabels.Sort((Comparison<Label>) ((x, y) => -1 * x.distFromCamera.CompareTo(y.distFromCamera)));
      for (int index = 0; index < this.orderedLabels.Count; ++index)
        this.orderedLabels[index].DrawLabel(true);
      // Runs after drawing, so every texture created during this frame is released before the next
      // frame creates new ones.
      this.CleanAll();
    }

    /// <summary>
    /// Resets labelDistance to 1.2 on every frame, which overrides the field's initial 0.5. It also
    /// starts new lists, so labels from earlier frames are neither drawn nor clickable. The
    /// dimension labels are added to pickingLabels before the force labels, and clickOnLabel
    /// returns the first hit in that order.
    /// </summary>
    private void ManageLabelsAndQuotes(ref Camera camera, Base data)
    {
      this.labelDistance = 1.2f;
      this.orderedLabels = new List<Label>();
      this.pickingLabels = new List<Label>();
      this.AxisLabels(data, ref camera);
      this.DimensionsLabelsAndQuote(data, ref camera);
      this.ForcesLabel(data, ref camera);
    }

    /// <summary>
    /// Builds a labelled pair for each load: the permanent value at +forceSpacing / 2 and the
    /// variable value at -forceSpacing / 2, so the two sit side by side. With forceSpacing set to 1
    /// in ManageAxis, they sit at ±0.5. Plate types not listed in the switch get no force labels.
    /// </summary>
    private void ForcesLabel(Base data, ref Camera camera)
    {
      switch (data.platesType)
      {
        case PlatesType.JOIST_HANGER:
          this.lblVupPerm = new Label((Decimal) data.loads.permanentLoads.joistHangerLoads.Vup, "VupPerm");
          this.lblVupVar = new Label((Decimal) data.loads.variableLoads.joistHangerLoads.Vup, "VupVar");
          this.lblVdownPerm = new Label((Decimal) data.loads.permanentLoads.joistHangerLoads.Vdown, "VdownPerm");
          this.lblVdownVar = new Label((Decimal) data.loads.variableLoads.joistHangerLoads.Vdown, "VdownVar");
          // The label is placed beyond the tip of the upward force arrow. Example: member2.height
          // 0.3 gives y = 0.15 + 0.4 (forceDist) + 1 (forceLenght) + 0.5 = 2.05. The Vdown labels
          // mirror this to y = -2.05.
          this.lblVupPerm.SetLabelParameters(this.axis.forceSpacing / 2f, (float) ((double) this.member2.height / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght + 0.5), this.member2.depth, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblVupVar.SetLabelParameters(-this.axis.forceSpacing / 2f, (float) ((double) this.member2.height / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght + 0.5), this.member2.depth, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblVdownPerm.SetLabelParameters(this.axis.forceSpacing / 2f, (float) (-(double) this.member2.height / 2.0 - (double) this.axis.forceDist - (double) this.axis.forceLenght - 0.5), this.member2.depth, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblVdownVar.SetLabelParameters(-this.axis.forceSpacing / 2f, (float) (-(double) this.member2.height / 2.0 - (double) this.axis.forceDist - (double) this.axis.forceLenght - 0.5), this.member2.depth, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.orderedLabels.Add(this.lblVupPerm);
          this.orderedLabels.Add(this.lblVupVar);
          this.orderedLabels.Add(this.lblVdownPerm);
          this.orderedLabels.Add(this.lblVdownVar);
          this.pickingLabels.Add(this.lblVupPerm);
          this.pickingLabels.Add(this.lblVupVar);
          this.pickingLabels.Add(this.lblVdownPerm);
          this.pickingLabels.Add(this.lblVdownVar);
          break;
        case PlatesType.ANGLE_BRACKETS:
          this.lblF1perm = new Label((Decimal) data.loads.permanentLoads.angleBracketsLoads.F1, "F1Perm");
          this.lblF1var = new Label((Decimal) data.loads.variableLoads.angleBracketsLoads.F1, "F1Var");
          this.lblF4perm = new Label((Decimal) data.loads.permanentLoads.angleBracketsLoads.F4, "F4Perm");
          this.lblF4var = new Label((Decimal) data.loads.variableLoads.angleBracketsLoads.F4, "F4Var");
          this.lblF5perm = new Label((Decimal) data.loads.permanentLoads.angleBracketsLoads.F5, "F5Perm");
          this.lblF5var = new Label((Decimal) data.loads.variableLoads.angleBracketsLoads.F5, "F5Var");
          // When the F1 label's text is exactly "100000", a new label with the value zero replaces
          // it. Only the two F1 labels get this check, and it happens before positioning, so the
          // replacement is the one that is placed, drawn and picked.
          if (this.lblF1perm.label.Equals("100000"))
            this.lblF1perm = new Label(new Decimal(0), "F1Perm");
          if (this.lblF1var.label.Equals("100000"))
            this.lblF1var = new Label(new Decimal(0), "F1Var");
          // F1 sits out along Z past the end of the second member. forceLenght is doubled here,
          // unlike the single length used for the F4 and F5 labels.
          this.lblF1perm.SetLabelParameters(this.axis.forceSpacing / 2f, 0.0f, (float) ((double) this.member2.depth + (double) this.member1.depth / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght * 2.0 + 0.5), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblF1var.SetLabelParameters(-this.axis.forceSpacing / 2f, 0.0f, (float) ((double) this.member2.depth + (double) this.member1.depth / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght * 2.0 + 0.5), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          // F4 and F5 sit on the positive and negative X sides of the second member. Their
          // permanent and variable pair is split along Z, around member2.depth, rather than along
          // X.
          this.lblF4perm.SetLabelParameters((float) ((double) this.member2.width / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght + 0.5), 0.0f, this.member2.depth + this.axis.forceSpacing / 2f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblF4var.SetLabelParameters((float) ((double) this.member2.width / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght + 0.5), 0.0f, this.member2.depth - this.axis.forceSpacing / 2f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblF5perm.SetLabelParameters((float) (-(double) this.member2.width / 2.0 - (double) this.axis.forceDist - (double) this.axis.forceLenght - 0.5), 0.0f, this.member2.depth + this.axis.forceSpacing / 2f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblF5var.SetLabelParameters((float) (-(double) this.member2.width / 2.0 - (double) this.axis.forceDist - (double) this.axis.forceLenght - 0.5), 0.0f, this.member2.depth - this.axis.forceSpacing / 2f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.orderedLabels.Add(this.lblF1perm);
          this.orderedLabels.Add(this.lblF1var);
          this.orderedLabels.Add(this.lblF4perm);
          this.orderedLabels.Add(this.lblF4var);
          this.orderedLabels.Add(this.lblF5perm);
          this.orderedLabels.Add(this.lblF5var);
          this.pickingLabels.Add(this.lblF1perm);
          this.pickingLabels.Add(this.lblF1var);
          this.pickingLabels.Add(this.lblF4perm);
          this.pickingLabels.Add(this.lblF4var);
          this.pickingLabels.Add(this.lblF5perm);
          this.pickingLabels.Add(this.lblF5var);
          break;
        case PlatesType.POST_BASE:
          this.lblF1perm = new Label((Decimal) data.loads.permanentLoads.postBaseLoads.F1, "F1PBPerm");
          this.lblF1var = new Label((Decimal) data.loads.variableLoads.postBaseLoads.F1, "F1PBVar");
          this.lblF2perm = new Label((Decimal) data.loads.permanentLoads.postBaseLoads.F2, "F2PBPerm");
          this.lblF2var = new Label((Decimal) data.loads.variableLoads.postBaseLoads.F2, "F2PBVar");
          this.lblH1perm = new Label((Decimal) data.loads.permanentLoads.postBaseLoads.H1, "H1Perm");
          this.lblH1var = new Label((Decimal) data.loads.variableLoads.postBaseLoads.H1, "H1Var");
          this.lblH2perm = new Label((Decimal) data.loads.permanentLoads.postBaseLoads.H2, "H2Perm");
          this.lblH2var = new Label((Decimal) data.loads.variableLoads.postBaseLoads.H2, "H2Var");
          // In the post-base layout, F1 and F2 share X and Z and differ only in height. F1 is
          // placed using labelDistance / 2 and forceLenght, and F2 using labelDistance + 0.5. Both
          // are measured from the top of the second member at member2.height + member1.height / 2.
          this.lblF1perm.SetLabelParameters(this.axis.forceSpacing / 2f, (float) ((double) this.member2.height + (double) this.member1.height / 2.0 - (double) this.labelDistance / 2.0 - (double) this.axis.forceLenght), (float) (-(double) this.member1.depth / 2.0 + (double) this.axis.forceDist * 2.0), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblF1var.SetLabelParameters(-this.axis.forceSpacing / 2f, (float) ((double) this.member2.height + (double) this.member1.height / 2.0 - (double) this.labelDistance / 2.0 - (double) this.axis.forceLenght), (float) (-(double) this.member1.depth / 2.0 + (double) this.axis.forceDist * 2.0), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblF2perm.SetLabelParameters(this.axis.forceSpacing / 2f, (float) ((double) this.member2.height + (double) this.member1.height / 2.0 + (double) this.labelDistance + 0.5), (float) (-(double) this.member1.depth / 2.0 + (double) this.axis.forceDist * 2.0), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblF2var.SetLabelParameters(-this.axis.forceSpacing / 2f, (float) ((double) this.member2.height + (double) this.member1.height / 2.0 + (double) this.labelDistance + 0.5), (float) (-(double) this.member1.depth / 2.0 + (double) this.axis.forceDist * 2.0), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          // The H1 labels sit out along Z in front of the main member, and the H2 labels sit out
          // along X beside it. Both are at the main member's top-face height, member1.height / 2.
          this.lblH1perm.SetLabelParameters(this.axis.forceSpacing / 2f, this.member1.height / 2f, (float) ((double) this.member1.depth / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght * 2.0 + 1.0), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblH1var.SetLabelParameters(-this.axis.forceSpacing / 2f, this.member1.height / 2f, (float) ((double) this.member1.depth / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght * 2.0 + 1.0), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblH2perm.SetLabelParameters((float) ((double) this.member1.width / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght * 2.0 + 1.0), this.member1.height / 2f, this.axis.forceSpacing / 2f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.lblH2var.SetLabelParameters((float) ((double) this.member1.width / 2.0 + (double) this.axis.forceDist + (double) this.axis.forceLenght * 2.0 + 1.0), this.member1.height / 2f, -this.axis.forceSpacing / 2f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
          this.orderedLabels.Add(this.lblF1perm);
          this.orderedLabels.Add(this.lblF1var);
          this.orderedLabels.Add(this.lblF2perm);
          this.orderedLabels.Add(this.lblF2var);
          this.orderedLabels.Add(this.lblH1perm);
          this.orderedLabels.Add(this.lblH1var);
          this.orderedLabels.Add(this.lblH2perm);
          this.orderedLabels.Add(this.lblH2var);
          this.pickingLabels.Add(this.lblF1perm);
          this.pickingLabels.Add(this.lblF1var);
          this.pickingLabels.Add(this.lblF2perm);
          this.pickingLabels.Add(this.lblF2var);
          this.pickingLabels.Add(this.lblH1perm);
          this.pickingLabels.Add(this.lblH1var);
          this.pickingLabels.Add(this.lblH2perm);
          this.pickingLabels.Add(this.lblH2var);
          break;
      }
    }

    /// <summary>
    /// A single Quote draws every dimension line in this method, so any change to its distance must
    /// be undone before the next DrawQuote. The label texts come straight from the project data.
    /// Their positions come from the scaled member sizes set in ManageMembers.
    /// </summary>
    private void DimensionsLabelsAndQuote(Base data, ref Camera camera)
    {
      this.quote = new Quote(0.4f);
      this.lblMember1Width = new Label((Decimal) data.mainMember.width, "MMwidth");
      this.lblMember2Width = new Label((Decimal) data.secondMember.width, "SMwidth");
      this.lblMember1Height = new Label((Decimal) data.mainMember.height, "MMheight");
      this.lblMember2Height = new Label((Decimal) data.secondMember.height, "SMheight");
      // This condition is the same test that AxisLabels uses for the standing layout: any post
      // base, or angle brackets on ground. ManageMembers uses a different test to choose the
      // member sizes, so the two can disagree, for example for a post base on timber.
      if (data.platesType == PlatesType.POST_BASE || data.platesType == PlatesType.ANGLE_BRACKETS && data.connectionType == ConnectionType.WOOD_TO_GROUND)
      {
        this.lblMember1Width.SetLabelParameters(0.0f, this.member1.height / 2f, -this.member1.depth / 2f - this.labelDistance, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        this.quote.DrawQuote(new Vector3((float) (-(double) this.member1.width / 2.0), this.member1.height / 2f, (float) (-(double) this.member1.depth / 2.0)), new Vector3(this.member1.width / 2f, this.member1.height / 2f, (float) (-(double) this.member1.depth / 2.0)), "xz", 180);
        this.lblMember2Width.SetLabelParameters(0.0f, this.member1.height / 2f + this.member2.height, this.member2.depth / 2f + this.labelDistance, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        // For a round post, the width dimension is drawn through the centre line at z = 0. Its
        // offset is widened to member2.width / 2 + 1 so it clears the post. Example: width 0.2
        // gives an offset of 1.1. The offset is then restored to the 0.4 that was passed to the
        // constructor.
        if (data.circular)
        {
          this.quote.distance = (float) ((double) this.member2.width / 2.0 + 1.0);
          this.quote.DrawQuote(new Vector3((float) (-(double) this.member2.width / 2.0), this.member2.height + this.member1.height / 2f, 0.0f), new Vector3(this.member2.width / 2f, this.member2.height + this.member1.height / 2f, 0.0f), "xz", 0);
          this.quote.distance = 0.4f;
        }
        else
          this.quote.DrawQuote(new Vector3((float) (-(double) this.member2.width / 2.0), this.member2.height + this.member1.height / 2f, this.member2.depth / 2f), new Vector3(this.member2.width / 2f, this.member2.height + this.member1.height / 2f, this.member2.depth / 2f), "xz", 0);
        this.lblMember1Height.SetLabelParameters(this.member1.width / 2f + this.labelDistance, 0.0f, -this.member1.depth / 2f, 0.0f, camera.GetRadius(), 0.0, camera.GetTheta(), camera.GetPhi());
        this.quote.DrawQuote(new Vector3(this.member1.width / 2f, (float) (-(double) this.member1.height / 2.0), (float) (-(double) this.member1.depth / 2.0)), new Vector3(this.member1.width / 2f, this.member1.height / 2f, (float) (-(double) this.member1.depth / 2.0)), "xz", 90);
        this.lblMember2Height.SetLabelParameters(-this.member2.width / 2f - this.labelDistance, this.member1.height / 2f + this.member2.height / 2f, this.member2.depth / 2f, 0.0f, camera.GetRadius(), 0.0, camera.GetTheta(), camera.GetPhi());
        // The height dimension of a round post also runs at z = 0 instead of on the front face at
        // member2.depth / 2.
        if (data.circular)
          this.quote.DrawQuote(new Vector3((float) (-(double) this.member2.width / 2.0), this.member2.height + this.member1.height / 2f, 0.0f), new Vector3((float) (-(double) this.member2.width / 2.0), this.member1.height / 2f, 0.0f), "xz", 270);
        else
          this.quote.DrawQuote(new Vector3((float) (-(double) this.member2.width / 2.0), this.member2.height + this.member1.height / 2f, this.member2.depth / 2f), new Vector3((float) (-(double) this.member2.width / 2.0), this.member1.height / 2f, this.member2.depth / 2f), "xz", 270);
      }
      else
      {
        // In the horizontal layouts, the main member's width appears along its Z depth, because
        // ManageMembers stores mainMember.width in member1.depth. So this dimension runs from
        // +depth/2 to -depth/2 on the member's top edge.
        this.lblMember1Width.SetLabelParameters(this.member1.width / 2f, this.member1.height / 2f, 0.0f, this.labelDistance, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        this.quote.DrawQuote(new Vector3(this.member1.width / 2f, this.member1.height / 2f, this.member1.depth / 2f), new Vector3(this.member1.width / 2f, this.member1.height / 2f, (float) (-(double) this.member1.depth / 2.0)), "xz", 90);
        this.lblMember2Width.SetLabelParameters(0.0f, this.member2.height / 2f, (float) ((double) this.member1.depth / 2.0 + (double) this.member2.depth + (double) this.labelDistance), 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        this.quote.DrawQuote(new Vector3((float) (-(double) this.member2.width / 2.0), this.member2.height / 2f, this.member2.depth + this.member1.depth / 2f), new Vector3(this.member2.width / 2f, this.member2.height / 2f, this.member2.depth + this.member1.depth / 2f), "xz", 0);
        this.lblMember1Height.SetLabelParameters(this.member1.width / 2f + this.labelDistance, 0.0f, -this.member1.depth / 2f, 0.0f, camera.GetRadius(), 0.0, camera.GetTheta(), camera.GetPhi());
        this.quote.DrawQuote(new Vector3(this.member1.width / 2f, (float) (-(double) this.member1.height / 2.0), (float) (-(double) this.member1.depth / 2.0)), new Vector3(this.member1.width / 2f, this.member1.height / 2f, (float) (-(double) this.member1.depth / 2.0)), "xz", 90);
        // The second member's height label is pushed out by only half of labelDistance in X. It is
        // also moved 1 past the member's end in Z, so it sits next to the end of the dimension
        // line drawn on the next line.
        this.lblMember2Height.SetLabelParameters(this.member2.width / 2f + this.labelDistance / 2f, 0.0f, (float) ((double) this.member1.depth / 2.0 + (double) this.member2.depth + 1.0), 0.0f, camera.GetRadius(), 0.0, camera.GetTheta(), camera.GetPhi());
        this.quote.DrawQuote(new Vector3(this.member2.width / 2f, (float) (-(double) this.member2.height / 2.0), this.member2.depth + this.member1.depth / 2f), new Vector3(this.member2.width / 2f, this.member2.height / 2f, this.member2.depth + this.member1.depth / 2f), "xz", 0);
      }
      // The four dimension labels are always both drawn and clickable, whatever the connection or
      // plate type.
      this.orderedLabels.Add(this.lblMember1Width);
      this.orderedLabels.Add(this.lblMember2Width);
      this.orderedLabels.Add(this.lblMember1Height);
      this.orderedLabels.Add(this.lblMember2Height);
      this.pickingLabels.Add(this.lblMember1Width);
      this.pickingLabels.Add(this.lblMember2Width);
      this.pickingLabels.Add(this.lblMember1Height);
      this.pickingLabels.Add(this.lblMember2Height);
    }

    /// <summary>
    /// The axis letters are built with the three-argument Label constructor and added only to
    /// orderedLabels. They are drawn and depth-sorted with the rest, but clickOnLabel never returns
    /// them.
    /// </summary>
    private void AxisLabels(Base data, ref Camera camera)
    {
      this.lblX = new Label("X", 2, "");
      this.lblY = new Label("Y", 2, "");
      this.lblZ = new Label("Z", 2, "");
      if (data.platesType == PlatesType.POST_BASE || data.platesType == PlatesType.ANGLE_BRACKETS && data.connectionType == ConnectionType.WOOD_TO_GROUND)
      {
        // In the standing layout the X letter is placed at the main member's top face. The fourth
        // argument carries its offset: half the member width plus the arrow height plus
        // labelDistance.
        this.lblX.SetLabelParameters(0.0f, this.member1.height / 2f, -0.5f, this.member1.width / 2f + this.axis.arrowHeight + this.labelDistance, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        this.lblY.SetLabelParameters(0.0f, -this.axis.axisLenghtY + this.labelDistance * 1.5f, 0.0f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        this.lblZ.SetLabelParameters(0.5f, this.member1.height / 2f, 0.0f, this.axis.axisLenghtZ, camera.GetRadius(), 0.0, camera.GetTheta(), camera.GetPhi());
      }
      else
      {
        this.lblX.SetLabelParameters(0.0f, 0.0f, this.member1.depth / 2f, this.axis.axisLenghtX + this.axis.arrowHeight + this.labelDistance, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        // Y is placed labelDistance in from the end of the Y axis. The standing layout uses 1.5 ×
        // labelDistance instead.
        this.lblY.SetLabelParameters(0.0f, -this.axis.axisLenghtY + this.labelDistance, this.member1.depth / 2f, 0.0f, camera.GetRadius(), 90.0, camera.GetTheta(), camera.GetPhi());
        this.lblZ.SetLabelParameters(0.0f, 0.0f, (float) ((double) this.member1.depth / 2.0 + (double) this.member2.depth + (double) this.labelDistance * 1.5) + this.axis.arrowHeight, 0.0f, camera.GetRadius(), 0.0, camera.GetTheta(), camera.GetPhi());
      }
      this.orderedLabels.Add(this.lblX);
      this.orderedLabels.Add(this.lblY);
      this.orderedLabels.Add(this.lblZ);
    }

    /// <summary>
    /// Only the axis lengths depend on the members. The thicknesses and force-arrow settings are
    /// constants, reset on every frame. ForcesLabel depends on forceDist, forceLenght and
    /// forceSpacing, so changing them here also moves the load labels.
    /// </summary>
    internal void ManageAxis(Base projectData)
    {
      this.axis.axisThick = 0.008f;
      this.axis.arrowThick = this.axis.axisThick * 6f;
      this.axis.arrowHeight = 0.1f;
      this.axis.axisLenghtX = this.member1.width / 2f + 1f;
      this.axis.axisLenghtZ = this.member2.depth + 1f;
      // The literal is 1.2f widened to double. Example: member1.height 0.3 gives axisLenghtY =
      // -0.3 + 1.2 = 0.9.
      this.axis.axisLenghtY = (float) (-(double) this.member1.height + 1.2000000476837158);
      // For a standing post, the Y axis spans both members' heights as a negative length. Example:
      // heights 0.3 and 1.0 give -1.3. Z is then measured from the main member's centre plane.
      if (projectData.platesType == PlatesType.POST_BASE || projectData.platesType == PlatesType.ANGLE_BRACKETS && projectData.connectionType == ConnectionType.WOOD_TO_GROUND)
      {
        this.axis.axisLenghtY = -this.member1.height - this.member2.height;
        this.axis.axisLenghtZ = this.member1.depth / 2f + 1f;
      }
      this.axis.forceThick = 0.01f;
      this.axis.forceArrowThick = this.axis.forceThick * 4f;
      this.axis.forceArrowHeight = 0.22f;
      this.axis.forceLenght = 1f;
      this.axis.forceDist = 0.4f;
      this.axis.forceSpacing = 1f;
    }

    /// <summary>
    /// The plate colour and texture name are fixed. They are set on every frame just before
    /// plate.SetTexture reads them.
    /// </summary>
    private void ManagePlateColor()
    {
      this.plate.alpha = byte.MaxValue;
      this.plate.r = (byte) 224;
      this.plate.g = (byte) 223;
      this.plate.b = (byte) 219;
      this.plate.textureName = "steel";
    }

    /// <summary>
    /// member2 is always given the timber colour first, because the timber case of member1 copies
    /// member2's values. A connection type not listed leaves member1 with whatever colour and
    /// texture the previous frame gave it.
    /// </summary>
    private void ManageMemberColor(Base data)
    {
      this.member2.alpha = byte.MaxValue;
      this.member2.r = (byte) 130;
      this.member2.g = (byte) 82;
      this.member2.b = (byte) 1;
      this.member2.textureName = "wood";
      switch (data.connectionType)
      {
        case ConnectionType.WOOD_TO_CONCRETE:
          this.member1.alpha = byte.MaxValue;
          this.member1.r = (byte) 124;
          this.member1.g = (byte) 126;
          this.member1.b = (byte) 115;
          this.member1.textureName = "concrete";
          break;
        case ConnectionType.WOOD_TO_GROUND:
          this.member1.alpha = byte.MaxValue;
          this.member1.r = (byte) 160;
          this.member1.g = (byte) 82;
          this.member1.b = (byte) 45;
          this.member1.textureName = "ground";
          break;
        case ConnectionType.WOOD_TO_MASONRY:
          this.member1.alpha = byte.MaxValue;
          this.member1.r = (byte) 178;
          this.member1.g = (byte) 34;
          this.member1.b = (byte) 34;
          this.member1.textureName = "masonry";
          break;
        case ConnectionType.WOOD_TO_WOOD:
          this.member1.alpha = this.member2.alpha;
          this.member1.r = this.member2.r;
          this.member1.g = this.member2.g;
          this.member1.b = this.member2.b;
          this.member1.textureName = "wood";
          break;
      }
    }

    /// <summary>
    /// Public entry point. It draws a complete frame with the given project data and camera, and
    /// refreshes the clickable labels as a result.
    /// </summary>
    public void Updatescene(Base projectData, ref Camera camera)
    {
      this.DrawScene(projectData, ref camera);
    }

    /// <summary>
    /// Project dimensions are divided by 100 to get scene units. Example: a main member 24 wide and
    /// 30 high becomes 0.24 by 0.3. On ground, or masonry with a post base, the main member is a
    /// block 5 deep and the second member is a 1.5-deep post. Otherwise the main member is a beam 8
    /// wide whose depth is the project width, and the second member is 5 deep.
    /// </summary>
    private void ManageMembers(Base projectData)
    {
      if (projectData.connectionType == ConnectionType.WOOD_TO_GROUND || projectData.connectionType == ConnectionType.WOOD_TO_CONCRETE && projectData.platesType == PlatesType.POST_BASE)
      {
        this.member1.depth = 5f;
        this.member1.width = (float) projectData.mainMember.width / inputedScaledBy;
        this.member1.height = (float) projectData.mainMember.height / inputedScaledBy;
      }
      else
      {
        this.member1.width = 8f;
        this.member1.height = (float) projectData.mainMember.height / inputedScaledBy;
        this.member1.depth = (float) projectData.mainMember.width / inputedScaledBy;
      }
      this.member2.width = (float) projectData.secondMember.width / inputedScaledBy;
      this.member2.height = (float) projectData.secondMember.height / inputedScaledBy;
      this.member2.depth = 5f;
      // This test is the exact negation of the first branch's condition, so the early return keeps
      // the depth of 5. Only the ground and masonry-post-base cases reach the 1.5 assignment.
      if (projectData.connectionType != ConnectionType.WOOD_TO_GROUND && (projectData.connectionType != ConnectionType.WOOD_TO_CONCRETE || projectData.platesType != PlatesType.POST_BASE))
        return;
      this.member2.depth = 1.5f;
    }

    /// <summary>
    /// Textures are deleted after every frame, so SetTexture and each new Label must create them
    /// again on the next frame. Label fields are null until their first assignment, which the null
    /// checks skip. After that, they keep the last label assigned to them, even after a change of
    /// plate type stops refreshing them.
    /// </summary>
    private void CleanAll()
    {
      GL.DeleteTexture(this.member1.id);
      GL.DeleteTexture(this.member2.id);
      GL.DeleteTexture(this.plate.id);
      if (this.lblX != null)
        GL.DeleteTexture(this.lblX.id);
      if (this.lblY != null)
        GL.DeleteTexture(this.lblY.id);
      if (this.lblZ != null)
        GL.DeleteTexture(this.lblZ.id);
      if (this.lblMember1Width != null)
        GL.DeleteTexture(this.lblMember1Width.id);
      if (this.lblMember2Width != null)
        GL.DeleteTexture(this.lblMember2Width.id);
      if (this.lblMember1Height != null)
        GL.DeleteTexture(this.lblMember1Height.id);
      if (this.lblMember2Height != null)
        GL.DeleteTexture(this.lblMember2Height.id);
      if (this.lblVupPerm != null)
        GL.DeleteTexture(this.lblVupPerm.id);
      if (this.lblVupVar != null)
        GL.DeleteTexture(this.lblVupVar.id);
      if (this.lblVdownPerm != null)
        GL.DeleteTexture(this.lblVdownPerm.id);
      if (this.lblVdownVar != null)
        GL.DeleteTexture(this.lblVdownVar.id);
      if (this.lblF1perm != null)
        GL.DeleteTexture(this.lblF1perm.id);
      if (this.lblF1var != null)
        GL.DeleteTexture(this.lblF1var.id);
      if (this.lblF2perm != null)
        GL.DeleteTexture(this.lblF2perm.id);
      if (this.lblF2var != null)
        GL.DeleteTexture(this.lblF2var.id);
      if (this.lblF4perm != null)
        GL.DeleteTexture(this.lblF4perm.id);
      if (this.lblF4var != null)
        GL.DeleteTexture(this.lblF4var.id);
      if (this.lblF5perm != null)
        GL.DeleteTexture(this.lblF5perm.id);
      if (this.lblF5var != null)
        GL.DeleteTexture(this.lblF5var.id);
      if (this.lblH1perm != null)
        GL.DeleteTexture(this.lblH1perm.id);
      if (this.lblH1var != null)
        GL.DeleteTexture(this.lblH1var.id);
      if (this.lblH2perm != null)
        GL.DeleteTexture(this.lblH2perm.id);
      if (this.lblH2var != null)
        GL.DeleteTexture(this.lblH2var.id);
      GC.Collect();
    }

    /// <summary>
    /// Returns the first clickable label from the last drawn frame whose adjusted screen box
    /// contains the mouse. It returns null before any frame has been drawn or when nothing is hit.
    /// The mouse coordinates are compared directly with the output of Label.Convert, so both must
    /// be in the same screen space.
    /// </summary>
    public Label clickOnLabel(int mouseX, int mouseY, Matrix4 viewMatrix, Matrix4 projectionMatrix, int screenWidth, int screenHeight)
    {
      if (this.pickingLabels != null)
      {
        for (int index = 0; index < this.pickingLabels.Count; ++index)
        {
          Vector2 vector2_1 = this.pickingLabels[index].Convert(this.pickingLabels[index].topLeftPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
          Vector2 vector2_2 = this.pickingLabels[index].Convert(this.pickingLabels[index].btmRightPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
          // num1 is a horizontal shift equal to 1/64 of the top-left corner's distance from the
          // screen's right edge. Example: screenWidth 800 and a corner at X 200 give 600 / 64 =
          // 9.375.
          float num1 = Math.Abs((vector2_1.X - (float) screenWidth) / 64f);
          // Both corners move up by a quarter of the box height, measured as top Y minus bottom Y.
          // Example: Y values 300 and 280 give a shift of 5, so the box becomes 305 to 285.
          float num2 = (vector2_1.Y - vector2_2.Y) / 4f;
          vector2_1.Y += num2;
          vector2_2.Y += num2;
          // A box lying entirely in the left half moves right by num1. Any other box, including
          // one that straddles the centre, moves left.
          if ((double) vector2_1.X < (double) screenWidth / 2.0 && (double) vector2_2.X < (double) screenWidth / 2.0)
          {
            vector2_1.X += num1;
            vector2_2.X += num1;
          }
          else
          {
            vector2_1.X -= num1;
            vector2_2.X -= num1;
          }
          // All the bounds are strict, so a click exactly on an edge misses. The box is inside
          // only when the top-left Y is greater than the bottom-right Y, which assumes Convert
          // returns Y increasing upward.
          if ((double) mouseX < (double) vector2_2.X && (double) mouseX > (double) vector2_1.X && (double) mouseY < (double) vector2_1.Y && (double) mouseY > (double) vector2_2.Y)
            return this.pickingLabels[index];
        }
      }
      return null;
    }
  }
}
