/*
 * Collects the inputs, screw data, geometry checks and results of a screw connection calculation
 * into a tree of plain objects for a report, along with a set of translated labels. The Pdf
 * constructor builds each section from the Base project data, ResultData, CalcGeometryData and the
 * selected Dowel, diameter and length records. It derives one flag from the connection type and
 * passes it down, so the lateral capacity sections read either single or double connection result
 * types. SetTranslationsInPdf fills PdfTranslations through Helper.getWords and reads
 * structure.ropeEffect, so it needs a constructed Pdf. Most section classes only copy fields;
 * PdfStructure and PdfCapacities also derive a value each.
 */
using Helper;
using SCREWS.Calculate;
using SCREWS.Project;
using System;
using GALDAVO.Data;

namespace SCREWS.Pdf
{
    /// <summary>
    /// Root object handed to report generation: one field per report section plus the translated
    /// label set, all public and filled by the constructor and SetTranslationsInPdf.
    /// </summary>
    public class Pdf
    {
        /// <summary>
        /// Paths and flags for report output; every string except the two paths starts empty.
        /// </summary>
        public PdfInfo pdfInfo;
        /// <summary>
        /// Starts with every label null; SetTranslationsInPdf fills it.
        /// </summary>
        public PdfTranslations pdfWords;
        public PdfProjectInfo projectInfo;
        /// <summary>
        /// Member, layout and option data; SetTranslationsInPdf reads its ropeEffect, so it must
        /// exist before that method runs.
        /// </summary>
        public PdfStructure structure;
        public PdfScrew screw;
        public PdfLoads loads;
        public PdfEdges edges;
        /// <summary>
        /// Characteristic and design capacities, whose lateral parts hold either single or double
        /// connection values depending on the connection type.
        /// </summary>
        public PdfCapacities capacities;
        /// <summary>
        /// Integer copied unchanged from the calculation result.
        /// </summary>
        public int verdict;

        /// <summary>
        /// The constructor only reads the calculation objects and never changes them; isDebug
        /// reaches only PdfInfo.
        /// </summary>
        public Pdf(Base projectData, ResultData resultData, CalcGeometryData geometryData, Dowel dowel, Screw_diameter screwDiameter, Screw_length screwLength, bool isDebug)
        {
            // The debug flag is stored in PdfInfo and not read anywhere else in this class.
            this.pdfInfo = new PdfInfo(projectData, isDebug);
            this.pdfWords = new PdfTranslations();
            this.projectInfo = new PdfProjectInfo(projectData);
            // Built before capacities, but the two are independent; SetTranslationsInPdf later
            // relies on this field being set.
            this.structure = new PdfStructure(projectData);
            // The screw section combines three records: name and approval from the dowel, geometry
            // and mechanical values from the diameter record, and length values from the length
            // record.
            this.screw = new PdfScrew(dowel, screwDiameter, screwLength);
            this.loads = new PdfLoads(projectData);
            this.edges = new PdfEdges(geometryData);
            // Any connection type other than DOUBLE counts as single, so the capacity sections
            // expect single connection result types in that case.
            bool checkDoubleConnection = false;
            if (projectData.connectionType == ConnectionType.DOUBLE)
            {
                checkDoubleConnection = true;
            }
            // The same flag goes to every lateral capacity section so that all of them cast the
            // stored results to the same type.
            this.capacities = new PdfCapacities(resultData, geometryData, checkDoubleConnection);
            // Copied as a plain integer; no meaning is attached to it here.
            this.verdict = resultData.verdict;
        }

        /// <summary>
        /// Loads the translations of all the text that will be written inside the report.
        /// </summary>
        /// <param name="projectData"> holds all the data regarding the connection layout. </param>
        public void SetTranslationsInPdf(Base projectData, Dowel dowel)
        {
            // Each line stores the string returned by Helper.getWords for a fixed key; keys are
            // passed exactly as written, some four digits and some three, and no result is
            // checked, so a missing key leaves whatever getWords returns in the field.
            this.pdfWords.projectName = Helper.Helper.getWords("0127");
            this.pdfWords.referenceCode = Helper.Helper.getWords("0038");
            this.pdfWords.designOffice = Helper.Helper.getWords("0039");
            this.pdfWords.personInCharge = Helper.Helper.getWords("0040");

            this.pdfWords.structure = Helper.Helper.getWords("0007");
            this.pdfWords.connectionType = Helper.Helper.getWords("0013");
            // Only DOUBLE picks the double connection label; every other connection type gets the
            // single connection label.
            if (projectData.connectionType == ConnectionType.DOUBLE)
            {
                this.pdfWords.connectionTypeValue = Helper.Helper.getWords("0045");
            }
            else
            {
                this.pdfWords.connectionTypeValue = Helper.Helper.getWords("0044");
            }
            this.pdfWords.calculationType = Helper.Helper.getWords("0129");
            // Only VERIFICATION assigns a value; for any other calculation type
            // calculationTypeValue keeps its previous content, which is null the first time on a
            // fresh PdfTranslations.
            if (projectData.calculationType == CalculationType.VERIFICATION)
            {
                this.pdfWords.calculationTypeValue = Helper.Helper.getWords("0014");
            }
            // Reads the flag already copied into structure by the constructor instead of
            // projectData, so the label matches the structure section shown in the report.
            this.pdfWords.ropeEffect = (this.structure.ropeEffect == true) ? Helper.Helper.getWords("0130") : Helper.Helper.getWords("0131");
            this.pdfWords.member = Helper.Helper.getWords("0059");
            this.pdfWords.thickness = Helper.Helper.getWords("0080");
            this.pdfWords.width = Helper.Helper.getWords("0060");
            this.pdfWords.angleToGrain = Helper.Helper.getWords("0057");
            this.pdfWords.materialName = Helper.Helper.getWords("0062");
            this.pdfWords.density = Helper.Helper.getWords("960");

            //-- FASTENER LAYOUT ---
            this.pdfWords.connectionLayout = Helper.Helper.getWords("0043");
            // Labels for the layout table; the counts and spacings themselves come from
            // PdfStructure.
            this.pdfWords.numberOfParallelFasteners = Helper.Helper.getWords("0133");
            this.pdfWords.numberOfPerpendicularFasteners = Helper.Helper.getWords("0134");
            this.pdfWords.numberOfFasteners = Helper.Helper.getWords("0135");
            this.pdfWords.spacingParallel = Helper.Helper.getWords("0050");
            this.pdfWords.spacingPerpendicular = Helper.Helper.getWords("0049");
            this.pdfWords.connectionNotes = Helper.Helper.getWords("965");
            // Both predrilled and not predrilled labels are loaded; choosing between them by
            // structure.predrill is left to whoever reads them.
            this.pdfWords.predrilled = Helper.Helper.getWords("983");
            this.pdfWords.notPredrilled = Helper.Helper.getWords("984");
            this.pdfWords.effectiveDiameter = Helper.Helper.getWords("968");

            //-- SCREW DATA ---
            this.pdfWords.screwData = Helper.Helper.getWords("0136");
            this.pdfWords.geometricalData = Helper.Helper.getWords("0137");

            this.pdfWords.screwType = Helper.Helper.getWords("0125");
            this.pdfWords.screwDescription = Helper.Helper.getWords("0138");
            this.pdfWords.approval = Helper.Helper.getWords("0139");
            // The active and notActive labels are loaded together, so the reader can show the
            // washer option from structure.washer with either one.
            this.pdfWords.washerOption = Helper.Helper.getWords("0673");
            this.pdfWords.active = Helper.Helper.getWords("1026");
            this.pdfWords.notActive = Helper.Helper.getWords("1027");

            // The material label reuses the key that also serves as the member material name
            // label.
            this.pdfWords.material = Helper.Helper.getWords("0062");
            // string.Equals compares ordinally and case-sensitively; a lib_table matching none of
            // the three names leaves materialValue unchanged, null on a fresh object.
            if (dowel.lib_table.Equals("Lib_S_Car"))
            {
                this.pdfWords.materialValue = Helper.Helper.getWords("941");
            }
            else if (dowel.lib_table.Equals("Lib_S_Coa"))
            {
                this.pdfWords.materialValue = Helper.Helper.getWords("942");
            }
            else if (dowel.lib_table.Equals("Lib_S_Stai"))
            {
                this.pdfWords.materialValue = Helper.Helper.getWords("943");
            }

            this.pdfWords.headType = Helper.Helper.getWords("0140");
            // Component IDs fall in separate ranges: head 1 to 4, thread 5, recess 6 to 9, tip 10
            // to 12, surface 13 to 14; any ID outside a switch's own range goes to its default
            // branch.
            switch (dowel.type_head_ID)
            {
                case 1:
                    this.pdfWords.headTypeValue = Helper.Helper.getWords("946");
                    break;
                case 2:
                    this.pdfWords.headTypeValue = Helper.Helper.getWords("947");
                    break;
                case 3:
                    this.pdfWords.headTypeValue = Helper.Helper.getWords("948");
                    break;
                case 4:
                    this.pdfWords.headTypeValue = Helper.Helper.getWords("949");
                    break;
                default:
                    // Default text is a generic word followed by the head type's own name in
                    // parentheses; for example an ID of 5 here would give that word, a space and
                    // "(name)".
                    this.pdfWords.headTypeValue = Helper.Helper.getWords("950") + " (" + dowel.Screws_type_Head.GetName() + ")";
                    break;
            }

            this.pdfWords.threadType = Helper.Helper.getWords("0141");
            // Only ID 5 has a dedicated thread label; every other ID uses the generic word plus
            // the thread type name.
            switch (dowel.type_thread_ID)
            {
                case 5:
                    // The angle suffix is appended untranslated after the looked-up word.
                    this.pdfWords.threadTypeValue = Helper.Helper.getWords("931") + " 40°";
                    break;
                default:
                    this.pdfWords.threadTypeValue = Helper.Helper.getWords("950") + " (" + dowel.Screws_type_Thread.GetName() + ")";
                    break;
            }

            this.pdfWords.recessType = Helper.Helper.getWords("0142");
            // IDs 6 to 9 map to their own recess labels; others get the generic word plus the
            // recess type name.
            switch (dowel.type_recess_ID)
            {
                case 6:
                    this.pdfWords.recessTypeValue = Helper.Helper.getWords("951");
                    break;
                case 7:
                    this.pdfWords.recessTypeValue = Helper.Helper.getWords("952");
                    break;
                case 8:
                    this.pdfWords.recessTypeValue = Helper.Helper.getWords("953");
                    break;
                case 9:
                    this.pdfWords.recessTypeValue = Helper.Helper.getWords("954");
                    break;
                default:
                    // Uses Screws_type_Recess for the name, matching the property used by the
                    // other default branches for their own component.
                    this.pdfWords.recessTypeValue = Helper.Helper.getWords("950") + " (" + dowel.Screws_type_Recess.GetName() + ")";
                    break;
            }

            this.pdfWords.tipType = Helper.Helper.getWords("0143");
            // IDs 10 to 12 map to their own tip labels; others get the generic word plus the tip
            // type name.
            switch (dowel.type_tip_ID)
            {
                case 10:
                    this.pdfWords.tipTypeValue = Helper.Helper.getWords("955");
                    break;
                case 11:
                    this.pdfWords.tipTypeValue = Helper.Helper.getWords("956");
                    break;
                case 12:
                    this.pdfWords.tipTypeValue = Helper.Helper.getWords("957");
                    break;
                default:
                    this.pdfWords.tipTypeValue = Helper.Helper.getWords("950") + " (" + dowel.Screws_type_Tip.GetName() + ")";
                    break;
            }

            this.pdfWords.surfaceTreatment = Helper.Helper.getWords("0144");
            // IDs 13 and 14 map to their own surface labels; others get the generic word plus the
            // surface type name.
            switch (dowel.surface_treat_ID)
            {
                case 13:
                    this.pdfWords.surfaceTreatmentValue = Helper.Helper.getWords("958");
                    break;
                case 14:
                    this.pdfWords.surfaceTreatmentValue = Helper.Helper.getWords("959");
                    break;
                default:
                    this.pdfWords.surfaceTreatmentValue = Helper.Helper.getWords("950") + " (" + dowel.Screws_type_Surface.GetName() + ")";
                    break;
            }

            // Labels for the geometric values held in PdfScrew.
            this.pdfWords.productCode = Helper.Helper.getWords("0027");
            this.pdfWords.diameter = Helper.Helper.getWords("0053");
            this.pdfWords.innerThreadDiameter = Helper.Helper.getWords("0145");
            this.pdfWords.headDiameter = Helper.Helper.getWords("0146");
            this.pdfWords.length = Helper.Helper.getWords("0054");
            this.pdfWords.threadedLength = Helper.Helper.getWords("0151");

            //-- MECHANICAL DATA ---
            this.pdfWords.mechanicalData = Helper.Helper.getWords("0152");
            // Labels for the characteristic values in PdfScrew, such as my_k, fax_k, fhead_k,
            // ftens_k and the torsion values.
            this.pdfWords.characteristicYieldMoment = Helper.Helper.getWords("0153");
            this.pdfWords.characteristicWithdrawal = Helper.Helper.getWords("0154");
            this.pdfWords.woodDensity = Helper.Helper.getWords("0155");
            this.pdfWords.withdrawal = Helper.Helper.getWords("0156");
            this.pdfWords.headPullThrough = Helper.Helper.getWords("0157");
            this.pdfWords.head = Helper.Helper.getWords("0158");
            this.pdfWords.tensileCapacity = Helper.Helper.getWords("0159");
            this.pdfWords.torsionalStrength = Helper.Helper.getWords("0160");
            this.pdfWords.torsionalResistance = Helper.Helper.getWords("0161");
            this.pdfWords.torsional = Helper.Helper.getWords("0162");

            //-- LOADS ---
            this.pdfWords.loads = Helper.Helper.getWords("0169");
            // Labels for the PdfLoads values; the duration value is picked separately below.
            this.pdfWords.permanentLoad = Helper.Helper.getWords("0063");
            this.pdfWords.variableLoad = Helper.Helper.getWords("0064");
            this.pdfWords.serviceClass = Helper.Helper.getWords("0042");
            this.pdfWords.loadDuration = Helper.Helper.getWords("0026");
            this.pdfWords.partialSafetyFactor = Helper.Helper.getWords("824");
            // Maps each of the five durations to its own label; the default branch assigns
            // nothing, so loadDurationValue keeps its previous value for any other enum value.
            switch (projectData.loads.duration)
            {
                case LoadDuration.PERMANENT:
                    this.pdfWords.loadDurationValue = Helper.Helper.getWords("0074");
                    break;
                case LoadDuration.LONG_TERM:
                    this.pdfWords.loadDurationValue = Helper.Helper.getWords("0073");
                    break;
                case LoadDuration.MEDIUM_TERM:
                    this.pdfWords.loadDurationValue = Helper.Helper.getWords("0072");
                    break;
                case LoadDuration.SHORT_TERM:
                    this.pdfWords.loadDurationValue = Helper.Helper.getWords("0071");
                    break;
                case LoadDuration.INSTANTANEOUSE:
                    this.pdfWords.loadDurationValue = Helper.Helper.getWords("0070");
                    break;
                default:
                    break;
            }
            // Labels for gamma_g and gamma_q; the single partialSafetyFactor label above is loaded
            // as well.
            this.pdfWords.partialSafetyFactorsPerm = Helper.Helper.getWords("0147");
            this.pdfWords.partialSafetyFactorsVar = Helper.Helper.getWords("0148");
            this.pdfWords.loadCarryingCapacityFactor = Helper.Helper.getWords("979");

            //--EDGE & SPACING VERIFICATION ---
            this.pdfWords.edgeAndSpacing = Helper.Helper.getWords("0149");
            this.pdfWords.verification = Helper.Helper.getWords("0014");
            this.pdfWords.verified = Helper.Helper.getWords("0150");
            this.pdfWords.unloadedEdge = Helper.Helper.getWords("0163");
            this.pdfWords.loadedEdge = Helper.Helper.getWords("0164");
            this.pdfWords.notes = Helper.Helper.getWords("961");
            this.pdfWords.minimumEndDistance = Helper.Helper.getWords("962");
            this.pdfWords.currentEdgeDisances = Helper.Helper.getWords("963");
            this.pdfWords.angleNotes = Helper.Helper.getWords("964");
            this.pdfWords.minimumProjectionsMember2 = Helper.Helper.getWords("985");
            this.pdfWords.withdrawalResistance = Helper.Helper.getWords("720");
            this.pdfWords.headPullThroughParameter = Helper.Helper.getWords("967");

            // Labels for thicknessRatio and betaRatio in PdfCapacities.
            this.pdfWords.thicknessRatio = Helper.Helper.getWords("971");
            this.pdfWords.betaRatio = Helper.Helper.getWords("972");

            //-- LOAD CARRYING CAPACITY VALUES - AXIAL LOAD ---
            this.pdfWords.loadBearingVerification = Helper.Helper.getWords("0165");
            this.pdfWords.loadBearingVerificationIntro = Helper.Helper.getWords("0166");
            this.pdfWords.axialBearingCapacity = Helper.Helper.getWords("0167");
            this.pdfWords.penetrationLength = Helper.Helper.getWords("0168");
            this.pdfWords.embedmentStrength = Helper.Helper.getWords("982");

            this.pdfWords.factor = Helper.Helper.getWords("0170");
            this.pdfWords.effectiveNumberFactor = Helper.Helper.getWords("0171");
            this.pdfWords.diameterModificationFactor = Helper.Helper.getWords("973");

            this.pdfWords.withdrawalCapacity = Helper.Helper.getWords("0172");
            this.pdfWords.pullThroughCapacity = Helper.Helper.getWords("0173");
            this.pdfWords.axialCapacity = Helper.Helper.getWords("0174");
            this.pdfWords.axial = Helper.Helper.getWords("0175");

            //-- LOAD CARRYING CAPACITY VALUES - LATERAL LOAD ---
            this.pdfWords.johansenFormulas = Helper.Helper.getWords("986");
            this.pdfWords.axialBearingCapacityPerScrew = Helper.Helper.getWords("976");
            this.pdfWords.lateralBearingCapacity = Helper.Helper.getWords("0176");
            this.pdfWords.relevantParameters = Helper.Helper.getWords("987");
            this.pdfWords.differentCases = Helper.Helper.getWords("988");
            this.pdfWords.lateral = Helper.Helper.getWords("0178");

            this.pdfWords.modificationFactor = Helper.Helper.getWords("0179");
            this.pdfWords.designFactor = Helper.Helper.getWords("0180");
            this.pdfWords.shearResistance = Helper.Helper.getWords("0181");
            this.pdfWords.mode = Helper.Helper.getWords("0182");
            this.pdfWords.ropeEffectContribute = Helper.Helper.getWords("0183");
            this.pdfWords.lateralLoadCapacity = Helper.Helper.getWords("1028");
            this.pdfWords.withAngleToGrain = Helper.Helper.getWords("0185");
            this.pdfWords.consideredAngles = Helper.Helper.getWords("981");

            // Splitting labels cover both the overall value and the per-member connection
            // splitting capacities.
            this.pdfWords.minimum = Helper.Helper.getWords("0214");
            this.pdfWords.splittingCheck = Helper.Helper.getWords("0015");
            this.pdfWords.splittingCapacity = Helper.Helper.getWords("0186");
            this.pdfWords.connectionSplittingCapacity = Helper.Helper.getWords("975");

            //---- DESIGN VALUE ---
            this.pdfWords.designValues = Helper.Helper.getWords("0187");
            this.pdfWords.lateralDesignCapacity = Helper.Helper.getWords("0188");
            this.pdfWords.designLoad = Helper.Helper.getWords("0017");
            this.pdfWords.utilizationFactor = Helper.Helper.getWords("733");
            this.pdfWords.connectionLateralDesignCapacity = Helper.Helper.getWords("977");
            this.pdfWords.connectionDesignLoad = Helper.Helper.getWords("978");
            this.pdfWords.connection = Helper.Helper.getWords("991");

            // Both the error and the success closing texts are loaded; this method does not pick
            // one by verdict.
            this.pdfWords.finalWarningError = Helper.Helper.getWords("1024");
            this.pdfWords.finalWarningSuccess = Helper.Helper.getWords("1016");
            this.pdfWords.result = Helper.Helper.getWords("1015");

            this.pdfWords.importantNotice = Helper.Helper.getWords("1014");
            this.pdfWords.importantNoticeText = Helper.Helper.getWords("1025");
        }

        public void RetrieveScrewData(Datafile mdbData, Dowel dowel)
        {

        }
    }

    /// <summary>
    /// Screw section: text from the dowel and length records, numbers from the diameter and length
    /// records, all converted to double.
    /// </summary>
    public class PdfScrew
    {
        public string screwType;
        public string screwDescription;
        public string approval;
        public string productCode;

        /// <summary>
        /// Geometry values in the units of the diameter and length records, which this class does
        /// not convert.
        /// </summary>
        public double diameter;
        public double innerThreadDiameter;
        public double headDiameter;
        public double length;
        public double threadedLength;

        /// <summary>
        /// Effective diameter, taken from d_eff in the diameter record.
        /// </summary>
        public double def;

        /// <summary>
        /// Characteristic mechanical values kept under the record's own short names; each comes
        /// from the diameter record.
        /// </summary>
        public double my_k;
        public double fax_k;
        public double rho_a1;
        public double f_head_k;
        public double rho_a2;
        public double f_tens_k;
        public double f_tor_k;
        public double r_tor_k;
        public double rho_a3;

        /// <summary>
        /// Each numeric field is read with an explicit double cast, so the record fields may have
        /// any numeric type that converts to double.
        /// </summary>
        public PdfScrew(Dowel dowel, Screw_diameter screwDiameter, Screw_length screwLength)
        {
            // Name and description come from calls on the dowel, while approval is read directly
            // from its field.
            this.screwType = dowel.GetName();
            this.screwDescription = dowel.GetDescription();
            this.approval = dowel.approval;
            // The product code depends on the chosen length, so it comes from the length record,
            // not the diameter record.
            this.productCode = screwLength.product_code;

            // Diameter, inner thread diameter and head diameter come from the diameter record;
            // length and threaded length come from the length record.
            this.diameter = (double)screwDiameter.d;
            this.innerThreadDiameter = (double)screwDiameter.d1;
            this.headDiameter = (double)screwDiameter.dh;
            this.length = (double)screwLength.l;
            this.threadedLength = (double)screwLength.lg;

            this.def = (double)screwDiameter.d_eff;

            // The nine mechanical values are read one to one from the diameter record; the
            // renaming only adds underscores.
            this.my_k = (double)screwDiameter.my_k;
            this.fax_k = (double)screwDiameter.fax_k;
            this.rho_a1 = (double)screwDiameter.rho_a1;
            this.f_head_k = (double)screwDiameter.fhead_k;
            this.rho_a2 = (double)screwDiameter.rho_a2;
            this.f_tens_k = (double)screwDiameter.ftens_k;
            this.f_tor_k = (double)screwDiameter.ftor_k;
            this.r_tor_k = (double)screwDiameter.rtor_k;
            this.rho_a3 = (double)screwDiameter.rho_a3;
        }
    }

    /// <summary>
    /// Output settings for the report: version strings, debug flag, file name, report type and the
    /// folders for output and resources.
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

        public PdfInfo(Base projectData, bool isDebug)
        {
            // Strings start as empty rather than null, so a reader can join or print them without
            // null checks.
            this.programVersion = "";
            this.datafileVersion = "";
            this.fileName = "";
            this.reportType = "";
            this.companyName = "";
            this.debug = isDebug;
            // The report output folder is the same directory that Helper exposes as
            // unpackDirectory.
            this.reportPath = Helper.Helper.unpackDirectory;
            // Plain string concatenation, so no separator is added between the directory and the
            // subfolder name.
            this.resourcesPath = Helper.Helper.unpackDirectory + "pdfreport\\";
        }
    }

    /// <summary>
    /// Project header block: four note strings copied directly from the project notes.
    /// </summary>
    public class PdfProjectInfo
    {
        public string projectName;
        public string referenceCode;
        public string designOffice;
        public string personInCharge;

        public PdfProjectInfo(Base projectData)
        {
            // designPersonInCharge is stored under the shorter name personInCharge.
            this.projectName = projectData.projectNote.projectName;
            this.referenceCode = projectData.projectNote.referenceCode;
            this.designOffice = projectData.projectNote.designOffice;
            this.personInCharge = projectData.projectNote.designPersonInCharge;
        }
    }

    /// <summary>
    /// Connection layout and options: members, flags and fastener counts and spacings.
    /// </summary>
    public class PdfStructure
    {
        /// <summary>
        /// Left false unless the connection type is DOUBLE.
        /// </summary>
        public bool doubleConnection;
        public bool ropeEffect;
        public bool predrill;
        public bool washer;
        public PdfMember member1;
        public PdfMember member2;
        /// <summary>
        /// Stays null for a single connection; for a double connection it refers to the same object
        /// as member1.
        /// </summary>
        public PdfMember member3;
        /// <summary>
        /// Fastener counts in the parallel and perpendicular directions; nftot is their product.
        /// </summary>
        public int npar;
        public int nper;
        public int nftot;
        public double spar;
        public double sper;

        public PdfStructure(Base projectData)
        {
            this.ropeEffect = projectData.ropeEffect;
            // The main member becomes member1 and the second member becomes member2; the same
            // order is used by PdfEdges and the capacity sections.
            this.member1 = new PdfMember(projectData.projectArea.mainMember);
            this.member2 = new PdfMember(projectData.projectArea.secondMember);
            this.predrill = projectData.fastener.predrill;
            this.washer = projectData.fastener.washer;

            // Compared with Equals here, while Pdf compares the connection type with ==.
            if (projectData.connectionType.Equals(ConnectionType.DOUBLE))
            {
                this.doubleConnection = true;
                // Assigns the same reference, not a new PdfMember, so member3 shows the main
                // member's data.
                this.member3 = this.member1;
            }

            this.npar = projectData.projectArea.npar;
            this.nper = projectData.projectArea.nper;
            // Total fasteners is the grid product; for example 3 parallel by 4 perpendicular gives
            // 12, and a zero in either count gives 0.
            this.nftot = this.npar * this.nper;
            this.spar = projectData.projectArea.spar;
            this.sper = projectData.projectArea.sper;
        }
    }

    /// <summary>
    /// Member data for the report: dimensions, load angle, material name and characteristic
    /// density.
    /// </summary>
    public class PdfMember
    {
        public double height;
        public double width;
        public double alpha;
        public string materialName;
        public double rhok;

        public PdfMember(WoodMember woodMember)
        {
            // Values are copied as given by WoodMember, with no unit conversion.
            this.height = woodMember.height;
            this.width = woodMember.width;
            // The load angle of the wood member is stored as alpha.
            this.alpha = woodMember.loadAngle;
            this.materialName = woodMember.material.name;
            // rhok is the material's rho_k value, read through the member's material object.
            this.rhok = woodMember.material.rho_k;
        }
    }

    /// <summary>
    /// Loads section: characteristic loads, partial factors, material factor, service class and
    /// duration.
    /// </summary>
    public class PdfLoads
    {
        public double F_gk;
        public double F_qk;
        public double gammaMaterial;
        public double gamma_g;
        public double gamma_q;
        public int serviceClass;
        public string loadDuration;

        public PdfLoads(Base projectData)
        {
            // F_gk and F_qk are the permanent and variable loads exactly as stored in the project.
            this.F_gk = projectData.loads.permanentLoad;
            this.F_qk = projectData.loads.variableLoad;
            this.gamma_g = projectData.loads.partialSafetyFactors.yg;
            this.gamma_q = projectData.loads.partialSafetyFactors.yq;
            // The material factor comes from GammaMc1 in the gamma factor set.
            this.gammaMaterial = projectData.loads.gammaFactors.GammaMc1;
            this.serviceClass = projectData.loads.serviceClass;
            // Stored as the enum member name, for example "MEDIUM_TERM"; the translated text is
            // set separately in SetTranslationsInPdf.
            this.loadDuration = projectData.loads.duration.ToString();
        }


    }

    /// <summary>
    /// Edge and spacing check data for both members, taken directly from the geometry result
    /// objects.
    /// </summary>
    public class PdfEdges
    {
        public CalcEdge edgeMember1;
        public SpacingVerification spacingVerificationMember1;
        public EdgeVerification edge3verificationMember1;
        public EdgeVerification edge4verificationMember1;
        public CalcEdge edgeMember2;
        public SpacingVerification spacingVerificationMember2;
        public EdgeVerification edge3verificationMember2;
        public EdgeVerification edge4verificationMember2;

        public PdfEdges(CalcGeometryData geometryData)
        {
            // For each member the edge data, spacing check and the edge3 and edge4 checks are read
            // from that member's geometry entry.
            this.edgeMember1 = geometryData.member1.edge;
            this.spacingVerificationMember1 = geometryData.member1.edgeVerification.spacing;
            this.edge3verificationMember1 = geometryData.member1.edgeVerification.edge3;
            this.edge4verificationMember1 = geometryData.member1.edgeVerification.edge4;

            this.edgeMember2 = geometryData.member2.edge;
            this.spacingVerificationMember2 = geometryData.member2.edgeVerification.spacing;
            this.edge3verificationMember2 = geometryData.member2.edgeVerification.edge3;
            this.edge4verificationMember2 = geometryData.member2.edgeVerification.edge4;
        }
    }

    /// <summary>
    /// Capacity section: ratios, axial and lateral capacities, splitting capacities and design
    /// values.
    /// </summary>
    public class PdfCapacities
    {
        public double thicknessRatio;
        public double betaRatio;

        public PdfAxialBearingCapacity axialCapacity;

        public PdfLateralBearingCapacityParallel lateralCapacityParallel;
        public PdfLateralBearingCapacityAngle lateralCapacityAngle;

        public double splittingCapacity;
        public ConnectionSplittingCapacity splittingCapacityMember1;
        public ConnectionSplittingCapacity splittingCapacityMember2;

        public PdfDesignValues designValues;

        /// <summary>
        /// The doubleConnection flag decides which lateral result types the nested constructors
        /// expect.
        /// </summary>
        public PdfCapacities(ResultData resultData, CalcGeometryData geometryData, bool doubleConnection)
        {
            // Ratio of the two thicknesses from the results, t2 over t1; for example t2 = 60 and
            // t1 = 40 gives 1.5.
            this.thicknessRatio = resultData.t2 / resultData.t1;
            this.betaRatio = resultData.betaRatio;

            // The axial section needs geometry data for the per-member psiefa values.
            this.axialCapacity = new PdfAxialBearingCapacity(resultData, geometryData);

            this.lateralCapacityParallel = new PdfLateralBearingCapacityParallel(resultData, geometryData, doubleConnection);
            // The angle section reads the connection-level lateral result from resultData, while
            // the parallel section reads per-member results.
            this.lateralCapacityAngle = new PdfLateralBearingCapacityAngle(resultData, doubleConnection);

            // The overall splitting value comes from fvrd90c; the per-member splitting objects are
            // taken from each result member.
            this.splittingCapacity = resultData.fvrd90c;
            this.splittingCapacityMember1 = resultData.resultMember1.splittingCapacity;
            this.splittingCapacityMember2 = resultData.resultMember2.splittingCapacity;

            // Design values combine the design load from geometry with the design capacity and
            // utilization factor from the results.
            this.designValues = new PdfDesignValues(resultData, geometryData);
        }
    }

    /// <summary>
    /// Connection-level axial values plus one PdfAxialCapacityMember per member.
    /// </summary>
    public class PdfAxialBearingCapacity
    {
        public double f_headrkef;
        public double f_axrkef;
        public double f_trkef;
        public double kd;

        public PdfAxialCapacityMember member1;
        public PdfAxialCapacityMember member2;

        public PdfAxialBearingCapacity(ResultData resultData, CalcGeometryData geometryData)
        {
            // Effective head pull-through, tensile and withdrawal capacities and the kd factor
            // come from the characteristic axial capacity result.
            this.f_headrkef = resultData.characteristicAxialCapacity.fheadrkef;
            this.f_trkef = resultData.characteristicAxialCapacity.ftrkef;
            this.f_axrkef = resultData.characteristicAxialCapacity.faxrkef;
            this.kd = resultData.characteristicAxialCapacity.kd;

            // true selects member 1 values and false selects member 2 values in the member
            // constructor.
            this.member1 = new PdfAxialCapacityMember(resultData, true, geometryData);
            this.member2 = new PdfAxialCapacityMember(resultData, false, geometryData);
        }
    }

    /// <summary>
    /// Per-member axial values: effective length, strengths, k_90, psi_efa and that member's
    /// effective withdrawal capacity.
    /// </summary>
    public class PdfAxialCapacityMember
    {
        public double lef;
        public double fh0k;
        public double fhik;
        public double fhead;
        public double k_90;
        public double psi_efa;
        public double f_axrkef;

        /// <summary>
        /// isMember1 picks both the result member and the geometry member, so each instance holds
        /// values from one member only.
        /// </summary>
        public PdfAxialCapacityMember(ResultData resultData, bool isMember1, CalcGeometryData geometryData)
        {
            if (isMember1)
            {
                this.lef = resultData.resultMember1.lef;
                this.fhik = resultData.resultMember1.strength.embedmentStrength.fh0k;
                this.fh0k = resultData.resultMember1.strength.withdrowallStrength.faxk;
                this.fhead = resultData.resultMember1.strength.headPullThrougthStrength.fheadk;
                this.k_90 = resultData.resultMember1.strength.embedmentStrength.k90;
                this.psi_efa = geometryData.member1.numberOfFastener.axiallyLoadedFasteners.psiefa;
                // Member 1 takes faxrkef1 and member 2 takes faxrkef2 from the same
                // connection-level axial result.
                this.f_axrkef = resultData.characteristicAxialCapacity.faxrkef1;
            }
            else
            {
                this.lef = resultData.resultMember2.lef;
                this.fh0k = resultData.resultMember2.strength.withdrowallStrength.faxk;
                this.fhik = resultData.resultMember2.strength.embedmentStrength.fh0k;
                this.fhead = resultData.resultMember2.strength.headPullThrougthStrength.fheadk;
                this.k_90 = resultData.resultMember2.strength.embedmentStrength.k90;
                this.psi_efa = geometryData.member2.numberOfFastener.axiallyLoadedFasteners.psiefa;
                this.f_axrkef = resultData.characteristicAxialCapacity.faxrkef2;
            }
        }
    }

    /// <summary>
    /// Per-member lateral values for the load parallel to grain, one object for each of the two
    /// members.
    /// </summary>
    public class PdfLateralBearingCapacityParallel
    {
        public PdfLateralBearingCapacityParallelMember member1;
        public PdfLateralBearingCapacityParallelMember member2;

        public PdfLateralBearingCapacityParallel(ResultData resultData, CalcGeometryData geometryData, bool doubleConnection)
        {
            // Geometry and result entries with the same member number are always paired.
            this.member1 = new PdfLateralBearingCapacityParallelMember(geometryData.member1, resultData.resultMember1, doubleConnection);
            this.member2 = new PdfLateralBearingCapacityParallelMember(geometryData.member2, resultData.resultMember2, doubleConnection);
        }
    }

    /// <summary>
    /// One member's lateral values: effective number factor, design factors, rope effect value,
    /// capacity and embedment strengths, plus the single or double case values.
    /// </summary>
    public class PdfLateralBearingCapacityParallelMember
    {
        public double psi_efla;
        public double k_mod;
        public double psi_d;
        public double re;
        public double f_vrk0;
        public double fha1k;
        public double fha2k;
        public double betaRatio;

        public PdfLateralCapacitySingle singleConnectionMember;
        public PdfLateralCapacityDouble doubleConnectionMember;

        public PdfLateralBearingCapacityParallelMember(CalcMember calcMember, ResultMember resultMember, bool doubleConnection)
        {
            // psiefla comes from the geometry data; the other values come from the result member.
            this.psi_efla = calcMember.numberOfFastener.laterallyLoadedFasteners.psiefla;
            this.k_mod = resultMember.lateralLoadBearingDesignFactors.kmodc;
            this.psi_d = resultMember.lateralLoadBearingDesignFactors.psid;
            // re and fvrk are read from the characteristic lateral capacity object before any
            // cast, so they exist for both connection types.
            this.re = resultMember.characteristicLateralLoadBearingCapacity.re;
            this.f_vrk0 = resultMember.characteristicLateralLoadBearingCapacity.fvrk;
            this.fha1k = resultMember.strength.embedmentStrength.fha1k;
            this.fha2k = resultMember.strength.embedmentStrength.fha2k;
            this.betaRatio = resultMember.strength.embedmentStrength.betaRatio;

            // Exactly one of the two case fields is set; the other stays null, so a reader must
            // check the connection type first.
            if (!doubleConnection)
            {
                // The cast requires the stored result to be the single connection type; if it is
                // another type, an InvalidCastException is thrown.
                this.singleConnectionMember = new PdfLateralCapacitySingle((CharacteristicLateralLoadBearingCapacitySingle)resultMember.characteristicLateralLoadBearingCapacity);
            }
            else
            {
                // The cast requires the stored result to be the double connection type; if it is
                // another type, an InvalidCastException is thrown.
                this.doubleConnectionMember = new PdfLateralCapacityDouble((CharacteristicLateralLoadBearingCapacityDouble)resultMember.characteristicLateralLoadBearingCapacity);
            }
        }
    }

    /// <summary>
    /// Connection-level lateral values for the load at an angle to grain, taken from resultData and
    /// not from the per-member results.
    /// </summary>
    public class PdfLateralBearingCapacityAngle
    {
        public PdfLateralCapacitySingle singleConnectionCapacity;
        public PdfLateralCapacityDouble doubleConnectionCapacity;
        public double rea;
        public double f_vrka;

        /// <summary>
        /// As in the per-member class, one case field is filled and the other stays null, depending
        /// on doubleConnection.
        /// </summary>
        public PdfLateralBearingCapacityAngle(ResultData resultData, bool doubleConnection)
        {
            if (!doubleConnection)
            {
                // The cast throws InvalidCastException if the stored object is not the single
                // connection result type.
                CharacteristicLateralLoadBearingCapacitySingle capacity = (CharacteristicLateralLoadBearingCapacitySingle)resultData.characteristicLateralLoadBearingCapacity;
                this.singleConnectionCapacity = new PdfLateralCapacitySingle(capacity);
            }
            else
            {
                CharacteristicLateralLoadBearingCapacityDouble capacity = (CharacteristicLateralLoadBearingCapacityDouble)resultData.characteristicLateralLoadBearingCapacity;
                this.doubleConnectionCapacity = new PdfLateralCapacityDouble(capacity);
            }
            // rea and f_vrka are read through the shared result property, so they are set
            // whichever case was taken.
            this.rea = resultData.characteristicLateralLoadBearingCapacity.re;
            this.f_vrka = resultData.characteristicLateralLoadBearingCapacity.fvrk;
        }
    }

    /// <summary>
    /// Six values of the single connection case, copied one to one from the result object.
    /// </summary>
    public class PdfLateralCapacitySingle
    {
        public double a1;
        public double b1;
        public double jhc1;
        public double jhd1;
        public double jhe1;
        public double jhf1;
        public PdfLateralCapacitySingle(CharacteristicLateralLoadBearingCapacitySingle capacity)
        {
            this.a1 = capacity.a1;
            this.b1 = capacity.b1;
            this.jhc1 = capacity.jhc1;
            this.jhd1 = capacity.jhd1;
            this.jhe1 = capacity.jhe1;
            this.jhf1 = capacity.jhf1;
        }
    }

    /// <summary>
    /// Four values of the double connection case, copied one to one from the result object.
    /// </summary>
    public class PdfLateralCapacityDouble
    {
        public double g2;
        public double h2;
        public double jhj2;
        public double jhk2;

        public PdfLateralCapacityDouble(CharacteristicLateralLoadBearingCapacityDouble capacity)
        {
            this.g2 = capacity.g2;
            this.h2 = capacity.h2;
            this.jhj2 = capacity.jhj2;
            this.jhk2 = capacity.jhk2;
        }
    }

    /// <summary>
    /// Final design check values for the report.
    /// </summary>
    public class PdfDesignValues
    {
        public double fvrdefc;
        public double f_sd;
        public double UF;

        public PdfDesignValues(ResultData resultData, CalcGeometryData geometryData)
        {
            // The effective design capacity comes from the results, while the design load is taken
            // from the geometry data.
            this.fvrdefc = resultData.fvrdefc;
            this.f_sd = geometryData.designLoad;
            // The utilization factor is copied as calculated and not derived here from the other
            // two values.
            this.UF = resultData.uf;
        }
    }

    /// <summary>
    /// Holds every translated label and value text for the report; all fields start null and
    /// SetTranslationsInPdf fills them, though some value fields depend on which branch matches.
    /// </summary>
    public class PdfTranslations
    {
        public string projectName;
        public string referenceCode;
        public string designOffice;
        public string personInCharge;
        public string structure;
        public string connectionType;
        public string connectionTypeValue;
        public string calculationType;
        public string calculationTypeValue;
        public string ropeEffect;
        public string member;
        public string thickness;
        public string width;
        public string angleToGrain;
        public string materialName;
        public string density;
        public string connectionLayout;
        public string numberOfParallelFasteners;
        public string numberOfPerpendicularFasteners;
        public string numberOfFasteners;
        public string spacingParallel;
        public string spacingPerpendicular;
        public string connectionNotes;
        public string predrilled;
        public string notPredrilled;
        public string screwData;
        public string geometricalData;
        public string screwType;
        public string screwDescription;
        public string approval;
        public string washerOption;
        public string active;
        public string notActive;
        public string material;
        public string materialValue;
        public string headType;
        public string headTypeValue;
        public string threadType;
        public string threadTypeValue;
        public string recessType;
        public string recessTypeValue;
        public string tipType;
        public string tipTypeValue;
        public string surfaceTreatment;
        public string surfaceTreatmentValue;
        public string productCode;
        public string diameter;
        public string innerThreadDiameter;
        public string headDiameter;
        public string length;
        public string threadedLength;
        public string mechanicalData;
        public string characteristicYieldMoment;
        public string characteristicWithdrawal;
        public string woodDensity;
        public string withdrawal;
        public string headPullThrough;
        public string head;
        public string tensileCapacity;
        public string torsionalStrength;
        public string torsionalResistance;
        public string torsional;
        public string effectiveDiameter;
        public string loads;
        public string permanentLoad;
        public string variableLoad;
        public string serviceClass;
        public string loadDuration;
        public string loadDurationValue;
        public string partialSafetyFactorsPerm;
        public string partialSafetyFactorsVar;
        public string partialSafetyFactor;
        public string loadCarryingCapacityFactor;
        public string edgeAndSpacing;
        public string verification;
        public string verified;
        public string unloadedEdge;
        public string loadedEdge;
        public string notes;
        public string minimumEndDistance;
        public string currentEdgeDisances;
        public string angleNotes;
        public string minimumProjectionsMember2;
        public string withdrawalResistance;
        public string headPullThroughParameter;
        public string thicknessRatio;
        public string betaRatio;
        public string loadBearingVerification;
        public string loadBearingVerificationIntro;
        public string axialBearingCapacity;
        public string penetrationLength;
        public string embedmentStrength;
        public string factor;
        public string effectiveNumberFactor;
        public string diameterModificationFactor;
        public string withdrawalCapacity;
        public string pullThroughCapacity;
        public string axialCapacity;
        public string axial;
        public string axialBearingCapacityPerScrew;
        public string johansenFormulas;
        public string lateralBearingCapacity;
        public string relevantParameters;
        public string differentCases;
        public string lateral;
        public string modificationFactor;
        public string designFactor;
        public string shearResistance;
        public string mode;
        public string ropeEffectContribute;
        public string lateralLoadCapacity;
        public string withAngleToGrain;
        public string consideredAngles;
        public string minimum;
        public string splittingCheck;
        public string splittingCapacity;
        public string designValues;
        public string lateralDesignCapacity;
        public string designLoad;
        public string utilizationFactor;
        public string connectionSplittingCapacity;
        public string connectionLateralDesignCapacity;
        public string connectionDesignLoad;
        public string connection;
        public string finalWarningError;
        public string finalWarningSuccess;
        public string result;
        public string importantNotice;
        public string importantNoticeText;
    }
}
