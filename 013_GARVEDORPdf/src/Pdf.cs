/*
 * Gathers project input, calculation results and catalog plate data into plain objects with public
 * fields that a PDF report can read. The Pdf constructor builds every section from its source. The
 * project's plate type decides which type-specific sub-objects get filled; the rest stay null.
 * Translated labels are not set by the constructor. SetTranslationsInPdf fills them later and
 * reads the already built structure section, so it works only after construction and must run
 * before any label is read. The three plate detail classes share a base that hands them the
 * plate's first condition of use.
 */
using System;

namespace GARVEDOR.Pdf
{
    /// <summary>
    /// Root of the report model: one field per report section, plus the label texts and report
    /// metadata.
    /// </summary>
    public class Pdf
    {
        public PdfInfo pdfInfo;
        public PdfTranslations pdfWords;
        public PdfProjectInfo projectInfo;
        public PdfStructure structure;
        public PdfLoads loads;
        public PdfPlate plate;
        public PdfResistance resistance;
        public PdfUtilization factors;


        /// <summary>
        /// Every section takes its type-dependent choice from projectData.platesType, so PdfLoads,
        /// PdfPlate and PdfResistance pick the same branch. The plate, simplGeom and resultdata
        /// passed in must match that type, because each branch reads only the fields for its own
        /// type.
        /// </summary>
        public Pdf(
            GARVEDOR.Project.Base projectData,
            GARVEDOR.Calculate.Calculate calculate, GARVEDOR.Calculate.ResultData resultdata,
            GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom,
            string productCode, bool isDebug)
        {
            this.projectInfo = new PdfProjectInfo(projectData);
            this.structure = new PdfStructure(projectData);
            this.loads = new PdfLoads(projectData);
            this.plate = new PdfPlate(projectData.platesType, plate, simplGeom, productCode);
            this.resistance = new PdfResistance(projectData.platesType, calculate, resultdata);
            this.factors = new PdfUtilization(resultdata);
            this.pdfInfo = new PdfInfo(isDebug);
            // All label strings in pdfWords start as null and stay so until SetTranslationsInPdf
            // is called.
            this.pdfWords = new PdfTranslations();
        }

        /// <summary>
        /// Looks up each report label by its key through Helper.getWords and stores the text in
        /// pdfWords. It reads this.structure, which the constructor sets. Calling it again repeats
        /// every lookup and overwrites every label.
        /// </summary>
        public void SetTranslationsInPdf()
        {
            this.pdfWords.projectName = Helper.Helper.getWords("0127"); // Project Name
            this.pdfWords.referenceCode = Helper.Helper.getWords("0038"); // Reference code
            this.pdfWords.designOffice = Helper.Helper.getWords("0039"); // Design office
            this.pdfWords.personInCharge = Helper.Helper.getWords("0040"); // Design person in charge
            this.pdfWords.structure = Helper.Helper.getWords("0189"); // Structure
            this.pdfWords.elementType = Helper.Helper.getWords("0190"); // Element type
            this.pdfWords.connectionType = Helper.Helper.getWords("0013"); // Connection type
            this.pdfWords.calculationType = Helper.Helper.getWords("0129"); // Calculation type
            // The only composed label: one of two words is chosen by structure.splittingCheck,
            // then a space and a third word are appended. For example, true gives the text of key
            // 0191, a space, then the text of key 0015; false uses key 0192 in place of 0191.
            this.pdfWords.splittingCheck = (this.structure.splittingCheck ? Helper.Helper.getWords("0191") : Helper.Helper.getWords("0192")) + " " + Helper.Helper.getWords("0015");
            this.pdfWords.member = Helper.Helper.getWords("0059"); // Member
            this.pdfWords.height = Helper.Helper.getWords("0061"); // Height
            this.pdfWords.el_base = Helper.Helper.getWords("0193"); // Base
            this.pdfWords.material = Helper.Helper.getWords("0062"); // Material
            this.pdfWords.load = Helper.Helper.getWords("0169"); // Loads
            this.pdfWords.elementLoad = Helper.Helper.getWords("0194"); // loads on metal element
            this.pdfWords.serviceClass = Helper.Helper.getWords("0042"); // Service class
            this.pdfWords.loadDurationClass = Helper.Helper.getWords("0195"); // Load Duration Class
            this.pdfWords.partialSafetyFactor = Helper.Helper.getWords("0196"); // Partial Safety Factor
            this.pdfWords.permanent = Helper.Helper.getWords("0063"); // Permanent
            this.pdfWords.variable = Helper.Helper.getWords("0064"); // Variable
            this.pdfWords.selectedItem = Helper.Helper.getWords("0197"); // Selected Item
            this.pdfWords.selectedItemIntro = Helper.Helper.getWords("0656");
            this.pdfWords.productCode = Helper.Helper.getWords("0027"); // Product code
            this.pdfWords.modelName = Helper.Helper.getWords("0198"); // Model name
            this.pdfWords.modelType = Helper.Helper.getWords("0199"); // Model type
            this.pdfWords.approval = Helper.Helper.getWords("0139"); // Approval
            this.pdfWords.associatedWoodDensity = Helper.Helper.getWords("0200"); // Associated wood density
            this.pdfWords.sideLength = Helper.Helper.getWords("0591"); // Side length
            this.pdfWords.thickness = Helper.Helper.getWords("0080"); // Thickness
            this.pdfWords.nailPattern = Helper.Helper.getWords("0032"); // Nail pattern
            this.pdfWords.fastener = Helper.Helper.getWords("0051"); // Fastener System
            this.pdfWords.header = Helper.Helper.getWords("0201"); // Header
            this.pdfWords.joist = Helper.Helper.getWords("0202"); // Joist
            this.pdfWords.length = Helper.Helper.getWords("0203"); // Length
            this.pdfWords.component = Helper.Helper.getWords("0204"); // Component
            this.pdfWords.referenceStaticConf = Helper.Helper.getWords("0205"); // Reference static configuration
            this.pdfWords.eccentricityRatio = Helper.Helper.getWords("0083"); // Eccentricity ratio
            this.pdfWords.diameter = Helper.Helper.getWords("0206"); // Diameter
            this.pdfWords.post = Helper.Helper.getWords("0207"); // Post
            this.pdfWords.loadBearingVerification = Helper.Helper.getWords("0208"); // Load-bearing verification
            this.pdfWords.loadBearingVerificationIntro = Helper.Helper.getWords("0657");
            this.pdfWords.loadBearingVerificationIntro1 = Helper.Helper.getWords("0658");
            this.pdfWords.loadBearingVerificationIntro2 = Helper.Helper.getWords("0659");
            this.pdfWords.loadBearingVerificationIntro3 = Helper.Helper.getWords("0660");
            this.pdfWords.resistanceEvaluation = Helper.Helper.getWords("0209"); // Resistance Evaluation
            this.pdfWords.densityFactor = Helper.Helper.getWords("0210"); // Density factor
            this.pdfWords.materialPSFactor = Helper.Helper.getWords("0211"); // Material Partial safety factor
            this.pdfWords.modificationFactor = Helper.Helper.getWords("0212"); // Modification factor
            this.pdfWords.designCapacity = Helper.Helper.getWords("0213"); // Design capacity
            this.pdfWords.minimum = Helper.Helper.getWords("0214"); // min
            this.pdfWords.splittingCapacity = Helper.Helper.getWords("0186"); // Splitting capacity
            this.pdfWords.utilizationFactors = Helper.Helper.getWords("0215"); // Utilization factors
            this.pdfWords.utilizationFactor = Helper.Helper.getWords("0216"); // Utilization factor
            this.pdfWords.utilizationFactorIntro1 = Helper.Helper.getWords("0661");
            this.pdfWords.utilizationFactorIntro2 = Helper.Helper.getWords("0662");
            this.pdfWords.loadCarryingCapacity = Helper.Helper.getWords("0217"); // Load-carrying capacity
        }
    }

    /// <summary>
    /// Base for the joist hanger, angle bracket and post base detail classes. It holds no state and
    /// only supplies the condition-of-use lookup.
    /// </summary>
    public class PdfPlateData
    {
        public PdfPlateData()
        {

        }


        /// <summary>
        /// Returns only the first entry of plate.conditions_use, and any later entries are ignored.
        /// The plate must have at least one entry, because indexing an empty collection throws.
        /// </summary>
        public GALDAVO.Data.Condition_use GetConditionOfUse(GALDAVO.Data.Plate plate)
        {
            return plate.conditions_use[0];
        }
    }

    /// <summary>
    /// Angle bracket details: geometry comes from the simplified geometry, while nail pattern,
    /// material id and eccentricity ratio come from the plate's first condition of use.
    /// </summary>
    public class PdfAngleBrackets: PdfPlateData
    {
        public double height;
        public double length1;
        public double length2;

        public double thickness;
        public string nailPattern;
        public int productMaterial;

        public string fastenerComponent1;
        public string fastenerComponent2;

        public string referenceStaticConf;
        public double eccentricityRatio;


        public PdfAngleBrackets(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.height = (double)simplGeom.height;
            // The source fields are spelled lenght1 and lenght2. Each value is converted to double
            // by an explicit cast.
            this.length1 = (double)simplGeom.lenght1;
            this.length2 = (double)simplGeom.lenght2;

            GALDAVO.Data.Condition_use conditionOfUse = base.GetConditionOfUse(plate);
            // Thickness is read from simplGeom, not from the condition of use, even though it is
            // assigned after that lookup.
            this.thickness = (double)simplGeom.thickness;
            this.nailPattern = conditionOfUse.nail_pattern;
            this.productMaterial = conditionOfUse.product_material_ID;

            // Both fastener fields get the fixed text "product name" whatever plate is passed.
            this.fastenerComponent1 = "product name";
            this.fastenerComponent2 = "product name";

            // Set to fixed text equal to the field's own name; only the eccentricity ratio below
            // comes from plate data.
            this.referenceStaticConf = "referenceStaticConf";
            this.eccentricityRatio = (double)conditionOfUse.eccentricity_ratio;
        }
    }

    /// <summary>
    /// Report metadata and file locations. The version, file name, report type and company fields
    /// start as empty strings rather than null, and nothing in this class assigns them later.
    /// </summary>
    public class PdfInfo
    {
        public string programVersion;
        public string datafileVersion;
        public bool debug;
        public string fileName;
        public string reportType;
		public string reportPath;
        public string resourcesPath;
        public string companyName;

        public PdfInfo(bool isDebug)
        {
            this.programVersion = "";
            this.datafileVersion = "";
            this.fileName = "";
            this.reportType = "";
            this.companyName = "";

            this.debug = isDebug;
            // Both paths are built by plain string concatenation, so unpackDirectory must end with
            // a separator. For example, "out\\" gives reportPath "out\\" and resourcesPath
            // "out\\pdfreport\\"; without the trailing backslash the folder name would be glued
            // onto the last segment.
            this.reportPath = Helper.Helper.unpackDirectory;
            this.resourcesPath = Helper.Helper.unpackDirectory + "pdfreport\\";
        }

    }
    
    /// <summary>
    /// Joist hanger details: base, height, side length and thickness come from the simplified
    /// geometry, and nail pattern and material id come from the first condition of use. Unlike
    /// angle brackets, it has no eccentricity ratio or static configuration.
    /// </summary>
    public class PdfJoistHanger: PdfPlateData
    {
        public double el_base;
        public double height;
        public double sideLength;

        public double thickness;
        public string nailPattern;
        public int productMaterial;

        public string fastenerHeader;
        public string fastenerJoist;



        public PdfJoistHanger(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.el_base = (double)simplGeom.el_base;
            this.height = (double)simplGeom.height;
            // The source field is spelled side_lenght.
            this.sideLength = (double)simplGeom.side_lenght;

            GALDAVO.Data.Condition_use conditionOfUse = base.GetConditionOfUse(plate);
            this.thickness = (double)simplGeom.thickness;
            this.nailPattern = conditionOfUse.nail_pattern;
            this.productMaterial = conditionOfUse.product_material_ID;

            // Both fasteners are set to the fixed text "product name", as in the other plate
            // detail classes.
            this.fastenerHeader = "product name";
            this.fastenerJoist = "product name";
        }
    }

    /// <summary>
    /// Load data for the report. Service class, duration and the two partial safety factors are
    /// copied for every plate type, but only the permanent/variable pair for the project's plate
    /// type is filled.
    /// </summary>
    public class PdfLoads
    {
        public int serviceClass;
        public string loadDuration;
        public double yg;
        public double yq;
        public GARVEDOR.Project.Loads loads;
        public GARVEDOR.Project.AngleBracketsLoads AB_PermanentLoads;
        public GARVEDOR.Project.AngleBracketsLoads AB_VariableLoads;
        public GARVEDOR.Project.JoistHangerLoads JH_PermanentLoads;
        public GARVEDOR.Project.JoistHangerLoads JH_VariableLoads;
        public GARVEDOR.Project.PostBaseLoads PB_PermanentLoads;
        public GARVEDOR.Project.PostBaseLoads PB_VariableLoads;


        public PdfLoads(GARVEDOR.Project.Base projectData)
        {
            this.serviceClass = projectData.loads.serviceClass;
            // Stored as the text from ToString; if duration is an enum, this is the member name.
            this.loadDuration = projectData.loads.duration.ToString();
            this.yg = projectData.loads.partialSafetyFactors.yg;
            this.yq = projectData.loads.partialSafetyFactors.yq;

            // There is no default branch. For example, ANGLE_BRACKETS fills only AB_PermanentLoads
            // and AB_VariableLoads, while the JH_ and PB_ fields stay null. A plate type outside
            // these three cases leaves all six fields null.
            switch (projectData.platesType)
            {
                case GARVEDOR.Project.PlatesType.JOIST_HANGER:
                    this.JH_PermanentLoads = projectData.loads.permanentLoads.joistHangerLoads;
                    this.JH_VariableLoads = projectData.loads.variableLoads.joistHangerLoads;
                    break;
                case GARVEDOR.Project.PlatesType.ANGLE_BRACKETS:
                    this.AB_PermanentLoads = projectData.loads.permanentLoads.angleBracketsLoads;
                    this.AB_VariableLoads = projectData.loads.variableLoads.angleBracketsLoads;
                    break;
                case GARVEDOR.Project.PlatesType.POST_BASE:
                    this.PB_PermanentLoads = projectData.loads.permanentLoads.postBaseLoads;
                    this.PB_VariableLoads = projectData.loads.variableLoads.postBaseLoads;
                    break;
            }
        }
    }

    /// <summary>
    /// Member section data: the cross-section sizes plus the material's name and rhok, read through
    /// projectMember.material.
    /// </summary>
    public class PdfMember
    {
        public double height;
        public double width;
        public string materialName;
        public double rhok;
        public PdfMember(GARVEDOR.Project.Member projectMember)
        {
            this.height = projectMember.height;
            this.width = projectMember.width;
            this.materialName = projectMember.material.name;
            this.rhok = projectMember.material.rhok;
        }
    }

    /// <summary>
    /// Catalog plate section: common fields for every plate, plus exactly one detail object chosen
    /// by plate type.
    /// </summary>
    public class PdfPlate
    {
        public string productCode;
        public string modelName;
        public string modelType;
        public string approval;
        public double associatedWoodDensity;

        public PdfJoistHanger joistHangerData;
public PdfAngleBrackets angleBracketsData;
        public PdfPostBase postBaseData;

        public PdfPlate(GARVEDOR.Project.PlatesType platesType, GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom, string productCode)
        {
            this.productCode = productCode;
            // modelName comes from the element type's name, while modelType comes from the plate's
            // element field.
            this.modelName = plate.Element_type.name;
            this.modelType = plate.element;
            this.approval = plate.approval;
            this.associatedWoodDensity = (double)plate.associated_density;
            
            // Uses the same pattern as PdfLoads: only the detail object for platesType is created,
            // and the other two stay null for the report to skip.
            switch (platesType)
            {
                case GARVEDOR.Project.PlatesType.JOIST_HANGER:
                    this.joistHangerData = new PdfJoistHanger(plate, simplGeom);
                    break;
                case GARVEDOR.Project.PlatesType.ANGLE_BRACKETS:
                    this.angleBracketsData = new PdfAngleBrackets(plate, simplGeom);
                    break;
                case GARVEDOR.Project.PlatesType.POST_BASE:
                    this.postBaseData = new PdfPostBase(plate, simplGeom);
                    break;
            }
        }
    }

    /// <summary>
    /// Post base details. The shape object is chosen by the catalog's element type id, not by the
    /// project's plate type, and postBaseType keeps that element type's name.
    /// </summary>
    public class PdfPostBase : PdfPlateData
    {
        public string postBaseType;

        public PdfPostBaseU_Shape u_Shape;
        public PdfPostBaseRectangularShape rectangularShape;
        public PdfPostBaseHeightAdjust heightAdjust;
        public PdfPostBaseHiddenPlate hiddenPlate;
        public PdfPostBaseCircleType circleType;

        public string nailPattern;
        public int productMaterial;

        public string fastenerPost;
        public string fastenerBase;

        public PdfPostBase(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.postBaseType = plate.Element_type.name;
            // Ids 1 to 5 each create one shape object; for example, type_ID 3 fills only
            // heightAdjust. Any other id leaves all five shape fields null, but the code below
            // still sets the nail pattern, material and fasteners.
            switch (plate.Element_type.type_ID)
            {
                case 1:
                    this.u_Shape = new PdfPostBaseU_Shape(plate, simplGeom);
                    break;
                case 2:
                    this.rectangularShape = new PdfPostBaseRectangularShape(plate, simplGeom);
                    break;
                case 3:
                    this.heightAdjust = new PdfPostBaseHeightAdjust(plate, simplGeom);
                    break;
                case 4:
                    this.hiddenPlate = new PdfPostBaseHiddenPlate(plate, simplGeom);
                    break;
                case 5:
                    this.circleType = new PdfPostBaseCircleType(plate, simplGeom);
                    break;
            }

            // The condition-of-use fields are read after the shape switch and do not depend on
            // which shape was chosen.
            GALDAVO.Data.Condition_use conditionOfUse = base.GetConditionOfUse(plate);
            this.nailPattern = conditionOfUse.nail_pattern;
            this.productMaterial = conditionOfUse.product_material_ID;

            // Both fasteners get the fixed text "product name".
            this.fastenerBase = "product name";
            this.fastenerPost = "product name";
        }
    }

    /// <summary>
    /// Circular post base shape: copies a, b, c, d, t1 and t2 from the simplified geometry, each
    /// cast to double.
    /// </summary>
    public class PdfPostBaseCircleType
    {
        public double a;
        public double b;
        public double c;
        public double d;
        public double t1;
        public double t2;


        public PdfPostBaseCircleType(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.a = (double)simplGeom.a;
            this.b = (double)simplGeom.b;
            this.c = (double)simplGeom.c;
            this.d = (double)simplGeom.d;
            this.t1 = (double)simplGeom.t1;
            this.t2 = (double)simplGeom.t2;
        }
    }

    /// <summary>
    /// Height-adjustable post base shape: copies a1, a2, b1, b2, t1 and t2 from the simplified
    /// geometry.
    /// </summary>
    public class PdfPostBaseHeightAdjust
    {
        public double a1;
        public double a2;
        public double b1;
        public double b2;
        public double t1;
        public double t2;

        public PdfPostBaseHeightAdjust(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.a1 = (double)simplGeom.a1;
            this.a2 = (double)simplGeom.a2;
            this.b1 = (double)simplGeom.b1;
            this.b2 = (double)simplGeom.b2;
            this.t1 = (double)simplGeom.t1;
            this.t2 = (double)simplGeom.t2;
        }
    }

    /// <summary>
    /// Hidden-plate post base shape: reads the same six geometry fields as the circular shape.
    /// </summary>
    public class PdfPostBaseHiddenPlate
    {
        public double a;
        public double b;
        public double c;
        public double d;
        public double t1;
        public double t2;

        public PdfPostBaseHiddenPlate(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.a = (double)simplGeom.a;
            this.b = (double)simplGeom.b;
            this.c = (double)simplGeom.c;
            this.d = (double)simplGeom.d;
            this.t1 = (double)simplGeom.t1;
            this.t2 = (double)simplGeom.t2;
        }
    }

    /// <summary>
    /// Rectangular post base shape: copies a and b with their minimums a_min and b_min, plus c, d
    /// and a single thickness t.
    /// </summary>
    public class PdfPostBaseRectangularShape
    {
        public double a;
        public double a_min;
        public double b;
        public double b_min;
        public double c;
        public double d;
        public double t;

        public PdfPostBaseRectangularShape(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.a = (double)simplGeom.a;
            this.a_min = (double)simplGeom.a_min;
            this.b = (double)simplGeom.b;
            this.b_min = (double)simplGeom.b_min;
            this.c = (double)simplGeom.c;
            this.d = (double)simplGeom.d;
            this.t = (double)simplGeom.t;
        }
    }

    /// <summary>
    /// U-shaped post base shape: like the rectangular one but without d and a_min.
    /// </summary>
    public class PdfPostBaseU_Shape
    {
        public double a;
        public double b;
        public double b_min;
        public double c;
        public double t;


        public PdfPostBaseU_Shape(GALDAVO.Data.Plate plate, GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            this.a = (double)simplGeom.a;
            this.b = (double)simplGeom.b;
            this.b_min = (double)simplGeom.b_min;
            this.c = (double)simplGeom.c;
            this.t = (double)simplGeom.t;
        }
    }

    /// <summary>
    /// Project note section. Each field is a direct copy from projectData.projectNote, and
    /// personInCharge reads designPersonInCharge.
    /// </summary>
    public class PdfProjectInfo
    {
        public string projectName;
        public string referenceCode;
        public string designOffice;
        public string personInCharge;
        public PdfProjectInfo(GARVEDOR.Project.Base projectData)
        {
            this.projectName = projectData.projectNote.projectName;
            this.referenceCode = projectData.projectNote.referenceCode;
            this.designOffice = projectData.projectNote.designOffice;
            this.personInCharge = projectData.projectNote.designPersonInCharge;
        }
    }

    /// <summary>
    /// Resistance section. Fields ending in 1 come from member1 of the calculated connection and
    /// from resultData.kdens1; fields ending in 2 come from member2 and kdens2. The kmod values are
    /// read from kmodc.
    /// </summary>
    public class PdfResistance
    {
        public double kdens1;
        public double kdens2;

        public double gammamc1;
        public double gammamc2;

        public double kmod1;
        public double kmod2;

        public GARVEDOR.Calculate.JH_LoadBearingCapacity JH_Capacity;
        public GARVEDOR.Calculate.AB_PB_LoadBearingCapacity AB_PB_Capacity;
public GARVEDOR.Calculate.SplittingCapacity splittingCapacity;

        public PdfResistance(
            GARVEDOR.Project.PlatesType platesType,
            GARVEDOR.Calculate.Calculate calculate, GARVEDOR.Calculate.ResultData resultData)
        {
            this.kdens1 = resultData.kdens1;
            this.kmod1 = calculate.connection.member1.designFactors.kmodc;
            this.gammamc1 = calculate.connection.member1.designFactors.gammamc;

            this.kdens2 = resultData.kdens2;
            this.kmod2 = calculate.connection.member2.designFactors.kmodc;
            this.gammamc2 = calculate.connection.member2.designFactors.gammamc;

            // Only joist hangers use the JH capacity type; angle brackets and post bases share the
            // AB_PB type. Each explicit cast throws InvalidCastException if the stored object is
            // not of that type, and the capacity field not chosen stays null.
            if (platesType.Equals(GARVEDOR.Project.PlatesType.JOIST_HANGER))
                this.JH_Capacity = (GARVEDOR.Calculate.JH_LoadBearingCapacity)resultData.loadBearingCapacity;
            else
                this.AB_PB_Capacity = (GARVEDOR.Calculate.AB_PB_LoadBearingCapacity)resultData.loadBearingCapacity;

            // Splitting capacity is copied for every plate type except POST_BASE, which leaves it
            // null.
            if (!platesType.Equals(GARVEDOR.Project.PlatesType.POST_BASE))
                this.splittingCapacity = resultData.splittingCapacity;
        }
    }

    /// <summary>
    /// Structure section: plate, connection and calculation type as text, the splitting-check flag,
    /// and both members.
    /// </summary>
    public class PdfStructure
    {
        public string plateType;
        public string connectionType;
        public string calculationType;
        public bool splittingCheck;
        public PdfMember mainMember;
        public PdfMember secondMember;

        public PdfStructure(GARVEDOR.Project.Base projectData)
        {
            // Enum values become their member names, so PlatesType.JOIST_HANGER is stored as
            // "JOIST_HANGER".
            this.plateType = projectData.platesType.ToString();
            this.connectionType = projectData.connectionType.ToString();
            this.calculationType = projectData.calculationType.ToString();
            this.splittingCheck = projectData.splittingCheck;
            this.mainMember = new PdfMember(projectData.mainMember);
            // Both members are always built, so projectData.secondMember must be set even when it
            // is not used.
            this.secondMember = new PdfMember(projectData.secondMember);
        }
    }

    /// <summary>
    /// Holds one translated label per report entry. Every field is null until SetTranslationsInPdf
    /// runs, and splittingCheck holds a composed phrase rather than a single word.
    /// </summary>
    public class PdfTranslations
    {
        public string projectName;
        public string referenceCode;
        public string designOffice;
        public string personInCharge;
        public string structure;
        public string elementType;
        public string connectionType;
        public string calculationType;
        public string splittingCheck;
        public string member;
        public string height;
        public string el_base;
        public string material;
        public string load;
        public string elementLoad;
        public string serviceClass;
        public string loadDurationClass;
        public string partialSafetyFactor;
        public string variable;
        public string permanent;
        public string selectedItem;
        public string selectedItemIntro;
        public string productCode;
        public string modelName;
        public string modelType;
        public string approval;
        public string associatedWoodDensity;
        public string sideLength;
        public string thickness;
        public string nailPattern;
        public string fastener;
        public string header;
        public string joist;
        public string length;
        public string component;
        public string referenceStaticConf;
        public string eccentricityRatio;
        public string diameter;
        public string post;
        public string loadBearingVerification;
        public string loadBearingVerificationIntro;
        public string loadBearingVerificationIntro1;
        public string loadBearingVerificationIntro2;
        public string loadBearingVerificationIntro3;
        public string resistanceEvaluation;
        public string densityFactor;
        public string materialPSFactor;
        public string modificationFactor;
        public string designCapacity;
        public string minimum;
        public string splittingCapacity;
        public string utilizationFactors;
        public string utilizationFactor;
        public string utilizationFactorIntro1;
        public string utilizationFactorIntro2;
        public string loadCarryingCapacity;
    }

    /// <summary>
    /// Utilization section, copied from resultdata.verification.
    /// </summary>
    public class PdfUtilization
    {
        public double juf;
        public double suf;
        public int alphac;
        public double[] suf_n;


        public PdfUtilization(GARVEDOR.Calculate.ResultData resultdata)
        {
            this.juf = resultdata.verification.juf;
            this.suf = resultdata.verification.suf;
            this.alphac = resultdata.verification.alphac;
            // Only the array reference is copied, so later changes to the elements of
            // verification.suf_n show up here too.
            this.suf_n = resultdata.verification.suf_n;
        }
    }

}
