/*
 * Holds the fixed text labels that the calculation compares against the capacity data: load types,
 * nail pattern names, material and fastener labels, plus a label for the chosen connection type.
 * Instance fields belong to one object built per connection type, while the static fields are
 * shared by every caller.
 */
using System;

namespace GARVEDOR
{
    public class DB_Assertion
    {
        GARVEDOR.Project.ConnectionType connectionType;

        /// <summary>
        /// Maps the stored connection type to its label. Any other enum value throws
        /// NotSupportedException when the property is read.
        /// </summary>
        public string connection_type
        {
            get
            {
                switch (connectionType)
                {
                    case GARVEDOR.Project.ConnectionType.WOOD_TO_CONCRETE:
                        return "wood to concrete";
                    case GARVEDOR.Project.ConnectionType.WOOD_TO_GROUND:
                        return "wood to ground";
                    case GARVEDOR.Project.ConnectionType.WOOD_TO_MASONRY:
                        return "wood to masonry";
                    case GARVEDOR.Project.ConnectionType.WOOD_TO_WOOD:
                        return "wood to wood";
                    default:
                        throw new NotSupportedException();

                }
            }
        }

        // TYPE LOAD
        public string joist_hanger = "Joist Hanger";
        public string angle_brackets = "Angle Brackets";
        public string post_base = "Post base";
        public string upShear = "upward shear";
        public string downShear = "downward shear";
        public string purlin = "Purlin anchor";
        public string hold_down = "Hold - down";

        /// <summary>
        /// DoCalc walks these in this order, so each product is checked with the maximum pattern
        /// before the minimum one.
        /// </summary>
        public string[] nailPatterns = { "maximum", "minimum" };

        // MATERIAL
        public string headerMaterial = "material header";
        public string joistMaterial = "material joist";

        public DB_Assertion(GARVEDOR.Project.ConnectionType connectionType)
        {
            this.connectionType = connectionType;
        }

        /// <summary>
        /// Compared with plain Equals, so the stored text must match exactly, including case and
        /// spacing.
        /// </summary>
        public static string materialComponent1 = "material header";
        public static string materialComponent2 = "material angleb";

        public static string fastenerJoist = "fastener joist";
        public static string fastenerHeader = "fastener header";
        /// <summary>
        /// fastenerComponent1 and fastenerComponent2 carry the same text as fastenerHeader and
        /// fastenerJoist, so either name yields the same label.
        /// </summary>
        public static string fastenerComponent1 = "fastener header";
        public static string fastenerComponent2 = "fastener joist";
        public static string fastenerPost = "fastener post";
        public static string libSmartScrew = "Lib_Smart_screw";
        public static string LibSmartAnchor = "Lib_Smart_Anchor";
    }
}
