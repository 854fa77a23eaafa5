/*
 * Builds the inputs and translated labels for a PDF report of a screw-connection calculation. The
 * constructor stores the project, product, design factors, design loads and result, creates the
 * base class's pdfInfo from the project data, and then calls SetTranslations. SetTranslations
 * looks up each label by key through Helper.Helper.getWords and writes it into one PdfWords
 * instance. Some labels depend on project settings (calculation type, screw arrangement, rope
 * effect, predrill, load duration), so the project area must be a ProjectAreaSLS and its settings
 * must be filled in before construction.
 */
using System;
using DORVADEX.CalcClasses;
using DORVADEX.Project;
using SLS.Calculate;
using CalculatorHelper;
using Helper;

namespace SLS.Pdf
{
    /// <summary>
    /// Report source for the connection check. It inherits from the shared Pdf base class and adds
    /// the calculation inputs and a PdfWords label set that report-building code reads through
    /// these public fields.
    /// </summary>
    public class PdfSLS : DORVADEX.CalcClasses.Pdf
    {
        /// <summary>
        /// Project settings. SetTranslations reads its projectArea and loads to choose the
        /// conditional labels, and the constructor passes it to PdfInfo.
        /// </summary>
        public BaseDORVADEX projectData;
        public ProductDORVADEX product;
        public SLS.Calculate.DesignFactors designFactors;
        public SLS.Calculate.DesignLoads designLoads;
        /// <summary>
        /// The result already cast to ResultDataSLS, so callers can reach the SLS-specific result
        /// values without casting again.
        /// </summary>
        public SLS.Calculate.ResultDataSLS result;
        /// <summary>
        /// Copy of res.verdict taken at construction. Because it is an int value, a later change to
        /// res.verdict is not reflected here.
        /// </summary>
        public int verdict;
        /// <summary>
        /// Label strings for the report, all filled by SetTranslations.
        /// </summary>
        public PdfWords pdfWords;

        /// <summary>
        /// res is typed as the general ResultData but must be a ResultDataSLS at runtime. isDebug
        /// is only forwarded to PdfInfo.
        /// </summary>
        public PdfSLS(BaseDORVADEX data, ProductDORVADEX prod, ResultData res, DesignFactors designFactors, DesignLoads designLoads, bool isDebug)
        {
            projectData = data;
            product = prod;
            this.designFactors = designFactors;
            this.designLoads = designLoads;
            // This explicit cast throws InvalidCastException if res is some other ResultData
            // subtype, so construction fails before any labels are built.
            result = (ResultDataSLS)res;
            // pdfInfo is not declared in this class, so it is the base Pdf member. It is built
            // from the same project data stored just above.
            pdfInfo = new PdfInfo(projectData, isDebug);
            pdfWords = new PdfWords();
            // verdict is read from res, the same object just cast into result.
            verdict = res.verdict;

            // Must come last. SetTranslations dereferences projectData and pdfWords, which would
            // still be null if this call were moved above those assignments.
            SetTranslations();
        }

        /// <summary>
        /// Overwrites every label it sets each time it runs, so calling it again re-reads each key
        /// from getWords. Each call is a separate lookup. Keys appear both with a leading zero,
        /// such as "0127", and without one, such as "819", and they are passed exactly as written.
        /// </summary>
        public void SetTranslations()
        {
            pdfWords.projectName = Helper.Helper.getWords("0127");
            pdfWords.designOffice = Helper.Helper.getWords("0039");
            pdfWords.personInCharge = Helper.Helper.getWords("0040");
            pdfWords.referenceCode = Helper.Helper.getWords("0038");
            pdfWords.inputData = Helper.Helper.getWords("0007");
            pdfWords.mainAndSecondaryBeam = Helper.Helper.getWords("819");
            pdfWords.calculationType = Helper.Helper.getWords("0129");

            // Only CalculationType.DESIGN selects key "864". Every other calculation type falls
            // through to "865".
            if (projectData.projectArea.calculationType.Equals(CalculationType.DESIGN))
            {
                pdfWords.calculation = Helper.Helper.getWords("864");
            }
            else
            {
                pdfWords.calculation = Helper.Helper.getWords("865");
            }

            pdfWords.screwArrangement = Helper.Helper.getWords("805");

            // Casts projectArea to ProjectAreaSLS, which throws if the project area is another
            // subtype. Only CROSSED_SCREW_PAIR takes the first branch. Any other arrangement uses
            // key "867".
            if (((ProjectAreaSLS)projectData.projectArea).screwArrangement.Equals(ScrewArrangement.CROSSED_SCREW_PAIR))
            {
                pdfWords.arrangement = Helper.Helper.getWords("865");
            }
            else
            {
                pdfWords.arrangement = Helper.Helper.getWords("867");
            }

            // A true ropeEffect flag selects key "0130" and false selects "0131". The same cast
            // requirement applies as for the screw arrangement.
            pdfWords.ropeEffect = ((ProjectAreaSLS)projectData.projectArea).ropeEffect ? Helper.Helper.getWords("0130") : Helper.Helper.getWords("0131");
            // predrill is read from the base project area, so no cast is needed here. true maps to
            // "0983" and false to "0984".
            pdfWords.predrill = projectData.projectArea.predrill ? Helper.Helper.getWords("0983") : Helper.Helper.getWords("0984");
            pdfWords.mainBeam = Helper.Helper.getWords("820");
            pdfWords.secondaryBeam = Helper.Helper.getWords("821");
            pdfWords.sketch = Helper.Helper.getWords("755");
            pdfWords.height = Helper.Helper.getWords("0061");
            pdfWords._base = Helper.Helper.getWords("0060");
            pdfWords.wood = Helper.Helper.getWords("0931");
            pdfWords.material = Helper.Helper.getWords("0062");
            pdfWords.timberVolumetricMass = Helper.Helper.getWords("665");
            pdfWords.loads = Helper.Helper.getWords("0169");
            pdfWords.permanentLoads = Helper.Helper.getWords("0063");
            pdfWords.variableLoads = Helper.Helper.getWords("0064");
            pdfWords.serviceClass = Helper.Helper.getWords("0042");
            // This is the heading label. The matching value label goes into pdfWords.duration
            // through the switch below.
            pdfWords.loadsDuration = Helper.Helper.getWords("0026");

            // Five durations are mapped, each to its own key. There is no default branch, so a
            // duration outside these five leaves pdfWords.duration at its prior value, which is
            // null on a fresh instance.
            switch (projectData.loads.loadsDuration)
            {
                // For a PERMANENT duration the value comes from key "0074", the same key assigned
                // to pdfWords.permanent further down, so both labels show identical text.
                case LoadsDuration.PERMANENT: pdfWords.duration = Helper.Helper.getWords("0074"); break;
                case LoadsDuration.LONG_TERM: pdfWords.duration = Helper.Helper.getWords("0073"); break;
                case LoadsDuration.MEDIUM_TERM: pdfWords.duration = Helper.Helper.getWords("0072"); break;
                case LoadsDuration.SHORT_TERM: pdfWords.duration = Helper.Helper.getWords("0071"); break;
                case LoadsDuration.INSTANTANEOUS: pdfWords.duration = Helper.Helper.getWords("0070"); break;
            }

            pdfWords.loadsSafetyFactors = Helper.Helper.getWords("870");
            pdfWords.partialSafetyFactor = Helper.Helper.getWords("824");
            // Label for the permanent column of the partial safety factor table. It reuses key
            // "0074" from the PERMANENT duration case above.
            pdfWords.permanent = Helper.Helper.getWords("0074");
            pdfWords.variable = Helper.Helper.getWords("825");
            // From here on, labels are grouped roughly in report order: shear verification,
            // slanted screw properties, axial and lateral capacity, spacing, buckling and the
            // final verdict texts.
            pdfWords.verificationOfShearResistance = Helper.Helper.getWords("826");
            pdfWords.shearVerification = Helper.Helper.getWords("762");
            pdfWords.shearVerificationIntro = Helper.Helper.getWords("763");
            pdfWords.designAction = Helper.Helper.getWords("736");
            pdfWords.utilizationFactor = Helper.Helper.getWords("733");
            // There are three utilization labels: combined, axial and shear. They come from
            // consecutive keys "1020" to "1022".
            pdfWords.utilizationFactorCombined = Helper.Helper.getWords("1020");
            pdfWords.utilizationFactorAxial = Helper.Helper.getWords("1021");
            pdfWords.utilizationFactorShear = Helper.Helper.getWords("1022");
            pdfWords.designLoad = Helper.Helper.getWords("0017");
            pdfWords.effectiveWidth = Helper.Helper.getWords("769");
            pdfWords.effectiveHeight = Helper.Helper.getWords("790");
            pdfWords.stitchedByScrew = Helper.Helper.getWords("827");
            pdfWords.designShearStress = Helper.Helper.getWords("739");
            pdfWords.designResistance = Helper.Helper.getWords("740");
            pdfWords.kvFactor = Helper.Helper.getWords("771");
            pdfWords.knFactor = Helper.Helper.getWords("772");
            pdfWords.alphaFactor = Helper.Helper.getWords("828");
            pdfWords.xLength = Helper.Helper.getWords("775");
            pdfWords.modificationFactor = Helper.Helper.getWords("0179");
            pdfWords.materialSafetyFactor = Helper.Helper.getWords("776");
            pdfWords.characteristicShearResistance = Helper.Helper.getWords("777");
            pdfWords.designShearResistance = Helper.Helper.getWords("778");
            pdfWords.notchedSection = Helper.Helper.getWords("829");
            // Formula caption for the design shear resistance, separate from the plain label
            // designShearResistance set two lines earlier.
            pdfWords.designShearResistanceFormula = Helper.Helper.getWords("1019");
            pdfWords.slantedScrews = Helper.Helper.getWords("830");
            pdfWords.typeOfScrew = Helper.Helper.getWords("0052");
            pdfWords.description = Helper.Helper.getWords("675");
            pdfWords.approval = Helper.Helper.getWords("0139");
            pdfWords.typeOfHead = Helper.Helper.getWords("676");
            pdfWords.typeOfRecess = Helper.Helper.getWords("677");
            pdfWords.typeOfTip = Helper.Helper.getWords("678");
            pdfWords.surfaceTreatment = Helper.Helper.getWords("0144");
            pdfWords.productCode = Helper.Helper.getWords("0027");
            pdfWords.nominalDiameter = Helper.Helper.getWords("679");
            pdfWords.innerThreadDiameter = Helper.Helper.getWords("0145");
            pdfWords.headDiameter = Helper.Helper.getWords("0146");
            pdfWords.overallLength = Helper.Helper.getWords("680");
            pdfWords.threadedLength = Helper.Helper.getWords("0151");
            pdfWords.characteristicYieldMoment = Helper.Helper.getWords("0153");
            pdfWords.characteristicWithdrawal = Helper.Helper.getWords("0154");
            // The field name woodDensityWithdrawall is spelled with a double l and must be
            // referenced with that exact spelling.
            pdfWords.woodDensityWithdrawall = Helper.Helper.getWords("681");
            pdfWords.headPullThrough = Helper.Helper.getWords("682");
            pdfWords.woodDensityHead = Helper.Helper.getWords("683");
            pdfWords.tensileCapacity = Helper.Helper.getWords("0159");
            pdfWords.torsionalStrength = Helper.Helper.getWords("0160");
            pdfWords.torsionalResistance = Helper.Helper.getWords("0161");
            pdfWords.woodDensityTorsional = Helper.Helper.getWords("684");
            pdfWords.designOfSlantedScrews = Helper.Helper.getWords("831");
            pdfWords.requiredNumberOfSlantedScrews = Helper.Helper.getWords("832");
            pdfWords.requiredNumberOfSlantedScrewsIntro = Helper.Helper.getWords("833");
            pdfWords.designLateralForce = Helper.Helper.getWords("834");
            pdfWords.designAxialForce = Helper.Helper.getWords("835");
            pdfWords.connectionGeometry = Helper.Helper.getWords("836");
            pdfWords.insertionAngle = Helper.Helper.getWords("837");
            pdfWords.installationDistance = Helper.Helper.getWords("838");
            pdfWords.lengthOfTheThreadedPart = Helper.Helper.getWords("839");
            pdfWords.headSide = Helper.Helper.getWords("840");
            pdfWords.pointSide = Helper.Helper.getWords("841");
            pdfWords.penetrationLength = Helper.Helper.getWords("0168");
            pdfWords.axialCapacity = Helper.Helper.getWords("0174");
            pdfWords.withdrawalParameter = Helper.Helper.getWords("792");
            pdfWords.headPullThroughStrength = Helper.Helper.getWords("842");
            pdfWords.efficiencyFactor = Helper.Helper.getWords("843");
            pdfWords.groupResistanceRedFactor = Helper.Helper.getWords("844");
            pdfWords.withdrawalCharacteristicResistance = Helper.Helper.getWords("794");
            pdfWords.headPullThroughCharacteristicCapacity = Helper.Helper.getWords("845");
            pdfWords.tensileCharacteristicCapacity = Helper.Helper.getWords("846");
            pdfWords.designAxialCapacity = Helper.Helper.getWords("847");
            pdfWords.lateralCapacity = Helper.Helper.getWords("848");
            pdfWords.embedmentStrength = Helper.Helper.getWords("982");
            pdfWords.shearResistance = Helper.Helper.getWords("0181");
            pdfWords.mode = Helper.Helper.getWords("0182");
            pdfWords.ropeEffectContribute = Helper.Helper.getWords("717");
            pdfWords.designLateralCapacity = Helper.Helper.getWords("849");
            pdfWords.designNumberOfSlantedScrews = Helper.Helper.getWords("850");
            pdfWords.numberOfScrews = Helper.Helper.getWords("797");
            pdfWords.connectionResistance = Helper.Helper.getWords("709");
            pdfWords.axiallyLoadedScrews = Helper.Helper.getWords("851");
            pdfWords.laterallyLoadedScrews = Helper.Helper.getWords("852");
            pdfWords.spacingAndEdgeDistances = Helper.Helper.getWords("853");
            pdfWords.spacing = Helper.Helper.getWords("854");
            pdfWords.edgeDistances = Helper.Helper.getWords("704");
            pdfWords.kcFactor = Helper.Helper.getWords("812");
            pdfWords.characteristicYieldLoad = Helper.Helper.getWords("813");
            pdfWords.characteristicBucklingLoad = Helper.Helper.getWords("815");
            pdfWords.numberOfScrewPairs = Helper.Helper.getWords("855");
            // Extra text for the rope effect, distinct from the rope effect yes/no value and from
            // ropeEffectContribute.
            pdfWords.ropeEffectAddendum = Helper.Helper.getWords("1023");
            pdfWords.buckling = Helper.Helper.getWords("811");
            pdfWords.instabilityLoad = Helper.Helper.getWords("1010");
            pdfWords.instabilityLength = Helper.Helper.getWords("1009");
            pdfWords.nonDimensionalSlenderness = Helper.Helper.getWords("1012");
            pdfWords.instabilityKFactor = Helper.Helper.getWords("1011");
            // The only key here that is a word rather than a number. It supplies the final warning
            // shown for a failing result, while finalWarningSuccess comes from "1016".
            pdfWords.finalWarningError = Helper.Helper.getWords("error");
            pdfWords.finalWarningSuccess = Helper.Helper.getWords("1016");
            pdfWords.result = Helper.Helper.getWords("1015");
            pdfWords.importantNotice = Helper.Helper.getWords("1014");
            // importantNotice is the heading and importantNoticeText is its body, so both are set
            // together.
            pdfWords.importantNoticeText = Helper.Helper.getWords("1013");
        }
    }

    /// <summary>
    /// Plain container for the translated report labels, one public string per label. It has no
    /// logic of its own. Each field stays null until PdfSLS.SetTranslations assigns it.
    /// </summary>
    public class PdfWords
    {
        public string projectName;
        public string referenceCode;
        public string designOffice;
        public string personInCharge;
        public string inputData;
        public string mainAndSecondaryBeam;
        public string calculationType;
        /// <summary>
        /// Holds the translated calculation type chosen from the project's CalculationType.
        /// calculationType holds the heading for that row.
        /// </summary>
        public string calculation;
        public string screwArrangement;
        /// <summary>
        /// Holds the translated screw arrangement value. screwArrangement holds its heading.
        /// </summary>
        public string arrangement;
        public string mainBeam;
        public string secondaryBeam;
        public string sketch;
        /// <summary>
        /// Holds the translated yes/no text for predrilling, not a boolean.
        /// </summary>
        public string predrill;
        /// <summary>
        /// Holds the translated yes/no text for the rope effect, not a boolean.
        /// </summary>
        public string ropeEffect;
        public string height;
        /// <summary>
        /// Prefixed with an underscore because base is a reserved C# keyword and cannot be used as
        /// a plain field name.
        /// </summary>
        public string _base;
        public string wood;
        public string material;
        public string timberVolumetricMass;
        public string loads;
        public string permanentLoads;
        public string variableLoads;
        public string serviceClass;
        /// <summary>
        /// Heading for the load duration row. The translated duration value itself is held in
        /// duration.
        /// </summary>
        public string loadsDuration;
        /// <summary>
        /// Only field whose assignment depends on a switch, so it can remain null for an unmapped
        /// LoadsDuration.
        /// </summary>
        public string duration;
        public string loadsSafetyFactors;
        public string partialSafetyFactor;
        /// <summary>
        /// Same text as duration when the load duration is PERMANENT, because both come from key
        /// "0074".
        /// </summary>
        public string permanent;
        public string variable;
        public string verificationOfShearResistance;
        public string shearVerification;
        public string shearVerificationIntro;
        public string designAction;
        public string utilizationFactor;
        public string utilizationFactorCombined;
        public string utilizationFactorAxial;
        public string utilizationFactorShear;
        public string designLoad;
        public string effectiveWidth;
        public string effectiveHeight;
        public string stitchedByScrew;
        public string designShearStress;
        public string designResistance;
        public string kvFactor;
        public string knFactor;
        public string alphaFactor;
        public string xLength;
        public string modificationFactor;
        public string materialSafetyFactor;
        public string characteristicShearResistance;
        public string designShearResistance;
        public string notchedSection;
        public string designShearResistanceFormula;
        public string slantedScrews;
        public string typeOfScrew;
        public string description;
        public string approval;
        public string typeOfHead;
        public string typeOfRecess;
        public string typeOfTip;
        public string surfaceTreatment;
        public string productCode;
        public string nominalDiameter;
        public string innerThreadDiameter;
        public string headDiameter;
        public string overallLength;
        public string threadedLength;
        public string characteristicYieldMoment;
        public string characteristicWithdrawal;
        public string woodDensityWithdrawall;
        public string headPullThrough;
        public string woodDensityHead;
        public string tensileCapacity;
        public string torsionalStrength;
        public string torsionalResistance;
        public string woodDensityTorsional;
        public string designOfSlantedScrews;
        public string requiredNumberOfSlantedScrews;
        public string requiredNumberOfSlantedScrewsIntro;
        public string designLateralForce;
        public string designAxialForce;
        public string connectionGeometry;
        public string insertionAngle;
        public string installationDistance;
        public string lengthOfTheThreadedPart;
        public string headSide;
        public string pointSide;
        public string penetrationLength;
        public string axialCapacity;
        public string withdrawalParameter;
        public string headPullThroughStrength;
        public string efficiencyFactor;
        public string groupResistanceRedFactor;
        public string withdrawalCharacteristicResistance;
        public string headPullThroughCharacteristicCapacity;
        public string tensileCharacteristicCapacity;
        public string designAxialCapacity;
        public string lateralCapacity;
        public string embedmentStrength;
        public string shearResistance;
        public string mode;
        public string ropeEffectContribute;
        public string designLateralCapacity;
        public string designNumberOfSlantedScrews;
        public string numberOfScrews;
        public string connectionResistance;
        public string axiallyLoadedScrews;
        public string laterallyLoadedScrews;
        public string spacingAndEdgeDistances;
        public string spacing;
        public string edgeDistances;
        public string kcFactor;
        public string characteristicYieldLoad;
        public string characteristicBucklingLoad;
        public string numberOfScrewPairs;
        public string ropeEffectAddendum;
        public string buckling;
        public string instabilityLength;
        public string instabilityLoad;
        public string nonDimensionalSlenderness;
        public string instabilityKFactor;
        /// <summary>
        /// Closing message for a failing result, loaded from the key "error". Report code selects
        /// between it and finalWarningSuccess.
        /// </summary>
        public string finalWarningError;
        public string finalWarningSuccess;
        /// <summary>
        /// Label for the overall result. The pass or fail outcome itself is held in PdfSLS.verdict.
        /// </summary>
        public string result;
        public string importantNotice;
        public string importantNoticeText;
    }
}
