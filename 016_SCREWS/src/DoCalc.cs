/*
 * Runs a fastener calculation for every length of every diameter of every dowel in a screw
 * database against one project, collecting one ResultDataView row per length and advancing a WPF
 * progress bar by one step per row. DoCalculation drives the loop. Before each stage, the Populate
 * methods copy project, diameter and length values into a single shared Calculate instance, and
 * the Validate, Precheck and Evaluation calls read and fill that same instance. All state lives in
 * static fields, so each run replaces the previous run's calculation object and result list. When
 * txtDebug is set, the Print methods write inputs, geometry, precheck values and results to a text
 * file, and DoCalculation closes it on every exit it takes.
 */
using SCREWS.Calculate;
using SCREWS.Project;
using System;
using System.Collections.Generic;
using GALDAVO.Data;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Linq;
using System.IO;

namespace SCREWS
{
    public static class DoCalc
    {
        /// <summary>
        /// Project passed to the latest DoCalculation call; the Populate and Print methods take no
        /// project parameter and read it from here, so they only make sense after DoCalculation has
        /// assigned it.
        /// </summary>
        private static Base projectData;
        /// <summary>
        /// Bar whose range is set by setupProgressBar to the total number of lengths; DoCalculation
        /// adds one to its Value for each length it handles.
        /// </summary>
        private static ProgressBar progressBar;
        /// <summary>
        /// Result rows of the latest run, recreated at the start of each DoCalculation; after a
        /// false return it holds only the rows added before the stop.
        /// </summary>
        static public List<ResultDataView> resDataView;
        /// <summary>
        /// One calculation object is shared by every dowel, diameter and length of a run;
        /// geometryData is replaced per diameter, while screwData fields are overwritten in place,
        /// so a field not rewritten by a Populate method keeps the previous item's value.
        /// </summary>
        static public Calculate.Calculate calculate;

        /// <summary>
        /// Screw database of the current run; its dowels set both the progress total and the
        /// iteration order of the main loop.
        /// </summary>
        public static Datafile mdbData;

        /// <summary>
        /// Messages from dowel, diameter and length validation; a non-empty list means the item is
        /// rejected, and its lengths get a row carrying these messages instead of a calculated
        /// result.
        /// </summary>
        private static List<String> validateDowel;
        private static List<String> validateDiameter;
        private static List<String> validateLength;

        /// <summary>
        /// Reused for both precheck levels: hard precheck messages end the run, soft precheck
        /// messages are only shown.
        /// </summary>
        private static List<String> prechecks;
        /// <summary>
        /// Soft dowel validation messages for the current dowel; they are attached to every
        /// successfully calculated row of that dowel.
        /// </summary>
        private static List<String> warnings;

        /// <summary>
        /// Debug writer, opened only when txtDebug is true; every Print method writes through it,
        /// which is why DoCalculation calls them only under that flag.
        /// </summary>
        public static TextWriter tw;
        /// <summary>
        /// When true, DoCalculation opens tw on path at the start and logs inputs, checks and
        /// results during the run.
        /// </summary>
        public static bool txtDebug = false;
        /// <summary>
        /// Debug file on the current user's desktop; opening it with a new StreamWriter replaces
        /// whatever an earlier run wrote there.
        /// </summary>
        public static String path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\SCREWS_CalcResult.txt";

        /// <summary>
        /// Returns true once every dowel has been processed, and false when the hard precheck
        /// rejects the project or a length step throws; both false paths show a message box first.
        /// The order inside is dowel validation, then per diameter: project data, hard precheck,
        /// evaluation, diameter data, soft precheck, diameter evaluation and validation, and then
        /// per length: length data, length validation and calculation.
        /// </summary>
        public static bool DoCalculation(Base project, ProgressBar progress, Datafile screwMdbData)
        {
            // Kept in static fields so the parameterless helper methods below can reach the
            // project, the bar and the database.
            projectData = project;
            progressBar = progress;
            mdbData = screwMdbData;

            // A fresh calculation object and result list per run, so nothing from an earlier call
            // leaks into this one.
            calculate = new Calculate.Calculate();
            resDataView = new List<ResultDataView>();
            prechecks = new List<string>();

            // The file must be open before the loop, because precheck and result logging happen
            // inside it.
            if (txtDebug)
            {
                DoCalc.tw = new StreamWriter(path);
            }

            // Has to follow the mdbData assignment, since it counts the lengths of mdbData.dowels.
            setupProgressBar();

            foreach (Dowel dowel in mdbData.dowels)
            {
                // Sets screwData.fu from this dowel's material table once per dowel; nothing else
                // here rewrites fu, so the value applies to all of the dowel's diameters.
                warnings = new List<string>();
                PopulateFu(mdbData.materials, dowel.lib_table, dowel.lib_material_ID);

                // Any message here rejects the whole dowel before any diameter is evaluated.
                validateDowel = Validate.StartDowelValidation(projectData, dowel, calculate);
                // Replaces the list created just above with the soft validation result, which
                // later rides along on this dowel's calculated rows.
                warnings = Validate.StartSoftDowelValidation(project, dowel);

                // Rejected dowel: each length of each diameter gets a row with the dowel messages
                // and one progress step, so the bar still reaches its Maximum. For example, a
                // rejected dowel with 2 diameters of 5 lengths adds 10 rows and 10 steps.
                if ( validateDowel.Count > 0)
                {
                    foreach (Screw_diameter diameter in dowel.diameters)
                    {
                        foreach (Screw_length length in diameter.lengths)
                        {
                            resDataView.Add(new ResultDataView(dowel, length.product_code, diameter, length, validateDowel));
                            progressBar.Value += 1;
                            // Queues an empty delegate on the application's UI dispatcher at
                            // Normal priority; BeginInvoke returns at once without waiting for it
                            // to run.
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                                System.Windows.Threading.DispatcherPriority.Normal,
                                new Action(
                                    delegate () { }
                                )
                            );
                        }
                    }
                }
                else
                {
                    foreach (Screw_diameter diameter in dowel.diameters)
                    {
                        // New geometry per diameter, so coordinates, penetration and edge data
                        // evaluated for the previous diameter are not carried over.
                        calculate.geometryData = new CalcGeometryData();

                        // Initialize calculation data with projects input and clear eventual older calculation
                        PopulateCalcProjectData();
                        // Writes screwData.d and length from the project's chosen fastener;
                        // PopulateDowelData and PopulateLengthData overwrite them later with
                        // database values, so the hard precheck and Evaluate below still see the
                        // project fastener's diameter.
                        PopulateScrewProjectData();
                        // Any hard precheck message aborts the whole run, not just this diameter;
                        // rows gathered for earlier dowels stay in resDataView.
                        prechecks = Precheck.DoHardPrecheck(calculate, projectData);
                        if (prechecks.Count != 0) //Stop calculation and show problems
                        {
                            PopulatePrechecksList(prechecks);
                            if (txtDebug)
                            {
                                // Logs the edge and spacing verification values held in
                                // geometryData at the moment of rejection.
                                PrintPrecheckCalculatedData();
                            }
                            // Messages are shown as a dashed list: ["a", "b"] becomes "-a",
                            // newline, "- b".
                            System.Windows.MessageBox.Show("-" + String.Join("\n- ", prechecks));
                            if (txtDebug)
                            {
                                // Closed before returning so the debug file is flushed; the
                                // exception path and normal completion close it as well.
                                tw.Close();
                            }
                            return false;
                        }
                        // Must run before the debug dump, whose evaluation section reads
                        // coordinates, penetration and efficiency factors from geometryData.
                        Evaluation.Evaluate(calculate, projectData);
                        if (txtDebug)
                        {
                            PrintProjectAndEvalData();
                        }
                        // Replaces the project-fastener values with this database diameter's
                        // properties, so the soft precheck and every later step work with the
                        // diameter being iterated.
                        PopulateDowelData(diameter);
                        // Soft precheck messages raise a warning box for each affected diameter
                        // but neither stop the run nor go into result rows.
                        prechecks = Precheck.DoSoftPrecheck(calculate);
                        if (prechecks.Count > 0) //Continue calculation but show warning messages
                        {
                            PopulatePrechecksList(prechecks);
                            System.Windows.MessageBox.Show("Warning:\n-" + String.Join("\n- ", prechecks));

                        }

                        // Both evaluation steps receive the database diameter explicitly rather
                        // than reading it from screwData.
                        Evaluation.EvaluateDiameter(calculate, projectData, (double)diameter.d);
                        Evaluation.EvaluateEffectiveNumberOfFastenersFactors(calculate, projectData, (double)diameter.d);

                        // Diameter validation runs after the diameter evaluations, so it can check
                        // the values they produced.
                        validateDiameter = Validate.StartDiameterValidation(calculate);
                        if (txtDebug)
                        {
                            PrintPrecheckCalculatedData();
                        }

                        // Rejected diameter: rows for all its lengths carry the diameter messages,
                        // each with one progress step, and no calculation runs.
                        if (validateDiameter.Count > 0)
                        {
                            foreach (Screw_length length in diameter.lengths)
                            {
                                resDataView.Add(new ResultDataView(dowel, length.product_code, diameter, length, validateDiameter));
                                progressBar.Value += 1;
                            }
                        }

                        else
                        {
                            foreach (Screw_length length in diameter.lengths)
                            {
                                // length and lg must be set before length validation and
                                // StartCalc, because both read the shared calculate instance.
                                PopulateLengthData(length);
                                // An exception from validation, calculation or result logging ends
                                // the whole run with false after showing the exception text; rows
                                // added so far remain.
                                try
                                {

                                    validateLength = Validate.StartLengthValidation(calculate, projectData, length, diameter);
                                    // Rejected length: its row carries the validation messages and
                                    // StartCalc is skipped.
                                    if (validateLength.Count > 0)
                                    {
                                        resDataView.Add(new ResultDataView(dowel, length.product_code, diameter, length, validateLength));
                                    }
                                    else
                                    {
                                        // The integer returned by StartCalc is stored in the row
                                        // together with the unity factor uf and the result and
                                        // geometry objects of the shared calculate instance.
                                        int calculateValue = calculate.StartCalc();
                                        resDataView.Add(new ResultDataView(dowel, diameter, length, calculateValue, calculate.resultData.uf, calculate.resultData, calculate.geometryData, warnings));
                                        if (txtDebug)
                                        {
                                            // Logged under the product code so each block in the
                                            // debug file can be matched to its screw.
                                            PrintResultData(length.product_code);
                                        }
                                    }

                                    
                                    // One step per length, whether it was rejected or calculated.
                                    progressBar.Value += 1;
                                    System.Windows.Application.Current.Dispatcher.BeginInvoke(
                                        System.Windows.Threading.DispatcherPriority.Normal,
                                        new Action(
                                            delegate () { }
                                        )
                                    );
                                }
                                catch (Exception e)
                                {
                                    if (txtDebug)
                                    {
                                        tw.Close();
                                    }
                                    System.Windows.MessageBox.Show(e.ToString());
                                    return false;
                                }
                            }
                        }
                    }
                }
                
            }
            // Normal completion closes the debug file too.
            if (txtDebug)
            {
                tw.Close();
            }
            return true;
        }

        /// <summary>
        /// Calculates the total length of steps for progress bar.
        /// </summary>
        private static void setupProgressBar()
        {
            // Total steps equal the number of lengths across all diameters of all dowels, matching
            // the one increment per length in DoCalculation. For example, dowels with 3 diameters
            // of 4 lengths and 2 diameters of 6 lengths give 12 + 12 = 24.
            int _progresslength = 0;

            foreach (Dowel dowel in mdbData.dowels)
            {
                foreach (Screw_diameter d in dowel.diameters)
                {
                    _progresslength += d.lengths.Count();
                }
            }
            // Value is reset to 0 so a repeated run starts from an empty bar.
            progressBar.Maximum = _progresslength;
            progressBar.Minimum = 0;
            progressBar.Value = 0;
        }

        /// <summary>
        /// Populates project spacing and materials data for calculation
        /// </summary>
        private static void PopulateCalcProjectData()
        {
            // Fastener counts and spacings in both directions are copied unchanged from the
            // project area.
            calculate.geometryData.npar                 =   projectData.projectArea.npar;
            calculate.geometryData.nper                 =   projectData.projectArea.nper;
            calculate.geometryData.spar                 =   projectData.projectArea.spar;
            calculate.geometryData.sper                 =   projectData.projectArea.sper;

            // Member 1 is taken from the main member and member 2 from the second member; alpha
            // comes from the member's load angle and density from its material rho_k.
            calculate.geometryData.member1.width        =   projectData.projectArea.mainMember.width;
            calculate.geometryData.member1.height       =   projectData.projectArea.mainMember.height;
            calculate.geometryData.member1.alpha        =   projectData.projectArea.mainMember.loadAngle;
            calculate.geometryData.member1.material     =   projectData.projectArea.mainMember.material.category;
            calculate.geometryData.member1.density      =   projectData.projectArea.mainMember.material.rho_k;

            calculate.geometryData.member2.width        =   projectData.projectArea.secondMember.width;
            calculate.geometryData.member2.height       =   projectData.projectArea.secondMember.height;
            calculate.geometryData.member2.alpha        =   projectData.projectArea.secondMember.loadAngle;
            calculate.geometryData.member2.material     =   projectData.projectArea.secondMember.material.category;
            calculate.geometryData.member2.density      =   projectData.projectArea.secondMember.material.rho_k;
            
            // predrill and washer flags come straight from the project's fastener selection.
            calculate.predrilling                       =   projectData.fastener.predrill;
            calculate.washer                            =   projectData.fastener.washer;

            // Only ConnectionType.DOUBLE sets doubleConnection, and every other type counts as
            // single; PrintResultData relies on this flag to choose between the Single and Double
            // capacity casts.
            if (projectData.connectionType == ConnectionType.DOUBLE)
            {
                calculate.doubleConnection              =   true;
            }
            else
            { 
                calculate.doubleConnection              =   false;
            }
            // Rope effect, load duration and service class are copied for the later stages to use.
            calculate.ropeEffect                        =   projectData.ropeEffect;
            calculate.loadDuration                      =   projectData.loads.duration;
            calculate.serviceClass                      =   projectData.loads.serviceClass;
        }

        private static void PopulatePrechecksList(List<string> prechecks)
        {
        }

        /// <summary>
        /// Populates screw project data for calculation. Comes from GUI screw win selections
        /// </summary>
        private static void PopulateScrewProjectData()
        {
            // d and length come from the project's fastener and are replaced later per diameter
            // and per length, so only the hard precheck and Evaluate work with these values.
            calculate.screwData.d           =   projectData.fastener.diameter.d;
            calculate.screwData.length      =   projectData.fastener.length.l;
            calculate.screwData.headType    =   projectData.fastener.headType;
            // The partial factor comes from GammaMc1, and the two characteristic densities repeat
            // the member densities that PopulateCalcProjectData writes to geometryData.
            calculate.screwData.gammamc     =   projectData.loads.gammaFactors.GammaMc1;
            calculate.screwData.rhok1       =   projectData.projectArea.mainMember.material.rho_k;
            calculate.screwData.rhok2       =   projectData.projectArea.secondMember.material.rho_k;
        }

        /// <summary>
        /// Populates dowel data for calculation. Comes from MDB current diameter diagram.
        /// </summary>
        /// <param name="screwDiameter">MDB database diameter diagram</param>
        private static void PopulateDowelData(Screw_diameter screwDiameter)
        {
            // Each database field is cast explicitly to double; lhead is filled from i_head and
            // dhead from dh.
            calculate.screwData.def         =   (double)screwDiameter.d_eff;
            calculate.screwData.d1          =   (double)screwDiameter.d1;
            calculate.screwData.Myk         =   (double)screwDiameter.my_k;
            calculate.screwData.faxk        =   (double)screwDiameter.fax_k;
            calculate.screwData.rhok1a      =   (double)screwDiameter.rho_a1;
            calculate.screwData.rhok2a      =   (double)screwDiameter.rho_a2;
            calculate.screwData.fheadk      =   (double)screwDiameter.fhead_k;
            calculate.screwData.ftensk      =   (double)screwDiameter.ftens_k;
            calculate.screwData.lhead       =   (double)screwDiameter.i_head;
            calculate.screwData.dhead       =   (double)screwDiameter.dh;
            // Overwrites the project-fastener d set by PopulateScrewProjectData with the database
            // diameter.
            calculate.screwData.d           =   (double)screwDiameter.d;
        }

        /// <summary>
        /// Populates characteristic charge of the dowel. Comes from MDB library tables.
        /// </summary>
        /// <param name="material">MDB materials tables</param>
        /// <param name="table">MDB library table name</param>
        /// <param name="line">MDB library ID</param>
        private static void PopulateFu(GALDAVO.Data.Material material, string table, int line)
        {
            // fu stays 0 when the table name matches none of the cases, and that 0 is what reaches
            // screwData.fu.
            double fu = 0;

            // The name is lowercased before matching, so "Lib_S_Coa" and "LIB_S_COA" select the
            // same table.
            switch (table.ToLower())
            {
                case "lib_s_coa":
                    // Each table supplies a different column: fu for the first table, fu_16 for
                    // the second and Rm_le8 for the third, each found by matching the row ID to
                    // line.
                    fu = material.Lib_S_Coa.Find(x => x.ID == line).fu;
                    break;
                case "lib_s_car":
                    fu = material.Lib_S_Car.Find(x => x.ID == line).fu_16;
                    break;
                case "lib_s_stai":
                    fu = material.Lib_S_Stai.Find(x => x.ID == line).Rm_le8;
                    break;
                default: 
                    break;
            }
            // Written even on the default branch, so a dowel with an unknown table does not
            // inherit the previous dowel's fu.
            calculate.screwData.fu = fu;
        }

        /// <summary>
        /// Populates dowel length specific data for calculation.
        /// </summary>
        /// <param name="screwLength">Current dowel length diagram</param>
        private static void PopulateLengthData(Screw_length screwLength)
        {
            // Called for each length just before length validation, so each calculation sees its
            // own length and lg.
            calculate.screwData.length      =   (double)screwLength.l;
            calculate.screwData.lg          =   (double)screwLength.lg;
        }

        /// <summary>
        /// Writes the GUI inputs and the evaluated geometry; it needs an open tw, and DoCalculation
        /// calls it only after Evaluate.
        /// </summary>
        private static void PrintProjectAndEvalData()
        {
            DoCalc.tw.WriteLine("GUI INPUTS:");
            DoCalc.tw.WriteLine();

            DoCalc.tw.WriteLine("\tGENERIC DATA:");
            DoCalc.tw.WriteLine("\t\tYg\t\t: " + projectData.loads.partialSafetyFactors.yg);
            DoCalc.tw.WriteLine("\t\tYq\t\t: " + projectData.loads.partialSafetyFactors.yq);
            DoCalc.tw.WriteLine("\t\tFg\t\t: " + projectData.loads.permanentLoad);
            DoCalc.tw.WriteLine("\t\tFq\t\t: " + projectData.loads.variableLoad);
            // F_sd is read from the calculation geometry rather than from the project loads
            // printed above it.
            DoCalc.tw.WriteLine("\t\tF_sd\t: " + calculate.geometryData.designLoad);
            DoCalc.tw.WriteLine();

            DoCalc.tw.WriteLine("\tROWS AND SPACING:");
            DoCalc.tw.WriteLine("\t\tDirection 1 Screws: " + projectData.projectArea.npar + " Spacing: " + projectData.projectArea.spar);
            DoCalc.tw.WriteLine("\t\tDirection 2 Screws: " + projectData.projectArea.nper + " Spacing: " + projectData.projectArea.sper);

            DoCalc.tw.WriteLine("\tMEMBERS DATA:");

            DoCalc.tw.WriteLine("\t\tMember 1:");
            DoCalc.tw.WriteLine("\t\tWidth:\t\t" + projectData.projectArea.mainMember.width);
            DoCalc.tw.WriteLine("\t\tHeight:\t\t" + projectData.projectArea.mainMember.height);
            DoCalc.tw.WriteLine("\t\tAlpha:\t\t" + projectData.projectArea.mainMember.loadAngle);
            DoCalc.tw.WriteLine("\t\tMaterial category:\t\t" + projectData.projectArea.mainMember.material.category.ToString());
            DoCalc.tw.WriteLine("\t\tMaterial name:\t\t" + projectData.projectArea.mainMember.material.name.ToString());
            DoCalc.tw.WriteLine("\t\tMaterial rho_k:\t\t" + projectData.projectArea.mainMember.material.rho_k.ToString());

            DoCalc.tw.WriteLine("\t\tMember 2:");
            DoCalc.tw.WriteLine("\t\tWidth:\t\t" + projectData.projectArea.secondMember.width);
            DoCalc.tw.WriteLine("\t\tHeight:\t\t" + projectData.projectArea.secondMember.height);
            DoCalc.tw.WriteLine("\t\tAlpha:\t\t" + projectData.projectArea.secondMember.loadAngle);
            DoCalc.tw.WriteLine("\t\tMaterial category:\t\t" + projectData.projectArea.secondMember.material.category.ToString());
            DoCalc.tw.WriteLine("\t\tMaterial name:\t\t" + projectData.projectArea.secondMember.material.name.ToString());
            DoCalc.tw.WriteLine("\t\tMaterial rho_k:\t\t" + projectData.projectArea.secondMember.material.rho_k.ToString());
            DoCalc.tw.WriteLine();
            DoCalc.tw.WriteLine();

            DoCalc.tw.WriteLine("EVALUATION DATA:");
            DoCalc.tw.WriteLine();

            // Coordinate blocks print in the order system 1 with the centroid, then system 0, then
            // system 2.
            DoCalc.tw.WriteLine("\tCOORDINATES:");
            DoCalc.tw.WriteLine("\t\tSystem 1:");
            foreach (Point pt in calculate.geometryData.system1.coordinates)
            {
                DoCalc.tw.WriteLine("\tX: " + pt.X + " Y: " + pt.Y);
            }
            DoCalc.tw.WriteLine("\t\tCentroid:");
            DoCalc.tw.WriteLine("\t\tX: " + calculate.geometryData.centroid.X + " Y: " + calculate.geometryData.centroid.Y);
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\t\tSystem 0:");
            foreach (Point pt in calculate.geometryData.system0.coordinates)
            {
                DoCalc.tw.WriteLine("\t\tX: " + pt.X + " Y: " + pt.Y);
            }
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\t\tSystem 2:");
            foreach (Point pt in calculate.geometryData.system2.coordinates)
            {
                DoCalc.tw.WriteLine("\t\tX: " + pt.X + " Y: " + pt.Y);
            }
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\tPENETRATION:");
            DoCalc.tw.WriteLine("\t\tMember 1: " + calculate.geometryData.penetration.lef1);
            DoCalc.tw.WriteLine("\t\tMember 2: " + calculate.geometryData.penetration.lef2);
            DoCalc.tw.WriteLine();

            // Lateral efficiency factors are printed both with respect to alpha and parallel to
            // grain, and axial factors follow for each member.
            DoCalc.tw.WriteLine("\tEFFICIENCY FACTOR:");
            DoCalc.tw.WriteLine("\t\tFastener laterally loaded:");
            DoCalc.tw.WriteLine("\t\tMember 1 with respect to alpha:\t\t" + calculate.geometryData.member1.numberOfFastener.laterallyLoadedFasteners.psiefla);
            DoCalc.tw.WriteLine("\t\tMember 2 with respect to alpha:\t\t" + calculate.geometryData.member2.numberOfFastener.laterallyLoadedFasteners.psiefla);
            DoCalc.tw.WriteLine("\t\tMember 1 parallel to grain: " + calculate.geometryData.member1.numberOfFastener.laterallyLoadedFasteners.psiefl);
            DoCalc.tw.WriteLine("\t\tMember 2 parallel to grain: " + calculate.geometryData.member2.numberOfFastener.laterallyLoadedFasteners.psiefl);
            DoCalc.tw.WriteLine();

            DoCalc.tw.WriteLine("\t\tFastener axially loaded");
            DoCalc.tw.WriteLine("\t\tMember 1: " + calculate.geometryData.member1.numberOfFastener.axiallyLoadedFasteners.psiefa);
            DoCalc.tw.WriteLine("\t\tMember 2: " + calculate.geometryData.member2.numberOfFastener.axiallyLoadedFasteners.psiefa);
            DoCalc.tw.WriteLine();

            // he values come from geometryData, so they reflect the current diameter's evaluation.
            DoCalc.tw.WriteLine("EDGE AND SPACING:");
            DoCalc.tw.WriteLine("\t\tMember 1:");
            DoCalc.tw.WriteLine("\t\t\tEvaluated He:\t\t" + calculate.geometryData.member1.he);
            DoCalc.tw.WriteLine();
            DoCalc.tw.WriteLine("\t\tMember 2:");
            DoCalc.tw.WriteLine("\t\t\tEvaluated He:\t\t" + calculate.geometryData.member2.he);
            DoCalc.tw.WriteLine();
        }

        /// <summary>
        /// Called both after a failed hard precheck and after diameter validation, so it shows
        /// whichever verification state geometryData holds at that point.
        /// </summary>
        private static void PrintPrecheckCalculatedData()
        {
            DoCalc.tw.WriteLine("EDGE AND SPACING VERIFICATION:");

            DoCalc.tw.WriteLine("\tMember 1:");
            DoCalc.tw.WriteLine("\t\tSpacing:");
            DoCalc.tw.WriteLine("\t\t\ta1EC5:\t" + calculate.geometryData.member1.edge.s1);
            // Member 1 lines read as project spacing, required spacing, then the verification
            // flag; the ">" is label text only, and the flag comes from edgeVerification.
            DoCalc.tw.WriteLine("\t\t\t\tSpacing parallel (a1) verification:\t\t\t" + projectData.projectArea.spar + "\t>\t" + calculate.geometryData.member1.edge.s1 + "\t--->\t" + calculate.geometryData.member1.edgeVerification.spacing.spacingParallel_a1Verified.ToString());
            DoCalc.tw.WriteLine("\t\t\ta2EC5:\t" + calculate.geometryData.member1.edge.s2);
            DoCalc.tw.WriteLine("\t\t\t\tSpacing perpendicular (a2) verification:\t" + projectData.projectArea.sper + "\t>\t" + calculate.geometryData.member1.edge.s2 + "\t--->\t" + calculate.geometryData.member1.edgeVerification.spacing.spacingPerpendicular_a2Verified.ToString());
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\t\tEdge 3:");
            // An edge value of exactly 0 is printed as "-" instead of a number.
            DoCalc.tw.WriteLine("\t\t\ta3t:\t" + (calculate.geometryData.member1.edge.edge3t == 0 ? "-" : calculate.geometryData.member1.edge.edge3t.ToString()));
            DoCalc.tw.WriteLine("\t\t\ta3c:\t" + (calculate.geometryData.member1.edge.edge3c == 0 ? "-" : calculate.geometryData.member1.edge.edge3c.ToString()));
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\t\tEdge 4:");
            DoCalc.tw.WriteLine("\t\t\ta4t:\t" + calculate.geometryData.member1.edge.edge4t);
            // Loaded and unloaded edge lines show the verification value, the required a4 distance
            // and the resulting flag.
            DoCalc.tw.WriteLine("\t\t\t\t\tLoaded edge (a4t) verification:\t\t" + calculate.geometryData.member1.edgeVerification.edge4.loaded_val + "\t>\t" + calculate.geometryData.member1.edge.edge4t + "\t--->\t" + calculate.geometryData.member1.edgeVerification.edge4.loadedEdgeVerified.ToString());
            DoCalc.tw.WriteLine("\t\t\ta4c:\t" + calculate.geometryData.member1.edge.edge4c);
            DoCalc.tw.WriteLine("\t\t\t\t\tUnoaded edge (a4c) verification:\t" + calculate.geometryData.member1.edgeVerification.edge4.unloaded_val + "\t>\t" + calculate.geometryData.member1.edge.edge4c + "\t--->\t" + calculate.geometryData.member1.edgeVerification.edge4.unloadedEdgeVerified.ToString());
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\tMember 2:");
            DoCalc.tw.WriteLine("\t\tSpacing:");
            DoCalc.tw.WriteLine("\t\t\ta1EC5:\t" + calculate.geometryData.member2.edge.s1);
            // For member 2 the spacing lines print the flag followed by the diff matrices through
            // PrintMatrix, instead of the project spacing.
            DoCalc.tw.WriteLine("\t\t\t\tSpacing parallel (a1) verification:\t\t" + calculate.geometryData.member2.edgeVerification.spacing.spacingParallel_a1Verified);
            DoCalc.tw.WriteLine("\t\t\t\tdiff_x:\n"+PrintMatrix(calculate.geometryData.member2.edgeVerification.spacing.diff_x));
            DoCalc.tw.WriteLine("\t\t\ta2EC5:\t" + calculate.geometryData.member2.edge.s2);
            DoCalc.tw.WriteLine("\t\t\t\tSpacing perpendicular (a2) verification:\t" + calculate.geometryData.member2.edgeVerification.spacing.spacingPerpendicular_a2Verified);
            DoCalc.tw.WriteLine("\t\t\t\tdiff_y:\n" + PrintMatrix(calculate.geometryData.member2.edgeVerification.spacing.diff_y));
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\t\tEdge 3:");
            DoCalc.tw.WriteLine("\t\t\ta3t:\t" + (calculate.geometryData.member2.edge.edge3t == 0 ? "-" : calculate.geometryData.member2.edge.edge3t.ToString()));
            DoCalc.tw.WriteLine("\t\t\ta3c:\t" + (calculate.geometryData.member2.edge.edge3c == 0 ? "-" : calculate.geometryData.member2.edge.edge3c.ToString()));
            DoCalc.tw.WriteLine("");

            DoCalc.tw.WriteLine("\t\tEdge 4:");
            DoCalc.tw.WriteLine("\t\t\ta4t:\t" + calculate.geometryData.member2.edge.edge4t);
            // The ">=" in member 2's lines is label text only; the flags themselves come from
            // edgeVerification.
            DoCalc.tw.WriteLine("\t\t\t\tLoaded edge (a4t) verification:\t\t" + calculate.geometryData.member2.edgeVerification.edge4.loaded_val + "\t>=\t" + calculate.geometryData.member2.edge.edge4t + "\t--->\t" + calculate.geometryData.member2.edgeVerification.edge4.loadedEdgeVerified.ToString());
            DoCalc.tw.WriteLine("\t\t\ta4c:\t" + calculate.geometryData.member2.edge.edge4c);
            DoCalc.tw.WriteLine("\t\t\t\tUnoaded edge (a4c) verification:\t" + calculate.geometryData.member2.edgeVerification.edge4.unloaded_val + "\t>=\t" + calculate.geometryData.member2.edge.edge4c + "\t--->\t" + calculate.geometryData.member2.edgeVerification.edge4.unloadedEdgeVerified.ToString());
            DoCalc.tw.WriteLine("");
        }

        /// <summary>
        /// Formats a jagged array one row per line, each row prefixed by five tabs and each value
        /// by a space. For example, [[1, 2], [3]] gives "\t\t\t\t\t 1 2\n\t\t\t\t\t 3\n"; an empty
        /// array gives "".
        /// </summary>
        private static string PrintMatrix(double[][] matrix)
        {
            int rows = matrix.Length;
            int columns;
            string matrixPrint = "";

            for (int row = 0; row < rows; row++)
            {
                // Column count is read per row, so rows of different lengths print correctly.
                columns = matrix[row].Length;
                matrixPrint += "\t\t\t\t\t";
                for (int column = 0; column < columns; column++)
                {
                    matrixPrint += " " + matrix[row][column];
                }
                matrixPrint += "\n";
            }
            return matrixPrint;
        }
        /// <summary>
        /// Called right after StartCalc for a calculated length, so resultData holds that length's
        /// results when it is printed.
        /// </summary>
        private static void PrintResultData(string screwProductCode)
        {
            DoCalc.tw.WriteLine("RESULT DATA OF: " + screwProductCode);
             
            DoCalc.tw.WriteLine("\tSTRENGTH:");
            DoCalc.tw.WriteLine("\t\tYield strength myk: " + calculate.resultData.resultMember1.strength.yieldStrength.myk);
            DoCalc.tw.WriteLine();
             
            DoCalc.tw.WriteLine("\t\tEmbedment strength:");
            DoCalc.tw.WriteLine("\t\t\tMember 1:");
            DoCalc.tw.WriteLine("\t\t\tfh0k:  " + calculate.resultData.resultMember1.strength.embedmentStrength.fh0k);
            DoCalc.tw.WriteLine("\t\t\tfha1k: " + calculate.resultData.resultMember1.strength.embedmentStrength.fha1k);
            DoCalc.tw.WriteLine("\t\t\tfha2k: " + calculate.resultData.resultMember1.strength.embedmentStrength.fha2k);
            DoCalc.tw.WriteLine();
             
            DoCalc.tw.WriteLine("\t\t\tMember 2:");
            DoCalc.tw.WriteLine("\t\t\tfh0k:  " + calculate.resultData.resultMember2.strength.embedmentStrength.fh0k);
            DoCalc.tw.WriteLine("\t\t\tfha1k: " + calculate.resultData.resultMember2.strength.embedmentStrength.fha1k);
            DoCalc.tw.WriteLine("\t\t\tfha2k: " + calculate.resultData.resultMember2.strength.embedmentStrength.fha2k);
            DoCalc.tw.WriteLine();
            
            DoCalc.tw.WriteLine("\t\tWithdrawal strength: ");
            // Withdrawal, head pull-through and tensile values are read from the per-member
            // strength results.
            DoCalc.tw.WriteLine("\t\t\tMember 1 faxk0: " + calculate.resultData.resultMember1.strength.withdrowallStrength.faxk);
            DoCalc.tw.WriteLine("\t\t\tMember 2 faxk0: " + calculate.resultData.resultMember2.strength.withdrowallStrength.faxk);
            DoCalc.tw.WriteLine();
            
            DoCalc.tw.WriteLine("\t\tHead pull-through strength:");
            DoCalc.tw.WriteLine("\t\t\tMember 1 fheadk: " + calculate.resultData.resultMember1.strength.headPullThrougthStrength.fheadk);
            DoCalc.tw.WriteLine("\t\t\tMember 2 fheadk: " + calculate.resultData.resultMember2.strength.headPullThrougthStrength.fheadk);
            DoCalc.tw.WriteLine();
            
            DoCalc.tw.WriteLine("\t\tTensile strength ftensk: " + calculate.resultData.resultMember1.strength.tensileStrength.tensile);
            DoCalc.tw.WriteLine();
            
             
            // Axial section combines penetration and efficiency factors from geometryData with
            // capacities from resultData.
            DoCalc.tw.WriteLine("\tAXIAL BEARING CAPACITY:");
            DoCalc.tw.WriteLine("\t\tMember 1:");
            DoCalc.tw.WriteLine("\t\t\tlef:\t\t" + calculate.geometryData.penetration.lef1);
            DoCalc.tw.WriteLine("\t\t\tfhok:\t\t" + calculate.resultData.resultMember1.strength.embedmentStrength.fh0k);
            DoCalc.tw.WriteLine("\t\t\tfheadk:\t\t" + calculate.resultData.resultMember1.strength.headPullThrougthStrength.fheadk);
            DoCalc.tw.WriteLine("\t\t\tK90:\t\t" + calculate.resultData.resultMember1.strength.embedmentStrength.k90);
            DoCalc.tw.WriteLine("\t\t\tpsi_efa:\t" + calculate.geometryData.member1.numberOfFastener.axiallyLoadedFasteners.psiefa);
            DoCalc.tw.WriteLine("\t\t\tf_axrkef:\t" + calculate.resultData.characteristicAxialCapacity.faxrkef1);
            DoCalc.tw.WriteLine("\t\tMember 2:");
            DoCalc.tw.WriteLine("\t\t\tlef:\t\t" + calculate.geometryData.penetration.lef2);
            DoCalc.tw.WriteLine("\t\t\tfhok:\t\t" + calculate.resultData.resultMember2.strength.embedmentStrength.fh0k);
            DoCalc.tw.WriteLine("\t\t\tfheadk:\t\t" + calculate.resultData.resultMember2.strength.headPullThrougthStrength.fheadk);
            DoCalc.tw.WriteLine("\t\t\tK90:\t\t" + calculate.resultData.resultMember2.strength.embedmentStrength.k90);
            DoCalc.tw.WriteLine("\t\t\tpsi_efa:\t" + calculate.geometryData.member2.numberOfFastener.axiallyLoadedFasteners.psiefa);
            DoCalc.tw.WriteLine("\t\t\tf_axrkef:\t" + calculate.resultData.characteristicAxialCapacity.faxrkef2);
            DoCalc.tw.WriteLine("\t\tGeneral:");
            DoCalc.tw.WriteLine("\t\t\tf_headrkef:\t" + calculate.resultData.characteristicAxialCapacity.fheadrkef);
            DoCalc.tw.WriteLine("\t\t\tf_trkef:\t" + calculate.resultData.characteristicAxialCapacity.ftrkef);
            DoCalc.tw.WriteLine("\t\t\tf_axrkef:\t" + calculate.resultData.characteristicAxialCapacity.faxrkef);
            DoCalc.tw.WriteLine();
            

            DoCalc.tw.WriteLine("\tLATERAL BEARING CAPACITY PARALLEL TO THE GRAIN:");
            DoCalc.tw.WriteLine("Considered angles for members 1/2: alpha1 and alpha2");
            // For single connections, the connection-level lateral factors are printed here; for
            // double connections this block prints nothing.
            if (calculate.doubleConnection == false)
            {
                // The cast follows doubleConnection and throws InvalidCastException if the stored
                // object is of the other kind; inside DoCalculation's try this ends the run with
                // the exception message.
                CharacteristicLateralLoadBearingCapacitySingle res = (CharacteristicLateralLoadBearingCapacitySingle)calculate.resultData.characteristicLateralLoadBearingCapacity;
                DoCalc.tw.WriteLine("\t\t\ta1:\t\t" + res.a1);
                DoCalc.tw.WriteLine("\t\t\tb1:\t\t" + res.b1);
                DoCalc.tw.WriteLine("\t\t\tjhc1:\t" + res.jhc1);
                DoCalc.tw.WriteLine("\t\t\tjhd1:\t" + res.jhd1);
                DoCalc.tw.WriteLine("\t\t\tjhe1:\t" + res.jhe1);
                DoCalc.tw.WriteLine("\t\t\tjhf1:\t" + res.jhf1);
            }
            DoCalc.tw.WriteLine("\t\tMember 1 (Considered angles for members 1/2: 0 and alpha1):");
            DoCalc.tw.WriteLine("\t\t\tpsi_efla:" + calculate.geometryData.member1.numberOfFastener.laterallyLoadedFasteners.psiefla);
            DoCalc.tw.WriteLine("\t\t\tk_mod:\t" + calculate.resultData.resultMember1.lateralLoadBearingDesignFactors.kmodc);
            DoCalc.tw.WriteLine("\t\t\tpsi_d:\t" + calculate.resultData.resultMember1.lateralLoadBearingDesignFactors.psid);
            if (calculate.doubleConnection == false)
            {
                // Per-member capacity uses the Single or Double field set depending on the
                // connection type, mirroring the cast rule above.
                CharacteristicLateralLoadBearingCapacitySingle res = (CharacteristicLateralLoadBearingCapacitySingle)calculate.resultData.resultMember1.characteristicLateralLoadBearingCapacity;
                DoCalc.tw.WriteLine("\t\t\ta1:\t\t" + res.a1);
                DoCalc.tw.WriteLine("\t\t\tb1:\t\t" + res.b1);
                DoCalc.tw.WriteLine("\t\t\tjhc1:\t" + res.jhc1);
                DoCalc.tw.WriteLine("\t\t\tjhd1:\t" + res.jhd1);
                DoCalc.tw.WriteLine("\t\t\tjhe1:\t" + res.jhe1);
                DoCalc.tw.WriteLine("\t\t\tjhf1:\t" + res.jhf1);
            }
            else
            {
                CharacteristicLateralLoadBearingCapacityDouble res = (CharacteristicLateralLoadBearingCapacityDouble)calculate.resultData.resultMember1.characteristicLateralLoadBearingCapacity;
                DoCalc.tw.WriteLine("\t\t\tg2:\t\t" + res.g2);
                DoCalc.tw.WriteLine("\t\t\th2:\t\t" + res.h2);
                DoCalc.tw.WriteLine("\t\t\tjhj2:\t" + res.jhj2);
                DoCalc.tw.WriteLine("\t\t\tjhk2:\t" + res.jhk2);
            }
            
            // re and fvrk are read through the common type, so they print for both connection
            // types.
            DoCalc.tw.WriteLine("\t\t\tre:\t\t" + calculate.resultData.resultMember1.characteristicLateralLoadBearingCapacity.re);
            DoCalc.tw.WriteLine("\t\t\tfvrk0:\t" + calculate.resultData.resultMember1.characteristicLateralLoadBearingCapacity.fvrk);

            DoCalc.tw.WriteLine("\t\tMember 2 (Considered angles for members 1/2: alpha2 and 0):");
            DoCalc.tw.WriteLine("\t\t\tpsi_efla:" + calculate.geometryData.member2.numberOfFastener.laterallyLoadedFasteners.psiefla);
            DoCalc.tw.WriteLine("\t\t\tk_mod:\t" + calculate.resultData.resultMember2.lateralLoadBearingDesignFactors.kmodc);
            DoCalc.tw.WriteLine("\t\t\tpsi_d:\t" + calculate.resultData.resultMember2.lateralLoadBearingDesignFactors.psid);
            if (calculate.doubleConnection == false)
            {
                CharacteristicLateralLoadBearingCapacitySingle res = (CharacteristicLateralLoadBearingCapacitySingle)calculate.resultData.resultMember2.characteristicLateralLoadBearingCapacity;
                DoCalc.tw.WriteLine("\t\t\ta1:\t\t" + res.a1);
                DoCalc.tw.WriteLine("\t\t\tb1:\t\t" + res.b1);
                DoCalc.tw.WriteLine("\t\t\tjhc1:\t" + res.jhc1);
                DoCalc.tw.WriteLine("\t\t\tjhd1:\t" + res.jhd1);
                DoCalc.tw.WriteLine("\t\t\tjhe1:\t" + res.jhe1);
                DoCalc.tw.WriteLine("\t\t\tjhf1:\t" + res.jhf1);
            }
            else
            {
                CharacteristicLateralLoadBearingCapacityDouble res = (CharacteristicLateralLoadBearingCapacityDouble)calculate.resultData.resultMember2.characteristicLateralLoadBearingCapacity;
                DoCalc.tw.WriteLine("\t\t\tg2:\t\t" + res.g2);
                DoCalc.tw.WriteLine("\t\t\th2:\t\t" + res.h2);
                DoCalc.tw.WriteLine("\t\t\tjhj2:\t" + res.jhj2);
                DoCalc.tw.WriteLine("\t\t\tjhk2:\t" + res.jhk2);
            }
            
            DoCalc.tw.WriteLine("\t\t\tre:\t\t" + calculate.resultData.resultMember2.characteristicLateralLoadBearingCapacity.re);
            DoCalc.tw.WriteLine("\t\t\tfvrk0:\t" + calculate.resultData.resultMember2.characteristicLateralLoadBearingCapacity.fvrk);
            DoCalc.tw.WriteLine("");

            // Reads the same connection-level object as the first lateral block, but under
            // "a"-suffixed labels.
            DoCalc.tw.WriteLine("\tLATERAL BEARING CAPACITY WITH ANGLE TO GRAIN:");
            if (calculate.doubleConnection == false)
            {
                CharacteristicLateralLoadBearingCapacitySingle res = (CharacteristicLateralLoadBearingCapacitySingle)calculate.resultData.characteristicLateralLoadBearingCapacity;
                DoCalc.tw.WriteLine("\t\t\ta1a:\t\t" + res.a1);
                DoCalc.tw.WriteLine("\t\t\tb1a:\t\t" + res.b1);
                DoCalc.tw.WriteLine("\t\t\tjhc1a:\t\t" + res.jhc1);
                DoCalc.tw.WriteLine("\t\t\tjhd1a:\t\t" + res.jhd1);
                DoCalc.tw.WriteLine("\t\t\tjhe1a:\t\t" + res.jhe1);
                DoCalc.tw.WriteLine("\t\t\tjhf1a:\t\t" + res.jhf1);
            }
            else
            {
                CharacteristicLateralLoadBearingCapacityDouble res = (CharacteristicLateralLoadBearingCapacityDouble)calculate.resultData.characteristicLateralLoadBearingCapacity;
                DoCalc.tw.WriteLine("\t\t\tg2a:\t\t" + res.g2);
                DoCalc.tw.WriteLine("\t\t\th2a:\t\t" + res.h2);
                DoCalc.tw.WriteLine("\t\t\tjhj2a:\t\t" + res.jhj2);
                DoCalc.tw.WriteLine("\t\t\tjhk2a:\t\t" + res.jhk2);
            }
            DoCalc.tw.WriteLine("\t\t\trea:\t\t" + calculate.resultData.characteristicLateralLoadBearingCapacity.re);
            DoCalc.tw.WriteLine("\t\t\tfvrka:\t" + calculate.resultData.characteristicLateralLoadBearingCapacity.fvrk);
            DoCalc.tw.WriteLine();
            
            // Member 1's and member 2's fvrk90c and then the connection's fvrd90c all print under
            // the label fvrd90c.
            DoCalc.tw.WriteLine("\tSPLITTING CAPACITY:");
            DoCalc.tw.WriteLine("\t\tfvrd90c:\t" + calculate.resultData.resultMember1.splittingCapacity.fvrk90c);
            DoCalc.tw.WriteLine("\t\tfvrd90c:\t" + calculate.resultData.resultMember2.splittingCapacity.fvrk90c);
            DoCalc.tw.WriteLine("\t\tfvrd90c:\t" + calculate.resultData.fvrd90c);
            DoCalc.tw.WriteLine();
            
            // The design capacity, design load and unity factor uf close the block; uf is the same
            // value stored in the result row.
            DoCalc.tw.WriteLine("\tDESIGN VALUES FOR CONNECTION CAPACITY:");
            DoCalc.tw.WriteLine("\t\tfvrdefc:\t" + calculate.resultData.fvrdefc);
            DoCalc.tw.WriteLine("\t\tF_sd:\t" + calculate.geometryData.designLoad);
            DoCalc.tw.WriteLine("\t\tUF:\t" + calculate.resultData.uf);
        }
    }
}
