using System;
using DORVADEX.CalcClasses;
using DORVADEX.Project;
using RES.Calculate;
using CalculatorHelper;
using Helper;

namespace RES.Pdf
{
    public class PdfRES : DORVADEX.CalcClasses.Pdf
    {
        public BaseDORVADEX projectData;
        public ProductDORVADEX product;
        public RES.Calculate.BeamCalculation beamCalculation;
        public RES.Calculate.ResultDataRES result;
        public int verdict;
        public PdfWords pdfWords;

        public PdfRES(BaseDORVADEX data, ProductDORVADEX prod, ResultData res, BeamCalculation beamCalculation, bool isDebug)
        {
            projectData = data;
            product = prod;
            this.beamCalculation = beamCalculation;
            result = (ResultDataRES)res;
            pdfInfo = new PdfInfo(projectData, isDebug);
            pdfWords = new PdfWords();
            verdict = res.verdict;

            SetTranslations();
        }

        public void SetTranslations()
        {
            ProjectAreaRES area = (ProjectAreaRES)projectData.projectArea;

            pdfWords.projectName = Helper.Helper.getWords("0127");
            pdfWords.designOffice = Helper.Helper.getWords("0039");
            pdfWords.personInCharge = Helper.Helper.getWords("0040");
            pdfWords.referenceCode = Helper.Helper.getWords("0038");
            pdfWords.inputData = Helper.Helper.getWords("0007");
            pdfWords.calculationType = Helper.Helper.getWords("0129");
            pdfWords.calculation = Helper.Helper.getWords("864");
            pdfWords.applicationType = Helper.Helper.getWords("663");
            pdfWords.application = area.applicationType.Equals(ApplicationTypeRES.NOTCHED_BEAM) ? Helper.Helper.getWords("860") : Helper.Helper.getWords("861");
            pdfWords.predrill = area.predrill ? Helper.Helper.getWords("0983") : Helper.Helper.getWords("0984");
            pdfWords.sketch = Helper.Helper.getWords("755");
            pdfWords.member = Helper.Helper.getWords("0059");
            pdfWords._base = Helper.Helper.getWords("0193");
            pdfWords.height = Helper.Helper.getWords("0061");
            pdfWords.notchDepthOrLoadSpan = area.applicationType.Equals(ApplicationTypeRES.NOTCHED_BEAM) ? Helper.Helper.getWords("0866") : Helper.Helper.getWords("0760");
            pdfWords.overhangLength = Helper.Helper.getWords("759");
            pdfWords.materialCategory = Helper.Helper.getWords("0058");
            pdfWords.material = Helper.Helper.getWords("857");
            pdfWords.timberVolumetricMass = Helper.Helper.getWords("665");
            pdfWords.support = Helper.Helper.getWords("757");
            pdfWords.supportType = Helper.Helper.getWords("754");
            pdfWords.supportTypeValue = area.support.type.Equals(SupportType.END_SUPPORT) ? Helper.Helper.getWords("862") : Helper.Helper.getWords("863");
            pdfWords.length = Helper.Helper.getWords("0203");
            pdfWords.loads = Helper.Helper.getWords("0169");
            pdfWords.permanentLoads = Helper.Helper.getWords("0063");
            pdfWords.variableLoads = Helper.Helper.getWords("0064");
            pdfWords.serviceClass = Helper.Helper.getWords("0042");
            pdfWords.loadsDuration = Helper.Helper.getWords("0026");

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
            pdfWords.permanent = Helper.Helper.getWords("0074");
            pdfWords.variable = Helper.Helper.getWords("825");
            pdfWords.materialSafetyFactor = Helper.Helper.getWords("776");
            pdfWords.shearVerification = Helper.Helper.getWords("762");
            pdfWords.shearVerificationIntro = Helper.Helper.getWords("763");
            pdfWords.designAction = Helper.Helper.getWords("736");
            pdfWords.designLoad = Helper.Helper.getWords("0017");
            pdfWords.effectiveHeight = Helper.Helper.getWords("790");
            pdfWords.designShearStress = Helper.Helper.getWords("739");
            pdfWords.designResistance = Helper.Helper.getWords("740");
            pdfWords.kvFactor = Helper.Helper.getWords("771");
            pdfWords.knFactor = Helper.Helper.getWords("772");
            pdfWords.alphaFactor = Helper.Helper.getWords("828");
            pdfWords.xLength = Helper.Helper.getWords("775");
            pdfWords.modificationFactor = Helper.Helper.getWords("0179");
            pdfWords.characteristicShearResistance = Helper.Helper.getWords("777");
            pdfWords.designShearResistance = Helper.Helper.getWords("778");
            pdfWords.notchedSection = Helper.Helper.getWords("829");
            pdfWords.utilizationFactor = Helper.Helper.getWords("733");
            pdfWords.typeOfScrew = Helper.Helper.getWords("0052");
            pdfWords.description = Helper.Helper.getWords("675");
            pdfWords.approval = Helper.Helper.getWords("0139");
            pdfWords.productCode = Helper.Helper.getWords("0027");
            pdfWords.nominalDiameter = Helper.Helper.getWords("679");
            pdfWords.innerThreadDiameter = Helper.Helper.getWords("0145");
            pdfWords.overallLength = Helper.Helper.getWords("680");
            pdfWords.threadedLength = Helper.Helper.getWords("0151");
            pdfWords.characteristicWithdrawal = Helper.Helper.getWords("0154");
            pdfWords.woodDensityWithdrawall = Helper.Helper.getWords("681");
            pdfWords.tensileCapacity = Helper.Helper.getWords("0159");
            pdfWords.penetrationLength = Helper.Helper.getWords("0168");
            pdfWords.withdrawalParameter = Helper.Helper.getWords("792");
            pdfWords.withdrawalCharacteristicResistance = Helper.Helper.getWords("794");
            pdfWords.buckling = Helper.Helper.getWords("811");
            pdfWords.kcFactor = Helper.Helper.getWords("812");
            pdfWords.characteristicYieldLoad = Helper.Helper.getWords("813");
            pdfWords.characteristicBucklingLoad = Helper.Helper.getWords("815");
            pdfWords.instabilityLength = Helper.Helper.getWords("1009");
            pdfWords.instabilityLoad = Helper.Helper.getWords("1010");
            pdfWords.instabilityKFactor = Helper.Helper.getWords("1011");
            pdfWords.nonDimensionalSlenderness = Helper.Helper.getWords("1012");
            pdfWords.numberOfScrews = Helper.Helper.getWords("797");
            pdfWords.spacingAndEdgeDistances = Helper.Helper.getWords("853");
            pdfWords.spacing = Helper.Helper.getWords("854");
            pdfWords.edgeDistances = Helper.Helper.getWords("704");
            pdfWords.finalWarningError = Helper.Helper.getWords("error");
            pdfWords.finalWarningSuccess = Helper.Helper.getWords("1016");
            pdfWords.result = Helper.Helper.getWords("1015");
            pdfWords.importantNotice = Helper.Helper.getWords("1014");
            pdfWords.importantNoticeText = Helper.Helper.getWords("1013");
        }
    }

    public class PdfWords
    {
        public string projectName;
        public string designOffice;
        public string personInCharge;
        public string referenceCode;
        public string inputData;
        public string calculationType;
        public string calculation;
        public string applicationType;
        public string application;
        public string predrill;
        public string sketch;
        public string member;
        public string _base;
        public string height;
        public string notchDepthOrLoadSpan;
        public string overhangLength;
        public string materialCategory;
        public string material;
        public string timberVolumetricMass;
        public string support;
        public string supportType;
        public string supportTypeValue;
        public string length;
        public string loads;
        public string permanentLoads;
        public string variableLoads;
        public string serviceClass;
        public string loadsDuration;
        public string duration;
        public string loadsSafetyFactors;
        public string partialSafetyFactor;
        public string permanent;
        public string variable;
        public string materialSafetyFactor;
        public string shearVerification;
        public string shearVerificationIntro;
        public string designAction;
        public string designLoad;
        public string effectiveHeight;
        public string designShearStress;
        public string designResistance;
        public string kvFactor;
        public string knFactor;
        public string alphaFactor;
        public string xLength;
        public string modificationFactor;
        public string characteristicShearResistance;
        public string designShearResistance;
        public string notchedSection;
        public string utilizationFactor;
        public string typeOfScrew;
        public string description;
        public string approval;
        public string productCode;
        public string nominalDiameter;
        public string innerThreadDiameter;
        public string overallLength;
        public string threadedLength;
        public string characteristicWithdrawal;
        public string woodDensityWithdrawall;
        public string tensileCapacity;
        public string penetrationLength;
        public string withdrawalParameter;
        public string withdrawalCharacteristicResistance;
        public string buckling;
        public string kcFactor;
        public string characteristicYieldLoad;
        public string characteristicBucklingLoad;
        public string instabilityLength;
        public string instabilityLoad;
        public string instabilityKFactor;
        public string nonDimensionalSlenderness;
        public string numberOfScrews;
        public string spacingAndEdgeDistances;
        public string spacing;
        public string edgeDistances;
        public string finalWarningError;
        public string finalWarningSuccess;
        public string result;
        public string importantNotice;
        public string importantNoticeText;
    }
}
