/*
 * Runs a full connection check. It copies the project's members and factored loads into a new
 * calculation object, evaluates, and runs prechecks. Then, for every plate, product and nail
 * pattern, it fills in that product's geometry and capacities, validates them, and calculates and
 * records a result when validation passes. All state lives in static fields shared by the helpers,
 * so each Populate call overwrites what the previous product or pattern left and must run before
 * validation and StartCalc for the current one. Results accumulate in resDataView and
 * resultDataList for the caller to read after DoCalculation returns, and an optional text report
 * mirrors inputs and results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEDOR.Project;
using GARVEDOR.Calculate;
using GALDAVO.Data;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using System.Security.Cryptography;

namespace GARVEDOR
{
    public static partial class DoCalc
    {
        /// <summary>
        /// Set at the start of each run and read by every helper below. Because they are static, a
        /// second run overwrites them.
        /// </summary>
        static Base projectData;
        static ProgressBar progressBar;

        /// <summary>
        /// Rebuilt at each run. resDataView gets one row per product and nail pattern outcome,
        /// including rows for missing geometry and validation messages, while resultDataList
        /// receives only calculated results.
        /// </summary>
        public static List<ResultDataView> resDataView;
        public static List<GARVEDOR.Calculate.ResultData> resultDataList;
        public static Datafile mdbData;

        /// <summary>
        /// When txtDebug is true, each run overwrites NP_CalcResult.txt on the current user's
        /// desktop with the report.
        /// </summary>
        public static bool txtDebug = false; public static string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + @"\NP_CalcResult.txt";

        public static Calculate.Calculate calculate;
        /// <summary>
        /// Messages from the latest validation call. An empty list means the pattern may be
        /// calculated.
        /// </summary>
        static List<string> validate;
        static List<string> prechecks;

        /// <summary>
        /// Open only during a run with txtDebug set. Every return path of DoCalculation closes it.
        /// </summary>
        public static TextWriter tw;

        /// <summary>
        /// Returns false when prechecks report problems or when any exception occurs while checking
        /// a nail pattern, and true once every plate has been processed. Rows added before an early
        /// return stay in the lists.
        /// </summary>
        public static bool DoCalculation(Base project, ProgressBar progress, Datafile mdb)
        {
            projectData = project;
            mdbData = mdb;
            progressBar = progress;

            // Set first because the loops and capacity lookups below read nailPatterns and the
            // shear labels through Validate.DB_Assertion.
            Validate.DB_Assertion = new DB_Assertion(projectData.connectionType);

            // A fresh calculation object per run, so load and plate values from an earlier run do
            // not carry over. Its loads and plate objects must be of the types that the Populate
            // methods cast them to.
            calculate = new Calculate.Calculate(projectData.connectionType, projectData.platesType, projectData.splittingCheck);

            resultDataList = new List<ResultData>();
            resDataView = new List<ResultDataView>();
            prechecks = new List<string>();

            // Members and materials must be set before PopulateStaticPlateData reads their rhok
            // values, and both must precede Evaluate.
            PopulateCalcProjectData();
            PopulateStaticPlateData();

            Evaluation.Evaluate(calculate, projectData);

            // Opened after Evaluate, so the evaluated-data section of the report shows the state
            // that Evaluate left.
            if (txtDebug)
            {
                tw = new StreamWriter(path);
                PrintProjectAndEvalData();
            }

            // Any precheck message aborts the run before the loops. The messages are shown in one
            // box, so ["A","B"] appears as "-A" and "- B" on two lines.
            prechecks = PreCheck.StartPreChecks(projectData);
            if (prechecks.Count != 0)
            {
                MessageBox.Show("-" + String.Join("\n- ", prechecks));

                if (txtDebug)
                {
                    tw.Close();
                }
                return false;
            }

            setupProgressBar();
            foreach (GALDAVO.Data.Plate plate in mdbData.plates)
            {
                // Plate density values are set once per plate and shared by all of its products.
                PopulatePlateData(plate);

                foreach (Product_code product in plate.products_code)
                {
                    // Products whose ID has no simplified geometry row are not calculated.
                    // Instead, each nail pattern gets a row carrying the text for key 0115.
                    GALDAVO.Data.Items_Simplified_geom simplGeom = plate.simplified_geom.Find(x => x.ID_code == product.ID);
                    if (simplGeom == null)
                    {
                        foreach (string nailPattern in Validate.DB_Assertion.nailPatterns)
                        {
                            resDataView.Add(new ResultDataView(plate, product, new List<string> { Helper.Helper.getWords("0115") }, nailPattern));

                            progressBar.Value += 1;
                            // An empty Invoke at Background priority lets the dispatcher first
                            // process queued work of higher priority, such as rendering, so the
                            // bar repaints while this loop runs.
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                        }
                    }
                    else
                    {
                        // Geometry is filled once per product and reused by both nail patterns.
                        PopulateProductData(plate, product);

                        foreach (string nailPattern in Validate.DB_Assertion.nailPatterns)
                        {
                            try
                            {
                                // Keeps only conditions whose nail_pattern equals this pattern's
                                // text exactly. If none match, the pattern is skipped and no row
                                // is added.
                                List<Condition_use> conditionUse = plate.conditions_use.FindAll(x => x.nail_pattern == nailPattern);

                                if (conditionUse.Count == 0)
                                    continue;

                                // Capacities must be in place before validation and StartCalc run
                                // for this pattern.
                                PopulateNailPatternData(conditionUse, product, calculate.loads);

                                validate = Validate.StartValidation(projectData, calculate.loads, conditionUse, plate, simplGeom, mdb.materials);
                                // Any validation message replaces the calculation with a row
                                // listing the messages.
                                if (validate.Count() > 0)
                                {
                                    resDataView.Add(new ResultDataView(plate, product, validate, nailPattern));

                                    progressBar.Value += 1;
                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                                }
                                else
                                {
                                    // StartCalc works on the member, plate and load values set
                                    // above for this product and pattern.
                                    GARVEDOR.Calculate.ResultData result = calculate.StartCalc();
                                    resultDataList.Add(result);
                                    resDataView.Add(new ResultDataView(project, plate, product, result, nailPattern));

                                     if (txtDebug)
                                    { PrintResultData(plate, product, nailPattern, result); }

                                    progressBar.Value += 1;
                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                                }
                            }
                            catch (Exception ex)
                            {
                                if (txtDebug)
                                { tw.Close(); }
                                MessageBox.Show(ex.ToString());
                                return false;
                            }
                         }
                    }
                }
            }

            if (txtDebug)
            { tw.Close(); }
            return true;

        }

        /// <summary>
        /// Maximum is two per product, one for each nail pattern; for example, 3 plates with 4
        /// products each give 24.
        /// </summary>
        private static void setupProgressBar()
        {
            int count = 0;

            foreach (GALDAVO.Data.Plate plate in mdbData.plates)
            {
                foreach (Product_code product in plate.products_code)
                {
                    count += 2;
                }
            }

            progressBar.Maximum = count;

            progressBar.Minimum = 0;
            progressBar.Value = 0;
        }

        #region DATA
        /// <summary>
        /// Copies member sizes, materials and material factors, then builds the design loads for
        /// the plate type. Each force is the permanent value times yg plus the variable value times
        /// yq: with permanent F1 = 10, variable F1 = 5, yg = 1.35 and yq = 1.5, F1 = 13.5 + 7.5 =
        /// 21.
        /// </summary>
        private static void PopulateCalcProjectData()
        {
            // Height is stored as a and width as b. The angle bracket factors and the eccentricity
            // ratio later read member2.a and member2.b.
            calculate.connection.member1.a = projectData.mainMember.height;
            calculate.connection.member1.b = projectData.mainMember.width;
            calculate.connection.member1.material = projectData.mainMember.material;
            calculate.connection.member1.designFactors.gammamc = projectData.loads.gammaFactors.GammaMc1;

            calculate.connection.member2.a = projectData.secondMember.height;
            calculate.connection.member2.b = projectData.secondMember.width;
            calculate.connection.member2.material = projectData.secondMember.material;
            calculate.connection.member2.designFactors.gammamc = projectData.loads.gammaFactors.GammaMc2;

            // The cast in each branch assumes calculate.loads was created with the matching type.
            // A plate type not listed leaves the loads as constructed.
            switch (calculate.connection.plate.GetPlateType())
            {
                case PlatesType.ANGLE_BRACKETS:
                    GARVEDOR.Calculate.AB_Load ab_projData = (AB_Load) calculate.loads;
                    ab_projData.F1 = projectData.loads.permanentLoads.angleBracketsLoads.F1 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.angleBracketsLoads.F1 * projectData.loads.partialSafetyFactors.yq;
                    ab_projData.F2 = projectData.loads.permanentLoads.angleBracketsLoads.F2 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.angleBracketsLoads.F2 * projectData.loads.partialSafetyFactors.yq;
                    ab_projData.F3 = projectData.loads.permanentLoads.angleBracketsLoads.F3 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.angleBracketsLoads.F3 * projectData.loads.partialSafetyFactors.yq;
                    ab_projData.F4 = projectData.loads.permanentLoads.angleBracketsLoads.F4 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.angleBracketsLoads.F4 * projectData.loads.partialSafetyFactors.yq;
                    ab_projData.F5 = projectData.loads.permanentLoads.angleBracketsLoads.F5 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.angleBracketsLoads.F5 * projectData.loads.partialSafetyFactors.yq;
                    break;
                case PlatesType.JOIST_HANGER:
                    GARVEDOR.Calculate.JH_Load jh_projData = (JH_Load) calculate.loads;
                    jh_projData.Vup = projectData.loads.permanentLoads.joistHangerLoads.Vup * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.joistHangerLoads.Vup * projectData.loads.partialSafetyFactors.yq;
                    jh_projData.Vdown = projectData.loads.permanentLoads.joistHangerLoads.Vdown * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.joistHangerLoads.Vdown * projectData.loads.partialSafetyFactors.yq;
                    break;
                case PlatesType.POST_BASE:
                    GARVEDOR.Calculate.PB_Load pb_projData = (PB_Load) calculate.loads;
                    pb_projData.F1 = projectData.loads.permanentLoads.postBaseLoads.F1 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.postBaseLoads.F1 * projectData.loads.partialSafetyFactors.yq;
                    pb_projData.F2 = projectData.loads.permanentLoads.postBaseLoads.F2 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.postBaseLoads.F2 * projectData.loads.partialSafetyFactors.yq;
                    pb_projData.H1 = projectData.loads.permanentLoads.postBaseLoads.H1 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.postBaseLoads.H1 * projectData.loads.partialSafetyFactors.yq;
                    pb_projData.H2 = projectData.loads.permanentLoads.postBaseLoads.H2 * projectData.loads.partialSafetyFactors.yg + projectData.loads.variableLoads.postBaseLoads.H2 * projectData.loads.partialSafetyFactors.yq;
                    break;
            }
        }

        /// <summary>
        /// Depends on the materials set by PopulateCalcProjectData. It runs once per run because
        /// the members do not change between plates.
        /// </summary>
        private static void PopulateStaticPlateData()
        {
            calculate.connection.plate.rhok1 = calculate.connection.member1.material.rhok;
            calculate.connection.plate.rhok2 = calculate.connection.member2.material.rhok;
        }

        private static void PopulateValidateList(List<string> validate)
        {
        }

        /// <summary>
        /// Per-plate density values, overwritten at the start of each plate's products.
        /// </summary>
        private static void PopulatePlateData(GALDAVO.Data.Plate plate)
        {
            calculate.connection.plate.rhoa = (double)plate.associated_density;
            calculate.connection.plate.rdf = (double)plate.reduction_density;
        }

        /// <summary>
        /// Looks up the same geometry row as the caller, which only calls this when the row exists.
        /// Post base has no product-specific step here, so for it only the two lengths change.
        /// </summary>
        private static void PopulateProductData(GALDAVO.Data.Plate plate, GALDAVO.Data.Product_code product)
        {
            GALDAVO.Data.Items_Simplified_geom simplGeom = plate.simplified_geom.Find(x => x.ID_code == product.ID);
            calculate.connection.member1.l = (double) simplGeom.lenght1;
            calculate.connection.member2.l = (double) simplGeom.lenght2;
      
            switch (calculate.connection.plate.GetPlateType())
            {
                case PlatesType.ANGLE_BRACKETS:
                    PopulateAngleBracketsProductData(simplGeom);
                    break;

                case PlatesType.JOIST_HANGER:
                    PopulateJoistHangerProductData(simplGeom);
                    break;
            }
        }

        /// <summary>
        /// H is set before factor_1 uses it, and member1.l must already hold this product's length.
        /// With member2.a = 200, H = 100 and member1.l = 50, factor_1 = (100 - 50) / 50 = 1; with
        /// member2.b = 100, factor_2 = 0.5 × 200 / 100 = 1.
        /// </summary>
        private static void PopulateAngleBracketsProductData(GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            GARVEDOR.Calculate.AngleBrackets ab_product = (AngleBrackets)calculate.connection.plate;
            ab_product.hchmax = (double) simplGeom.hch_max;
            ab_product.H = (double) simplGeom.height;
            ab_product.factor_1 = (calculate.connection.member2.a / 2 - ab_product.H / 2) / calculate.connection.member1.l;
            ab_product.factor_2 = 0.5 * calculate.connection.member2.a / calculate.connection.member2.b;
        }

        /// <summary>
        /// Header and joist nailing heights and the hanger height H, read by the splitting check.
        /// </summary>
        private static void PopulateJoistHangerProductData(GALDAVO.Data.Items_Simplified_geom simplGeom)
        {
            GARVEDOR.Calculate.JoistHanger jh_product = (JoistHanger)calculate.connection.plate;
            jh_product.hchmin = (double) simplGeom.hch_min;
            jh_product.hchmax = (double) simplGeom.hch_max;
            jh_product.hcjmin = (double) simplGeom.hcj_min;
            jh_product.hcjmax = (double) simplGeom.hcj_max;
            jh_product.H = (double) simplGeom.height;
        }

        /// <summary>
        /// Dispatches on plate type. The chosen method overwrites the plate's capacity record for
        /// this product and nail pattern.
        /// </summary>
        private static void PopulateNailPatternData(List<GALDAVO.Data.Condition_use> conditionUse, GALDAVO.Data.Product_code code, CalcLoads loads)
        {
            switch (calculate.connection.plate.GetPlateType())
            {
                case PlatesType.ANGLE_BRACKETS:
                    PopulateAngleBracketsCapacity(conditionUse, code, loads);
                    break;
                case PlatesType.JOIST_HANGER:
                    PopulateJoistHangerCapacity(conditionUse, code, loads);
                    break;
                case PlatesType.POST_BASE:
                    PopulatePostBaseCapacity(conditionUse, code, loads);
                    break;
            }
        }

        private static void PopulateAngleBracketsCapacity(List<GALDAVO.Data.Condition_use> conditionUse, GALDAVO.Data.Product_code code, CalcLoads loads)
        {
            GARVEDOR.Calculate.AB_Load ab_capacity = (AB_Load)calculate.connection.plate.DBLoads;
            GARVEDOR.Calculate.AB_Load ab_loads = (AB_Load)loads;

            // F1 capacity is always looked up. F2 to F5 take nullr when their design load is
            // exactly zero, so a zero load needs no capacity row.
            ab_capacity.F1 = GetCapacity(FindCapacity(conditionUse, code, "F1"));
            ab_capacity.F2 = (ab_loads.F2 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "F2"));
            ab_capacity.F3 = (ab_loads.F3 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "F3"));
            ab_capacity.F4 = (ab_loads.F4 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "F4"));
            ab_capacity.F5 = (ab_loads.F5 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "F5"));

            // Eccentricity ratio of member2; with a = 200 and b = 100 it is 200 / 2 / 100 = 1.
            double currentER = calculate.connection.member2.a / 2 / calculate.connection.member2.b;

            List<GALDAVO.Data.Condition_use> df4 = conditionUse.FindAll(x => x.type_load.Equals("F4"));
            List<GALDAVO.Data.Condition_use> df5 = conditionUse.FindAll(x => x.type_load.Equals("F5"));

            // F4 is tested first. The F5 branch runs only when the F4 load is zero or no F4
            // conditions exist.
            if (ab_loads.F4 != 0 && df4.Count > 0)
            {
                // Takes the first F4 condition in list order whose eccentricity_ratio is strictly
                // greater than currentER. With currentER = 1, a row at exactly 1 is passed over.
                GALDAVO.Data.Condition_use cs = df4.Find(x => (double)x.eccentricity_ratio > currentER);

                if (cs != null)
                {
                    GALDAVO.Data.Items_capacity items_capacity = FindCapacity(new List<GALDAVO.Data.Condition_use> { cs }, code);
                    ab_capacity.F4 = GetCapacity(items_capacity);
                }
            }
            else if (ab_loads.F5 != 0 && df5.Count > 0)
            {
                GALDAVO.Data.Condition_use cs = df5.Find(x => (double)x.eccentricity_ratio > currentER);

                if (cs != null)
                {
                    GALDAVO.Data.Items_capacity items_capacity = FindCapacity(new List<GALDAVO.Data.Condition_use> { cs }, code);
                    ab_capacity.F5 = GetCapacity(items_capacity);
                }
            }
        }

        private static void PopulateJoistHangerCapacity(List<GALDAVO.Data.Condition_use> conditionUse, GALDAVO.Data.Product_code code, CalcLoads loads)
        {
            GARVEDOR.Calculate.JH_Load jh_loads = (JH_Load)loads;
            // Upward shear is chosen whenever Vup is non-zero, even if Vdown is also non-zero.
            // Only Vup = 0 selects downward shear, as with Vup 0 and Vdown 12.
            string loadType = jh_loads.Vup == 0 ? Validate.DB_Assertion.downShear : Validate.DB_Assertion.upShear;

            GARVEDOR.Calculate.JH_Load jh_capacity = (JH_Load)calculate.connection.plate.DBLoads;
            // Conditions are filtered by load type first, so the generic FindCapacity returns the
            // first of them that lists this product.
            GALDAVO.Data.Items_capacity items_capacity = FindCapacity(conditionUse.FindAll(x => x.type_load.Equals(loadType)), code);

            // A missing row and a zero capacity on either side both become nullr.
            jh_capacity.headerSide = ((items_capacity == null) || items_capacity.capacity_header == 0) ? calculate.connection.plate.nullr : (double)items_capacity.capacity_header;
            jh_capacity.joistSide = ((items_capacity == null) || items_capacity.capacity_joist == 0) ? calculate.connection.plate.nullr : (double)items_capacity.capacity_joist;
        }

        private static void PopulatePostBaseCapacity(List<GALDAVO.Data.Condition_use> conditionUse, GALDAVO.Data.Product_code code, CalcLoads loads)
        {
            GARVEDOR.Calculate.PB_Load pb_capacity = (PB_Load)calculate.connection.plate.DBLoads;
            GARVEDOR.Calculate.PB_Load pb_loads = (PB_Load)loads;

            // Each of the four capacities is looked up only for a non-zero design load; otherwise
            // it takes nullr.
            pb_capacity.F1 = (pb_loads.F1 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "F1"));
            pb_capacity.F2 = (pb_loads.F2 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "F2"));
            pb_capacity.H1 = (pb_loads.H1 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "H1"));
            pb_capacity.H2 = (pb_loads.H2 == 0) ? calculate.connection.plate.nullr : GetCapacity(FindCapacity(conditionUse, code, "H2"));
        }

        /// <summary>
        /// Returns this product's capacity row from the first condition with the exact force label
        /// that lists it. Conditions with that label but no entry for the product are skipped, and
        /// null means no match was found.
        /// </summary>
        private static GALDAVO.Data.Items_capacity FindCapacity(List<GALDAVO.Data.Condition_use> conditionUse, GALDAVO.Data.Product_code code, string force)
        {
            foreach (GALDAVO.Data.Condition_use use in conditionUse)
            {
                if (use.type_load.Equals(force))
                {
                    GALDAVO.Data.Items_capacity items_capacity = use.items_capacity.Find(x => x.code_ID.Equals(code.ID));

                    if (items_capacity != null)
                    {
                        return items_capacity;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Ignores the load type, so callers must filter the conditions first. Returns the first
        /// row in list order matching the product ID, or null.
        /// </summary>
        private static GALDAVO.Data.Items_capacity FindCapacity(List<GALDAVO.Data.Condition_use> conditionUse, GALDAVO.Data.Product_code code)
        {
            foreach (GALDAVO.Data.Condition_use use in conditionUse)
            {
                GALDAVO.Data.Items_capacity items_capacity = use.items_capacity.Find(x => x.code_ID.Equals(code.ID));

                if (items_capacity != null)
                {
                    return items_capacity;
                }
            }
            return null;
        }

        /// <summary>
        /// Folds a missing row and a zero capacity into the plate's nullr value, so callers never
        /// get zero or null back.
        /// </summary>
        private static double GetCapacity(GALDAVO.Data.Items_capacity items_capacity)
        {
            if ((items_capacity == null) || items_capacity.capacity_fi == 0)
                return calculate.connection.plate.nullr;
            else
                return (double)items_capacity.capacity_fi;
        }
        #endregion

        /// <summary>
        /// Writes the inputs and evaluated design factors as tab-indented text to tw, which must
        /// already be open.
        /// </summary>
        private static void PrintProjectAndEvalData()
        {
            tw.WriteLine("GUI INPUTS:");
            tw.WriteLine();

            tw.WriteLine("\tGENERIC DATA:");
            tw.WriteLine("\t\tConnection type:\t\t" + projectData.connectionType);
            tw.WriteLine("\t\tYg:\t\t" + projectData.loads.partialSafetyFactors.yg);
            tw.WriteLine("\t\tYq:\t\t" + projectData.loads.partialSafetyFactors.yq);
            tw.WriteLine("\t\tService class:\t\t" + projectData.loads.serviceClass);
            tw.WriteLine();

            tw.WriteLine("\tPLATE: " + projectData.platesType);
            // Any plate type other than angle brackets or joist hanger is written using the post
            // base load fields.
            if (projectData.platesType.Equals(PlatesType.ANGLE_BRACKETS))
            {
                tw.WriteLine("\t\tPERMANENT LOADS:");
                tw.WriteLine("\t\t\tF1:\t\t" + projectData.loads.permanentLoads.angleBracketsLoads.F1);
                tw.WriteLine("\t\t\tF2:\t\t" + projectData.loads.permanentLoads.angleBracketsLoads.F2);
                tw.WriteLine("\t\t\tF3:\t\t" + projectData.loads.permanentLoads.angleBracketsLoads.F3);
                tw.WriteLine("\t\t\tF4:\t\t" + projectData.loads.permanentLoads.angleBracketsLoads.F4);
                tw.WriteLine("\t\t\tF5:\t\t" + projectData.loads.permanentLoads.angleBracketsLoads.F5);
                tw.WriteLine();
                tw.WriteLine("\t\tVARIABLE LOADS:");
                tw.WriteLine("\t\t\tF1:\t\t" + projectData.loads.variableLoads.angleBracketsLoads.F1);
                tw.WriteLine("\t\t\tF2:\t\t" + projectData.loads.variableLoads.angleBracketsLoads.F2);
                tw.WriteLine("\t\t\tF3:\t\t" + projectData.loads.variableLoads.angleBracketsLoads.F3);
                tw.WriteLine("\t\t\tF4:\t\t" + projectData.loads.variableLoads.angleBracketsLoads.F4);
                tw.WriteLine("\t\t\tF5:\t\t" + projectData.loads.variableLoads.angleBracketsLoads.F5);
                tw.WriteLine();
            }
            else if (projectData.platesType.Equals(PlatesType.JOIST_HANGER))
            {
                tw.WriteLine("\t\tPERMANENT LOADS:");
                tw.WriteLine("\t\t\tVup:\t\t" + projectData.loads.permanentLoads.joistHangerLoads.Vup);
                tw.WriteLine("\t\t\tVdown:\t\t" + projectData.loads.permanentLoads.joistHangerLoads.Vdown);
                tw.WriteLine();
                tw.WriteLine("\t\tVARIABLE LOADS:");
                tw.WriteLine("\t\t\tVup:\t\t" + projectData.loads.variableLoads.joistHangerLoads.Vup);
                tw.WriteLine("\t\t\tVdown:\t\t" + projectData.loads.variableLoads.joistHangerLoads.Vdown);
                tw.WriteLine();
            }
            else
            {
                tw.WriteLine("\t\tPERMANENT LOADS:");
                tw.WriteLine("\t\t\tF1:\t\t" + projectData.loads.permanentLoads.postBaseLoads.F1);
                tw.WriteLine("\t\t\tF2:\t\t" + projectData.loads.permanentLoads.postBaseLoads.F2);
                tw.WriteLine("\t\t\tH1:\t\t" + projectData.loads.permanentLoads.postBaseLoads.H1);
                tw.WriteLine("\t\t\tH2:\t\t" + projectData.loads.permanentLoads.postBaseLoads.H2);
                tw.WriteLine();
                tw.WriteLine("\t\tVARIABLE LOADS:");
                tw.WriteLine("\t\t\tF1:\t\t" + projectData.loads.variableLoads.postBaseLoads.F1);
                tw.WriteLine("\t\t\tF2:\t\t" + projectData.loads.variableLoads.postBaseLoads.F2);
                tw.WriteLine("\t\t\tH1:\t\t" + projectData.loads.variableLoads.postBaseLoads.H1);
                tw.WriteLine("\t\t\tH2:\t\t" + projectData.loads.variableLoads.postBaseLoads.H2);
                tw.WriteLine();
            }

            tw.WriteLine("\t\tLoads Duration:\t\t" + projectData.loads.duration);
            tw.WriteLine();

            tw.WriteLine("\tMAIN MEMBER:");
            tw.WriteLine("\t\tHeight:\t\t" + projectData.mainMember.height);
            tw.WriteLine("\t\tWidth:\t\t" + projectData.mainMember.width);
            tw.WriteLine("\t\tMaterial:\t\t" + projectData.mainMember.material.name);
            tw.WriteLine("\t\trhok:\t\t" + projectData.mainMember.material.rhok);
            tw.WriteLine();

            tw.WriteLine("\tSECOND MEMBER:");
            tw.WriteLine("\t\tHeight:\t\t" + projectData.secondMember.height);
            tw.WriteLine("\t\tWidth:\t\t" + projectData.secondMember.width);
            tw.WriteLine("\t\tMaterial:\t\t" + projectData.secondMember.material.name);
            tw.WriteLine("\t\trhok:\t\t" + projectData.secondMember.material.rhok);
            tw.WriteLine();

            tw.WriteLine("EVALUATED DATA");
            tw.WriteLine();

            tw.WriteLine("\tDESIGN FACTORS:");
            tw.WriteLine("\t\tpsid1:\t\t" + calculate.connection.member1.designFactors.psid);
            tw.WriteLine("\t\tpsid2:\t\t" + calculate.connection.member2.designFactors.psid);
            tw.WriteLine("\t\tkmodc1:\t\t" + calculate.connection.member1.designFactors.kmodc);
            tw.WriteLine("\t\tkmodc2:\t\t" + calculate.connection.member2.designFactors.kmodc);
            tw.WriteLine("\t\tgammamc1:\t\t" + calculate.connection.member1.designFactors.gammamc);
            tw.WriteLine("\t\tgammamc2:\t\t" + calculate.connection.member2.designFactors.gammamc);
            tw.WriteLine();
        }

        /// <summary>
        /// Appends one block per calculated product and nail pattern. It is called only after
        /// StartCalc has returned a result.
        /// </summary>
        private static void PrintResultData(GALDAVO.Data.Plate plate, GALDAVO.Data.Product_code product, string nailPattern, ResultData result)
        {
            tw.WriteLine();
            tw.WriteLine("CALCULATED DATA:");

            tw.WriteLine("\tProduct id: " + product.ID + ", element id:  " + product.element_ID);
            tw.WriteLine("\tProduct:\t " + product.name + ", element:\t  " + plate.name);

            tw.WriteLine("\trhoa:\t " + plate.associated_density);
            tw.WriteLine("\trdf:\t " + plate.reduction_density);

            tw.WriteLine("\tNail pattern:\t " + nailPattern);
            tw.WriteLine();

            tw.WriteLine("\tWOOD RESISTANCE: SCALING RULE:");
            tw.WriteLine("\t\tkdens1:\t\t" + calculate.connection.member1.designFactors.kdens);
            tw.WriteLine("\t\tkdens2:\t\t" + calculate.connection.member2.designFactors.kdens);
            tw.WriteLine();

            tw.WriteLine("\tLOAD BEARING CAPACITY:");
            // Results for every plate type except joist hanger are cast to the shared angle
            // bracket and post base capacity type.
            if (!projectData.platesType.Equals(PlatesType.JOIST_HANGER))
            {
                AB_PB_LoadBearingCapacity loadBearingCapacity = (AB_PB_LoadBearingCapacity)result.loadBearingCapacity;

                tw.WriteLine("\t\tfrkj1:\t\t" + String.Join("; ", loadBearingCapacity.frkj1));
                tw.WriteLine("\t\tfrkj2:\t\t" + String.Join("; ", loadBearingCapacity.frkj2));
                tw.WriteLine("\t\tfrdj1:\t\t" + String.Join("; ", loadBearingCapacity.frdj1));
                tw.WriteLine("\t\tfrdj2:\t\t" + String.Join("; ", loadBearingCapacity.frdj2));
                tw.WriteLine("\t\tfrdj:\t\t" + String.Join("; ", loadBearingCapacity.frdj));
            }
            else
            {
                JH_LoadBearingCapacity loadBearingCapacity = (JH_LoadBearingCapacity)result.loadBearingCapacity;

                tw.WriteLine("\t\tfvrk1j:\t\t" + loadBearingCapacity.fvrk1j);
                tw.WriteLine("\t\tfvrk2j:\t\t" + loadBearingCapacity.fvrk2j);
                tw.WriteLine("\t\tfvrd1j:\t\t" + loadBearingCapacity.fvrd1j);
                tw.WriteLine("\t\tfvrd2j:\t\t" + loadBearingCapacity.fvrd2j);
                tw.WriteLine("\t\tfvrdj:\t\t" + loadBearingCapacity.fvrdj);
            }
            tw.WriteLine();

            // Splitting values are written only when the project enables the splitting check.
            if (projectData.splittingCheck)
            {
                tw.WriteLine("\tSPLITTING CAPACITY:");
                tw.WriteLine("\t\tfvrk90c1:\t\t" + result.splittingCapacity.fvrk90c1);
                tw.WriteLine("\t\tfvrk90c2:\t\t" + result.splittingCapacity.fvrk90c2);
                tw.WriteLine("\t\tfvrd90c1:\t\t" + result.splittingCapacity.fvrd90c1);
                tw.WriteLine("\t\tfvrd90c2:\t\t" + result.splittingCapacity.fvrd90c2);
                tw.WriteLine("\t\tfvrd90c:\t\t" + result.splittingCapacity.fvrd90c);
                tw.WriteLine();
            }

            tw.WriteLine("\tVERIFICATION:");
            // alphac and suf are left out of the report when they equal -1, and suf_n when it is
            // null.
            if (result.verification.alphac != -1)
                tw.WriteLine("\t\talphac:\t\t" + result.verification.alphac);
            tw.WriteLine("\t\tjuf:\t\t" + result.verification.juf);
            if (result.verification.suf_n != null)
                tw.WriteLine("\t\tsuf_n:\t\t" + String.Join("; ", result.verification.suf_n));
            if (result.verification.suf != -1)
                tw.WriteLine("\t\tsuf:\t\t" + result.verification.suf);
            tw.WriteLine();
        }
    }
}
