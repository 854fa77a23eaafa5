/*
 * Prepares the translated captions for an MRC calculation report. The constructor keeps the
 * project, product, layout, design actions and result, creates the report info and a PdfWords
 * holder, then fills that holder through SetTranslations. Each caption is looked up by key with
 * Helper.getWords in the language selected at that moment, and a few are chosen from the project's
 * MRC area and its load duration. Both the result and the project area must be the MRC types, or
 * the casts throw.
 */
using System;
using DORVADEX.CalcClasses;
using DORVADEX.Project;
using MRC.Calculate;
using CalculatorHelper;
using Helper;

namespace MRC.Pdf
{
    public class PdfMRC : DORVADEX.CalcClasses.Pdf
    {
        /// <summary>
        /// The project whose area and loads SetTranslations reads.
        /// </summary>
        public BaseDORVADEX projectData;
        public ProductDORVADEX product;
        public MRC.Calculate.ConnectionLayout layout;
        public MRC.Calculate.DesignActions designActions;
        public MRC.Calculate.ResultDataMRC result;
        /// <summary>
        /// A copy of res.verdict taken at construction. Later changes to the result do not update
        /// it.
        /// </summary>
        public int verdict;
        /// <summary>
        /// The captions SetTranslations fills. It stays empty until that call.
        /// </summary>
        public PdfWords pdfWords;

        public PdfMRC(BaseDORVADEX data, ProductDORVADEX prod, ResultData res, MRC.Calculate.ConnectionLayout layout, DesignActions designActions, bool isDebug)
        {
            projectData = data;
            product = prod;
            this.layout = layout;
            this.designActions = designActions;
            result = (ResultDataMRC)res;
            pdfInfo = new PdfInfo(projectData, isDebug);
            pdfWords = new PdfWords();
            verdict = res.verdict;

            // Called last, because it reads projectData, which is assigned first in this
            // constructor.
            SetTranslations();
        }

        /// <summary>
        /// This is public and reads the current language and project state each time. Calling it
        /// again after a language change or an area edit rewrites every caption it sets.
        /// </summary>
        public void SetTranslations()
        {
            // Throws when the project's area is not a ProjectAreaMRC; the three choices below
            // depend on it.
            ProjectAreaMRC area = (ProjectAreaMRC)projectData.projectArea;

            // getWords returns the word in the selected language, falls back to language 1, and
            // then falls back to the key text itself. The captions are therefore never null after
            // this call.
            pdfWords.projectName = Helper.Helper.getWords("0127");
            pdfWords.designOffice = Helper.Helper.getWords("0039");
            pdfWords.personInCharge = Helper.Helper.getWords("0040");
            pdfWords.referenceCode = Helper.Helper.getWords("0038");
            pdfWords.inputData = Helper.Helper.getWords("0007");
            pdfWords.calculationType = Helper.Helper.getWords("0129");
            pdfWords.calculation = Helper.Helper.getWords("0014");
            pdfWords.connectionType = Helper.Helper.getWords("0013");
            // SINGLE takes "929"; any other connection type takes "930".
            pdfWords.connection = area.connectionType.Equals(ConnectionType.SINGLE) ? Helper.Helper.getWords("929") : Helper.Helper.getWords("930");
            pdfWords.applicationType = Helper.Helper.getWords("663");
            // Only RELATIVE_ANGLE_90 takes "858"; every other application type takes "859".
            pdfWords.application = area.applicationType.Equals(ApplicationTypeMRC.RELATIVE_ANGLE_90) ? Helper.Helper.getWords("858") : Helper.Helper.getWords("859");
            // One of two words, chosen by the area's predrill flag.
            pdfWords.predrill = area.predrill ? Helper.Helper.getWords("0983") : Helper.Helper.getWords("0984");
            pdfWords.washer = Helper.Helper.getWords("0055");
            pdfWords.sketch = Helper.Helper.getWords("755");
            pdfWords.connectionLayout = Helper.Helper.getWords("0043");
            pdfWords.numberOfParallelScrews = Helper.Helper.getWords("877");
            pdfWords.spacingParallel = Helper.Helper.getWords("878");
            pdfWords.numberOfPerpendicularScrews = Helper.Helper.getWords("879");
            pdfWords.spacingPerpendicular = Helper.Helper.getWords("880");
            pdfWords.overlapLength = Helper.Helper.getWords("876");
            pdfWords.member = Helper.Helper.getWords("0059");
            pdfWords.width = Helper.Helper.getWords("0060");
            pdfWords.thickness = Helper.Helper.getWords("0080");
            pdfWords.materialGroup = Helper.Helper.getWords("856");
            pdfWords.materialCategory = Helper.Helper.getWords("0058");
            pdfWords.material = Helper.Helper.getWords("857");
            pdfWords.timberVolumetricMass = Helper.Helper.getWords("665");
            pdfWords.loads = Helper.Helper.getWords("0169");
            pdfWords.permanentLoads = Helper.Helper.getWords("0063");
            pdfWords.variableLoads = Helper.Helper.getWords("0064");
            pdfWords.serviceClass = Helper.Helper.getWords("0042");
            // This is the caption; the switch below picks the value shown beside it.
            pdfWords.loadsDuration = Helper.Helper.getWords("0026");

            // A duration outside these five cases leaves pdfWords.duration as it was, which is
            // null on a fresh holder.
            switch (projectData.loads.loadsDuration)
            {
                case LoadsDuration.PERMANENT: pdfWords.duration = Helper.Helper.getWords("0074"); break;
                case LoadsDuration.LONG_TERM: pdfWords.duration = Helper.Helper.getWords("0073"); break;
                case LoadsDuration.MEDIUM_TERM: pdfWords.duration = Helper.Helper.getWords("0072"); break;
                case LoadsDuration.SHORT_TERM: pdfWords.duration = Helper.Helper.getWords("0071"); break;
                case LoadsDuration.INSTANTANEOUS: pdfWords.duration = Helper.Helper.getWords("0070"); break;
            }

            pdfWords.loadsSafetyFactors = Helper.Helper.getWords("870");
            pdfWords.partialSafetyFactor = Helper.Helper.getWords("824");
            // Uses the same key "0074" as the PERMANENT duration, so both print the same word.
            pdfWords.permanent = Helper.Helper.getWords("0074");
            pdfWords.variable = Helper.Helper.getWords("825");
            pdfWords.materialSafetyFactor = Helper.Helper.getWords("776");
            pdfWords.designAction = Helper.Helper.getWords("736");
            pdfWords.designLoad = Helper.Helper.getWords("0017");
            pdfWords.typeOfScrew = Helper.Helper.getWords("0052");
            pdfWords.description = Helper.Helper.getWords("675");
            pdfWords.approval = Helper.Helper.getWords("0139");
            pdfWords.typeOfHead = Helper.Helper.getWords("676");
            pdfWords.productCode = Helper.Helper.getWords("0027");
            pdfWords.nominalDiameter = Helper.Helper.getWords("679");
            pdfWords.effectiveDiameter = Helper.Helper.getWords("968");
            pdfWords.headDiameter = Helper.Helper.getWords("0146");
            pdfWords.overallLength = Helper.Helper.getWords("680");
            pdfWords.threadedLength = Helper.Helper.getWords("0151");
            pdfWords.characteristicYieldMoment = Helper.Helper.getWords("0153");
            pdfWords.characteristicWithdrawal = Helper.Helper.getWords("0154");
            pdfWords.woodDensityWithdrawall = Helper.Helper.getWords("681");
            pdfWords.headPullThrough = Helper.Helper.getWords("682");
            pdfWords.woodDensityHead = Helper.Helper.getWords("683");
            pdfWords.tensileCapacity = Helper.Helper.getWords("0159");
            pdfWords.penetrationLength = Helper.Helper.getWords("0168");
            pdfWords.embedmentStrength = Helper.Helper.getWords("982");
            pdfWords.axialCapacity = Helper.Helper.getWords("0174");
            pdfWords.withdrawalCharacteristicResistance = Helper.Helper.getWords("794");
            pdfWords.headPullThroughCharacteristicCapacity = Helper.Helper.getWords("845");
            pdfWords.tensileCharacteristicCapacity = Helper.Helper.getWords("846");
            pdfWords.lateralCapacity = Helper.Helper.getWords("848");
            pdfWords.mode = Helper.Helper.getWords("0182");
            pdfWords.ropeEffectContribute = Helper.Helper.getWords("717");
            pdfWords.spacingAndEdgeDistances = Helper.Helper.getWords("853");
            pdfWords.spacing = Helper.Helper.getWords("854");
            pdfWords.edgeDistances = Helper.Helper.getWords("704");
            pdfWords.modificationFactor = Helper.Helper.getWords("0179");
            pdfWords.loadBearingVerification = Helper.Helper.getWords("0165");
            pdfWords.shearResistance = Helper.Helper.getWords("0181");
            pdfWords.splittingCheck = Helper.Helper.getWords("0015");
            pdfWords.splittingCapacity = Helper.Helper.getWords("0186");
            pdfWords.utilizationFactor = Helper.Helper.getWords("733");
            pdfWords.numberOfScrews = Helper.Helper.getWords("797");
            // Unlike the other keys, this one is not numeric. Key normalization leaves it as
            // "error", and it is printed unchanged when no word has that key.
            pdfWords.finalWarningError = Helper.Helper.getWords("error");
            pdfWords.finalWarningSuccess = Helper.Helper.getWords("1016");
            pdfWords.result = Helper.Helper.getWords("1015");
            pdfWords.importantNotice = Helper.Helper.getWords("1014");
            pdfWords.importantNoticeText = Helper.Helper.getWords("1013");
        }
    }

    /// <summary>
    /// A plain set of caption strings, filled by PdfMRC.SetTranslations. Each field is null until
    /// that call sets it.
    /// </summary>
    public class PdfWords
    {
        public string projectName;
        public string designOffice;
        public string personInCharge;
        public string referenceCode;
        public string inputData;
        public string calculationType;
        public string calculation;
        /// <summary>
        /// Several captions come in pairs: a label and its value. This label goes with connection,
        /// applicationType goes with application, and loadsDuration goes with duration.
        /// </summary>
        public string connectionType;
        public string connection;
        public string applicationType;
        public string application;
        public string predrill;
        public string washer;
        public string sketch;
        public string connectionLayout;
        public string numberOfParallelScrews;
        public string spacingParallel;
        public string numberOfPerpendicularScrews;
        public string spacingPerpendicular;
        public string overlapLength;
        public string member;
        public string width;
        public string thickness;
        public string materialGroup;
        public string materialCategory;
        public string material;
        public string timberVolumetricMass;
        public string loads;
        public string permanentLoads;
        public string variableLoads;
        public string serviceClass;
        public string loadsDuration;
        /// <summary>
        /// Set only by the load-duration switch. It can stay null when no case matches.
        /// </summary>
        public string duration;
        public string loadsSafetyFactors;
        public string partialSafetyFactor;
        /// <summary>
        /// The partial safety factor captions for permanent and variable loads.
        /// </summary>
        public string permanent;
        public string variable;
        public string materialSafetyFactor;
        public string designAction;
        public string designLoad;
        public string typeOfScrew;
        public string description;
        public string approval;
        public string typeOfHead;
        public string productCode;
        public string nominalDiameter;
        public string effectiveDiameter;
        public string headDiameter;
        public string overallLength;
        public string threadedLength;
        public string characteristicYieldMoment;
        public string characteristicWithdrawal;
        public string woodDensityWithdrawall;
        public string headPullThrough;
        public string woodDensityHead;
        public string tensileCapacity;
        public string penetrationLength;
        public string embedmentStrength;
        public string axialCapacity;
        public string withdrawalCharacteristicResistance;
        public string headPullThroughCharacteristicCapacity;
        public string tensileCharacteristicCapacity;
        public string lateralCapacity;
        public string mode;
        public string ropeEffectContribute;
        public string spacingAndEdgeDistances;
        public string spacing;
        public string edgeDistances;
        public string modificationFactor;
        public string loadBearingVerification;
        public string shearResistance;
        public string splittingCheck;
        public string splittingCapacity;
        public string utilizationFactor;
        public string numberOfScrews;
        /// <summary>
        /// Both final warnings are filled; the verdict decides which one a report shows.
        /// </summary>
        public string finalWarningError;
        public string finalWarningSuccess;
        public string result;
        public string importantNotice;
        public string importantNoticeText;
    }
}
