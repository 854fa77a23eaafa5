/*
 * Turns a project's connector choice into a list of localized warning texts, one per failed rule;
 * an empty list means no warnings. StartValidation picks the angle bracket, joist hanger or post
 * base path from the project's plate family. Each path compares the project's loads, member
 * materials, member sizes, fastener sizes and service class against the Condition_use rows of the
 * chosen plate. Small helpers each answer one question by searching those rows. One result list is
 * handed from check to check, so warnings build up in the order the checks run.
 */
using System.Collections.Generic;
using System.Linq;

using GARVEDOR.Project;
using GARVEDOR.Calculate;

using GALDAVO.Data;
using Material = GALDAVO.Data.Material;


namespace GARVEDOR
{
    public static class Validate
    {
        /// <summary>
        /// Every rule reads its type, table and name keys from this shared field, so it must be
        /// assigned before StartValidation is called or any validation throws.
        /// </summary>
        public static DB_Assertion DB_Assertion;


        /// <summary>
        /// Dispatches on projectData.platesType; an unrecognised family returns an empty list,
        /// which looks the same as a connector that passes every rule.
        /// </summary>
        public static List<string> StartValidation(Base projectData, CalcLoads loads, List<Condition_use> conditionUse, Plate plate, 
            Items_Simplified_geom simplGeom, Material materials)
        {
            List<string> result = new List<string>();

            switch (projectData.platesType)
            {
                case PlatesType.ANGLE_BRACKETS:
                    result = ValidateAngleBrackets(projectData, loads, plate, materials, conditionUse, simplGeom);
                    break;
                case PlatesType.JOIST_HANGER:
                    result = ValidateJoistHanger(projectData, loads, plate, materials, conditionUse, simplGeom);
                    break;
                case PlatesType.POST_BASE:
                    result = ValidatePostBase(projectData, loads, plate, materials, conditionUse, simplGeom);
                    break;
                default:
                    result = new List<string>();
                    break;
            }

            return result;
        }

        //common check for core materials
        private static bool CheckMaterial(Project.Material material, List<Condition_use> conditionUse, string memberType)
        {
            // True when any condition row names the member's library table, covers the member
            // through select_all or a matching select_ID, and has the requested member type.
            // Example: a member from table T with ID 7 passes on a row {T, ID 7, memberType} or
            // {T, select_all, memberType}, but not on a row {T, ID 7} of another type.
            return conditionUse.Exists(x => x.conditions_lib.Exists(y =>
            {
                if (y.select_table == material.library)
                {
                    if (y.select_all || y.select_ID == material.ID)
                    {
                        return y.type == memberType;
                    }
                }
                return false;
            }));
        }

        //service class check
        private static bool CheckServiceClass(List<Condition_use> conditionUse, Material materials, int SC)
        {
            // True when at least one fastener row of joist, component 2 or post type, taken from
            // the smart screw table, allows a service class at least as high as the project's.
            // Rows from any other table never count, so fasteners drawn only from the anchor table
            // fail this check. Single throws if select_ID matches no screw or more than one.
            return conditionUse.Exists(x => x.conditions_lib.Exists(y =>
            {
                if (y.type.Equals(DB_Assertion.fastenerJoist) || y.type.Equals(DB_Assertion.fastenerComponent2) || y.type.Equals(DB_Assertion.fastenerPost))
                {
                    if (y.select_table.Equals(DB_Assertion.libSmartScrew))
                    {
                        return materials.Lib_Smart_screw.Single(z => z.ID == y.select_ID).service_class >= SC;
                    }
                }
                return false;
            }));
        }
 
        //check dimensions of screw fastener according to length 
        //return false if fastener is too long
        private static bool CheckLibSmartScrewLength(List<Condition_use> conditionUse, string fastenerType, Material materials, double inputProjectData)
        {
            // True when any row of the given fastener type from the smart screw table has a length
            // no greater than the allowed value. The && chain reaches Single only when both type
            // and table match. Example: a limit of 90 passes an 80 screw and fails a 100 screw.
            return conditionUse.Exists(x => x.conditions_lib.Exists(y =>
            {
                return y.type.Equals(fastenerType) && y.select_table.Equals(DB_Assertion.libSmartScrew) &&
                    materials.Lib_Smart_screw.Single(z => z.ID == y.select_ID).length <= inputProjectData;
            }));
        }

        //check dimensions of anchor bolt
        //return false if anchor bolt is too long
        private static bool CheckLibSmartAnchorEmbDepth(List<Condition_use> conditionUse, string fastenerType, Material materials, double inputProjectData)
        {
            // Same rule for anchors, measured by embedment depth against the smart anchor table.
            // Example: a member 160 high gives a limit of 150, so an anchor with embed_depth 120
            // passes.
            return conditionUse.Exists(x => x.conditions_lib.Exists(y =>
            {
                return y.type.Equals(fastenerType) && y.select_table.Equals(DB_Assertion.LibSmartAnchor) &&
                    materials.Lib_Smart_Anchor.Single(z => z.ID == y.select_ID).embed_depth <= inputProjectData;
            }));
        }


        private static List<string> ValidateAngleBrackets(Base projectData, CalcLoads calcLoads, Plate plate, Material materials,
            List<Condition_use> conditionUse, Items_Simplified_geom simplGeom)
        { 
            List<string> result = new List<string>();
            
            // The plate's element must equal the angle bracket key exactly; otherwise only this
            // one warning is returned and no later check runs.
            string type = DB_Assertion.angle_brackets;
            //common control if particular plate is suitable selected family
            if (!plate.element.Equals(type))
            {
                result.Add(Helper.Helper.getWords("0099"));
                return result;
            }

            //common check if world is owerlaping fro particular plate
            string connection = DB_Assertion.connection_type;
            // Passes when any row carries the shared connection type key; a miss adds a warning,
            // but the checks go on.
            if (!conditionUse.Exists(x => x.type_connection.Equals(connection)))
            {
                result.Add(Helper.Helper.getWords("0100"));
            }

            //wood loading
            List<double> loads = calcLoads.GetLoads();
            // Every non-zero load component must be covered by a row with the matching load label.
            result = AngleBracketsLoadsCheck(result, loads, conditionUse);

            //wood type check
            if (!CheckMaterial(projectData.mainMember.material, conditionUse, DB_Assertion.materialComponent1))
            {
                result.Add(Helper.Helper.getWords("0101"));
            }
            if (!CheckMaterial(projectData.secondMember.material, conditionUse, DB_Assertion.materialComponent2))
            {
                result.Add(Helper.Helper.getWords("0102"));
            }

            //horiontal or purlin or others
            int nonZeroLoads = loads.RemoveAll(x => x != 0);
            // Only a single non-zero component on a purlin plate takes the purlin rules; every
            // other case, including a purlin with several loads, goes to ValidateOthers.
            if (nonZeroLoads == 1 && plate.Element_type.name.Equals(DB_Assertion.purlin))
            {
                result = ValidatePurlin(result, projectData, plate, materials, conditionUse, simplGeom);
            }
            else
            {
                result = ValidateOthers(nonZeroLoads, result, projectData, plate, materials, conditionUse, simplGeom);
            }
            return result;
        }

        private static List<string> AngleBracketsLoadsCheck(List<string> result, List<double> loads, List<Condition_use> conditionUse)
        {
            bool check = true;

            // The load at index i is matched to the label F(i+1), so index 0 needs a row labelled
            // F1 and index 1 needs F2. The first uncovered non-zero load stops the loop, so at
            // most one warning is added.
            for (int i = 0; i < loads.Count; i++)
            {
                if (loads[i] != 0 && !conditionUse.Exists(x => x.type_load.Equals("F" + (i + 1))))
                {
                    check = false;
                    break;
                }
            }

            if (!check)
            {
                result.Add(Helper.Helper.getWords("0103"));
            }

            return result;
        }

        private static List<string> ValidatePurlin(List<string> result, Base projectData, Plate plate,
            Material materials, List<Condition_use> conditionUse, Items_Simplified_geom simplGeom)
        {
            // Each leg must leave at least 20 of its member's height; a main member 200 high
            // allows lenght1 up to 180.
            if ((double)simplGeom.lenght1 > projectData.mainMember.height - 20 || (double)simplGeom.lenght2 > projectData.secondMember.height - 20)
            {
                result.Add(Helper.Helper.getWords("0104"));
            }

            // Screws for each member must fit within that member's width less 10 and must suit the
            // service class; other connection types get no fastener check on this path.
            if (projectData.connectionType.Equals(ConnectionType.WOOD_TO_WOOD)) //wood screw
            {
                if (!CheckLibSmartScrewLength(conditionUse, DB_Assertion.fastenerComponent1, materials, projectData.mainMember.width - 10) ||
                    !CheckLibSmartScrewLength(conditionUse, DB_Assertion.fastenerComponent2, materials, projectData.secondMember.width - 10))
                {
                    result.Add(Helper.Helper.getWords("0104"));
                }

                if (!CheckServiceClass(conditionUse, materials, projectData.loads.serviceClass))
                {
                    result.Add(Helper.Helper.getWords("0105"));
                }
            }

            return result;
        }

        /// <summary>
        /// loadsLenght is the count of non-zero load components; a count outside 1 to 3 skips the
        /// geometry checks and reaches only the fastener checks below.
        /// </summary>
        private static List<string> ValidateOthers(int loadsLenght, List<string> result, Base projectData, Plate plate,
            Material materials, List<Condition_use> conditionUse, Items_Simplified_geom simplGeom)
        {
            if (loadsLenght == 1) //H or V
            {
                if ((double)simplGeom.lenght1 > projectData.mainMember.width - 20 || (double)simplGeom.height > projectData.secondMember.height - 20)
                {
                    result.Add(Helper.Helper.getWords("0104"));
                }
            }
            else if (loadsLenght == 2) //HV
            {
                // Purlin and hold-down plates are rejected for combined loads before any size is
                // checked.
                if (plate.Element_type.name.Equals(DB_Assertion.purlin) || plate.Element_type.name.Equals(DB_Assertion.hold_down))
                {
                    result.Add(Helper.Helper.getWords("0106"));
                }
                else if ((double)simplGeom.lenght1 > projectData.mainMember.width - 20 || (double)simplGeom.height > projectData.secondMember.height - 20)
                {
                    result.Add(Helper.Helper.getWords("0104"));
                }
            }
            else if (loadsLenght == 3) //HVM
            {
                // With three components, other plates need some row whose eccentricity_ratio is at
                // least half the second member's height divided by its width. Example: height 200
                // and width 100 need a ratio of at least 1.
                if (plate.Element_type.name.Equals(DB_Assertion.purlin) || plate.Element_type.name.Equals(DB_Assertion.hold_down))
                {
                    result.Add(Helper.Helper.getWords("0106"));
                }
                else if (!conditionUse.Exists(x => (double)x.eccentricity_ratio >= projectData.secondMember.height / 2 / projectData.secondMember.width))
                {
                    result.Add(Helper.Helper.getWords("0107"));
                }
            }

            //main common controll
            if (projectData.connectionType.Equals(ConnectionType.WOOD_TO_WOOD)) //wood screw
            {
                // Unlike the purlin path, the main member's screw limit comes from its height,
                // while the second member still uses its width; a failure on either side adds one
                // shared warning.
                bool chceckScrewLength1 = CheckLibSmartScrewLength(conditionUse, DB_Assertion.fastenerComponent1, materials, projectData.mainMember.height - 10);
                bool chceckScrewLength2 = CheckLibSmartScrewLength(conditionUse, DB_Assertion.fastenerComponent2, materials, projectData.secondMember.width - 10);
                if (!chceckScrewLength1 || !chceckScrewLength2)
                {
                    result.Add(Helper.Helper.getWords("0104"));
                }

                if (!CheckServiceClass(conditionUse, materials, projectData.loads.serviceClass))
                {
                    result.Add(Helper.Helper.getWords("0105"));
                }
            }
            else //chemical anchors
            {
                // Any other connection type is treated as chemical anchors in the main member,
                // checked by embedment depth, while the second member is still checked as screws;
                // no service class check runs on this branch.
                if (!CheckLibSmartAnchorEmbDepth(conditionUse, DB_Assertion.fastenerComponent1, materials, projectData.mainMember.height - 10) ||
                    !CheckLibSmartScrewLength(conditionUse, DB_Assertion.fastenerComponent2, materials, projectData.secondMember.width - 10))
                {
                    result.Add(Helper.Helper.getWords("0104"));
                }
            }

            return result;
        }

        //joist hanger validation
        private static List<string> ValidateJoistHanger(Base projectData, CalcLoads calcLoads, Plate plate, Material materials,
            List<Condition_use> conditionUse, Items_Simplified_geom simplGeom)
        {
            List<string> result = new List<string>();

            // Same exact family match as for angle brackets.
            string type = DB_Assertion.joist_hanger;
            if (!plate.element.Equals(type))
            {
                result.Add(Helper.Helper.getWords("0099"));
                return result;
            }

            //check place when load is not defined
            if (conditionUse.Count == 0)
            {
                // An empty row list returns this single warning in place of all the row-based
                // checks.
                result.Add(Helper.Helper.getWords("0108"));
                return result;
            }

            //common check if world is owerlaping fro particular plate
            string connection = DB_Assertion.connection_type;
            if (!conditionUse.Exists(x => x.type_connection.Equals(connection)))
            {
                result.Add(Helper.Helper.getWords("0100"));
            }

            //loading
            var temp = (JH_Load)calcLoads;
            // Only an upward shear with no downward shear picks upShear; both zero, both set, or
            // downward only all pick downShear. Example: Vup 3, Vdown 0 needs an upShear row,
            // while Vup 3, Vdown 2 needs a downShear row.
            string loadType = temp.Vup != 0 && temp.Vdown == 0 ? DB_Assertion.upShear : DB_Assertion.downShear;
            if (!conditionUse.Exists(x => x.type_load.Equals(loadType)))
            {
                result.Add(Helper.Helper.getWords("0103"));
            }

            //wood type check
            if (!CheckMaterial(projectData.mainMember.material, conditionUse, DB_Assertion.headerMaterial))
            {
                result.Add(Helper.Helper.getWords("0101"));
            }
            if (!CheckMaterial(projectData.secondMember.material, conditionUse, DB_Assertion.joistMaterial))
            {
                result.Add(Helper.Helper.getWords("0102"));
            }

            //check header height (el_base1 = HEADER_WIDTH)
            if ((double)simplGeom.height > projectData.secondMember.height)
            {
                // The hanger height may not exceed the joist (second member) height.
                result.Add(Helper.Helper.getWords("0109"));
            }

            //check header base lenght and joist inner height (el_base1 = HEADER_WIDTH)
            if (plate.element_type_ID == 1 || plate.element_type_ID == 2)
            {
                // Element types 1 and 2 need a base exactly as wide as the joist. Types 3 and 4
                // allow up to four joist widths, so a width of 60 gives at most 240. Other types
                // skip the base check.
                if ((double)simplGeom.el_base != projectData.secondMember.width)
                {
                    result.Add(Helper.Helper.getWords("0110"));
                }
            }
            if (plate.element_type_ID == 3 || plate.element_type_ID == 4)
            {
                if ((double)simplGeom.el_base > 4 * projectData.secondMember.width)
                {
                    result.Add(Helper.Helper.getWords("0110"));
                }
            }
            // hcj_min must leave at least 20 of joist height, for example at most 180 on a joist
            // 200 high.
            if ((double)simplGeom.hcj_min > projectData.secondMember.height - 20)
            {
                result.Add(Helper.Helper.getWords("0111"));
            }

            //height controll screw/anchor
            double finalScrewHeight = projectData.mainMember.width - 10;
            // Header fasteners are limited to the header (main member) width less 10; screws and
            // anchors each add their own warning text.
            if (projectData.connectionType.Equals(ConnectionType.WOOD_TO_WOOD)) //wood screw
            {
                if (!CheckLibSmartScrewLength(conditionUse, DB_Assertion.fastenerHeader, materials, finalScrewHeight))
                {
                    result.Add(Helper.Helper.getWords("0112"));
                }
            }
            else //chemical anchors
            {
                if (!CheckLibSmartAnchorEmbDepth(conditionUse, DB_Assertion.fastenerHeader, materials, finalScrewHeight))
                {
                    result.Add(Helper.Helper.getWords("0113"));
                }
            }

            //service class check
            if (!CheckServiceClass(conditionUse, materials, projectData.loads.serviceClass))
            {
                result.Add(Helper.Helper.getWords("0105"));
            }

            return result;
        }

        //post base validation
        private static List<string> ValidatePostBase(Base projectData, CalcLoads calcLoads, Plate plate, Material materials,
            List<Condition_use> conditionUse, Items_Simplified_geom simplGeom)
        {
            List<string> result = new List<string>();

            string type = DB_Assertion.post_base;
            // Contains, not Equals, so any element text that includes the post base key passes.
            if (!plate.element.Contains(type))
            {
                result.Add(Helper.Helper.getWords("0099"));
                return result;
            }

            //check place when load is not defined
            if (conditionUse.Count == 0)
            {
                result.Add(Helper.Helper.getWords("0108"));
                return result;
            }

            //common check if world is owerlaping fro particular plate
            string connection = DB_Assertion.connection_type;
            if (!conditionUse.Exists(x => x.type_connection.Equals(connection)))
            {
                result.Add(Helper.Helper.getWords("0100"));
            }

            // Both helpers add to the same list, so load warnings come before geometry warnings.
            result = PostBaseLoadsCheck(result, calcLoads, projectData, conditionUse);
            result = PostBaseGeometricCheck(result, projectData, plate, simplGeom);

            //service class control
            if (!CheckServiceClass(conditionUse, materials, projectData.loads.serviceClass))
            {
                result.Add(Helper.Helper.getWords("0105"));
            }

            return result;
        }

        private static List<string> PostBaseLoadsCheck(List<string> result, CalcLoads calcLoads, Base projectData,
            List<Condition_use> conditionUse)
        {
            // calcLoads must be a PB_Load. Each non-zero component among F1, F2, H1 and H2 needs a
            // row with that exact label. Once check is false, && skips the remaining searches, so
            // at most one warning is added.
            var temp = (PB_Load)calcLoads;
            bool check = true;

            if (temp.F1 != 0)
            {
                check = check && conditionUse.Exists(x => x.type_load.Equals("F1"));
            }
            if (temp.F2 != 0)
            {
                check = check && conditionUse.Exists(x => x.type_load.Equals("F2"));
            }
            if (temp.H1 != 0)
            {
                check = check && conditionUse.Exists(x => x.type_load.Equals("H1"));
            }
            if (temp.H2 != 0)
            {
                check = check && conditionUse.Exists(x => x.type_load.Equals("H2"));
            }

            if (!check)
            {
                result.Add(Helper.Helper.getWords("0103"));
            }

            return result;
        }

        private static List<string> PostBaseGeometricCheck(List<string> result, Base projectData, Plate plate, Items_Simplified_geom simplGeom)
        {
            // Rectangular posts are checked by plate type. Circular posts are checked only for
            // plate type wps and for a diameter d exactly equal to the second member's width.
            if (!projectData.circular)
            {
                double pom1;
                double pom2;

                switch (plate.Element_type.type_ID)
                {
                    case (int)PlateType_POST.helical:
                        // At minimum a and b, b_min must equal the second member's width exactly
                        // and c must lie between a quarter of its height and its full height; a
                        // height of 200 allows c from 50 to 200. An empty if branch means the rule
                        // passed. An enlarged plate only needs b at least the width, with the same
                        // c range. An a or b below its minimum gets its own warning.
                        if (simplGeom.a == simplGeom.a_min && simplGeom.b == simplGeom.b_min)
                        {
                            pom1 = (double)simplGeom.c;
                            if ((double)simplGeom.b_min == projectData.secondMember.width + 0 &&
                                0.25 * projectData.secondMember.height <= pom1 && pom1 <= projectData.secondMember.height)
                            {
                            }
                            else
                            {
                                result.Add(Helper.Helper.getWords("0104"));
                            }
                        }
                        else if (simplGeom.a > simplGeom.a_min || simplGeom.b > simplGeom.b_min)
                        {
                            pom1 = (double)simplGeom.c;
                            if ((double)simplGeom.b >= projectData.secondMember.width &&
                                0.25 * projectData.secondMember.height <= pom1 && pom1 <= projectData.secondMember.height)
                            {
                            }
                            else
                            {
                                result.Add(Helper.Helper.getWords("0104"));
                            }
                        }
                        else
                        {
                            result.Add(Helper.Helper.getWords("0115"));
                        }
                        break;
                    case (int)PlateType_POST.reg:
                        // At minimum size, both minima must equal the second member's width and
                        // height exactly. An enlarged plate must be at least that large on both
                        // sides; a 100 by 200 member needs b of at least 100 and a of at least
                        // 200.
                        if (simplGeom.a == simplGeom.a_min && simplGeom.b == simplGeom.b_min)
                        {
                            if ((double)simplGeom.b_min == projectData.secondMember.width + 0 &&
                                (double)simplGeom.a_min == projectData.secondMember.height + 0)
                            {
                            }
                            else
                            {
                                result.Add(Helper.Helper.getWords("0104"));
                            }
                        }
                        else if (simplGeom.a > simplGeom.a_min || simplGeom.b > simplGeom.b_min)
                        {
                            if ((double)simplGeom.b >= projectData.secondMember.width && (double)simplGeom.a >= projectData.secondMember.height)
                            {
                            }
                            else
                            {
                                result.Add(Helper.Helper.getWords("0104"));
                            }
                        }
                        else
                        {
                            result.Add(Helper.Helper.getWords("0115"));
                        }
                        break;
                    case (int)PlateType_POST.rc:
                        // b2 and a2 must each lie between a quarter and the whole of the matching
                        // member side; a width of 120 allows b2 from 30 to 120.
                        pom1 = (double)simplGeom.b2;
                        pom2 = (double)simplGeom.a2;
                        if (0.25 * projectData.secondMember.width <= pom1 && pom1 <= projectData.secondMember.width &&
                            0.25 * projectData.secondMember.height <= pom2 && pom2 <= projectData.secondMember.height)
                        {
                        }
                        else
                        {
                            result.Add(Helper.Helper.getWords("0104"));
                        }
                        break;
                    case (int)PlateType_POST.ur:
                        // Same quarter-to-whole rule as rc, applied to b and a.
                        pom1 = (double)simplGeom.b;
                        pom2 = (double)simplGeom.a;
                        if (0.25 * projectData.secondMember.width <= pom1 && pom1 <= projectData.secondMember.width &&
                            0.25 * projectData.secondMember.height <= pom2 && pom2 <= projectData.secondMember.height)
                        {
                        }
                        else
                        {
                            result.Add(Helper.Helper.getWords("0104"));
                        }
                        break;
                    case (int)PlateType_POST.welded:
                        // Welded plates always get this warning on a rectangular member, while
                        // unlisted plate types add nothing.
                        result.Add(Helper.Helper.getWords("0116"));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Every plate type other than wps adds a warning on a circular member, and the
                // diameter check runs either way.
                if (plate.Element_type.type_ID != (int)PlateType_POST.wps)//not wps
                {
                    result.Add(Helper.Helper.getWords("0116"));
                }
                if ((double)simplGeom.d != projectData.secondMember.width + 0)
                {
                    result.Add(Helper.Helper.getWords("0104"));
                }
            }

            return result;
        }
    }
}
