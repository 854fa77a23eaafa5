/*
 * Draws three coordinate axes as thin cylinders with pyramid tips. It then draws two parallel sets
 * of force arrows, placed according to the plate arrangement. DrawElement stores the axis origins
 * in fields, and DrawForces reads the Y origin from them, so DrawElement has to run first or those
 * arrows sit at Y zero. DrawForces also overwrites the second colour fields, leaving them set to
 * the blue of its last pass.
 */
using OpenTK;
using GARVEDOR.Project;

namespace GARVEDOR.Graphics3D {
    class Axis : Element {
        /// <summary>
        /// Anchor points for the axis geometry: the X and Z origins sit at the far ends of their
        /// axes, while the Y origin is the start point itself.
        /// </summary>
        Vector3 axisOriginX;
        Vector3 axisOriginY;
        Vector3 axisOriginZ;

        Vector3 forceOriginX;
        Vector3 forceOriginY;
        Vector3 forceOriginZ;

        /// <summary>
        /// Gap between the two parallel arrows in each arrangement; the pair is centred on zero, so
        /// with 1 the arrows fall at +0.5 and -0.5.
        /// </summary>
        internal float forceSpacing;
        internal float forceDist;
        internal float forceLenght;

        internal float axisLenghtX { get; set; }
        internal float axisLenghtY { get; set; }
        internal float axisLenghtZ { get; set; }
        internal float forceThick { get; set; }
        internal float arrowHeight { get; set; }
        internal float arrowThick { get; set; }
        internal float forceArrowHeight { get; set; }
        internal float forceArrowThick { get; set; }

        internal float axisThick { get; set; }


        internal Axis() {
            axisLenghtX = axisLenghtZ = 3.2f;
            axisLenghtY = 1.6f;
            axisThick = 0.003f;
            arrowHeight = 0.06f;
            // Axis tips are four times as wide as the shafts: 0.003 × 4 gives 0.012.
            arrowThick = axisThick * 4f;

            forceLenght = 1f;
            forceThick = 0.01f;
            forceArrowHeight = 0.12f;
            forceArrowThick = forceThick * 4f;
            forceSpacing = 1f;

            // The main colour, dark green, is used for the axes; the second colour is overwritten
            // by DrawForces before any force arrow is drawn.
            alpha = 255;
            r = 000;
            g = 50;
            b = 000;
            secondAlpha = 255;
            secondR = 158;
            secondG = 233;
            secondB = 158;
        }

        /// <summary>
        /// Recomputes all three origins from the start point on every call, so a later DrawForces
        /// reads the current Y level.
        /// </summary>
        internal virtual void DrawElement(float startX, float startY, float startZ) {
            axisOriginX = new Vector3(startX + axisLenghtX, startY, startZ);
            axisOriginY = new Vector3(startX, startY, startZ);
            axisOriginZ = new Vector3(startX, startY, startZ + axisLenghtZ);

            generalGeom.DrawCylinder(axisOriginX, axisThick, axisLenghtX, 50, "x", alpha, r, g, b, 0, 0, 0, "+");
            generalGeom.DrawCylinder(axisOriginY, axisThick, axisLenghtY, 50, "y", alpha, r, g, b, 0, 0, 0, "+");
            generalGeom.DrawCylinder(axisOriginZ, axisThick, axisLenghtZ, 50, "z", alpha, r, g, b, 0, 0, 0, "+");
            generalGeom.DrawPyramid(axisOriginX, arrowThick, arrowHeight, 50, "x+", alpha, r, g, b, 0, 0, "+");
            // The Y tip is placed below the start by the axis length, not at axisOriginY where the
            // Y cylinder is anchored.
            generalGeom.DrawPyramid(new Vector3(startX, startY - axisLenghtY, startZ), arrowThick, arrowHeight, 50, "y+", alpha, r, g, b, 0, 0, "+");
            generalGeom.DrawPyramid(axisOriginZ, arrowThick, arrowHeight, 50, "z+", alpha, r, g, b, 0, 0, "+");
        }

        /// <summary>
        /// Draws two passes, first black (0,0,0) and then blue (25,25,255), each shifted by
        /// forceSpacing from the other; a PlatesType value with no matching case draws nothing.
        /// </summary>
        internal void DrawForces(float m1Height, float m1Depth, float m1Width, float m2Height, float m2Depth, float m2Width, PlatesType type, ConnectionType connType) {
            switch(type) {
                case (PlatesType.JOIST_HANGER):
                    // Starts at +spacing/2 and steps by -spacing, so with the default of 1 the
                    // pair sits at x = 0.5 and x = -0.5.
                    float dist = 0f + forceSpacing / 2;
                    for(byte i = 0; i < 2; i++) {
                        if(i == 0) {
                            secondR = 000;
                            secondG = 000;
                            secondB = 000;
                        } else {
                            secondR = 025;
                            secondG = 025;
                            secondB = 255;
                        }
                        // Arrows above and below the member: for m2Height = 2 the upper shaft is
                        // anchored at y = 2.5 with a "y-" tip at 1.5, and the lower shaft and its
                        // "y+" tip are both at y = -1.5.
                        generalGeom.DrawCylinder(new Vector3(dist, m2Height / 2 + forceLenght + 0.5f, m2Depth), forceThick, forceLenght, 50, "y", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(dist, m2Height / 2 + 0.5f, m2Depth), forceArrowThick, forceArrowHeight, 50, "y-", alpha, secondR, secondG, secondB, 0, 0, "+");
                        generalGeom.DrawCylinder(new Vector3(dist, -m2Height / 2 - 0.5f, m2Depth), forceThick, forceLenght, 50, "y", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(dist, -m2Height / 2 - 0.5f, m2Depth), forceArrowThick, forceArrowHeight, 50, "y+", alpha, secondR, secondG, secondB, 0, 0, "+");

                        dist -= forceSpacing;
                    }
                    break;
                case (PlatesType.ANGLE_BRACKETS):
                    float distX = 0f + forceSpacing / 2;
                    // Adding half a spacing here and subtracting a full spacing each pass gives Z
                    // the same ±spacing/2 layout as distX; m2Depth = 2 gives 2.5, then 1.5.
                    m2Depth += forceSpacing / 2;
                    for(byte i = 0; i < 2; i++) {
                        if(i == 0) {
                            secondR = 000;
                            secondG = 000;
                            secondB = 000;
                        } else {
                            secondR = 025;
                            secondG = 025;
                            secondB = 255;
                        }
                        generalGeom.DrawCylinder(new Vector3(distX, axisOriginY.Y, axisLenghtZ + forceLenght + 1f), forceThick, forceLenght, 50, "z", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(distX, axisOriginY.Y, axisLenghtZ + forceLenght + 1f), forceArrowThick, forceArrowHeight, 50, "z+", alpha, secondR, secondG, secondB, 0, 0, "+");
                        // Arrows on either side at ±m2Width/2 plus half a unit; the left shaft and
                        // its tip are a force length apart, while the right ones share one point.
                        generalGeom.DrawCylinder(new Vector3(-m2Width / 2 - 0.5f, 0, m2Depth), forceThick, forceLenght, 50, "x", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(-m2Width / 2 - forceLenght - 0.5f, 0, m2Depth), forceArrowThick, forceArrowHeight, 50, "x-", alpha, secondR, secondG, secondB, 0, 0, "+");
                        generalGeom.DrawCylinder(new Vector3(m2Width / 2 + forceLenght + 0.5f, 0, m2Depth), forceThick, forceLenght, 50, "x", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(m2Width / 2 + forceLenght + 0.5f, 0, m2Depth), forceArrowThick, forceArrowHeight, 50, "x+", alpha, secondR, secondG, secondB, 0, 0, "+");

                        distX -= forceSpacing;
                        m2Depth -= forceSpacing;
                    }
                    break;
                case (PlatesType.POST_BASE):
                    // m1Dist shifts the X arrow along Z, and m2Dist shifts the vertical and Z
                    // arrows along X; both follow the ±spacing/2 pattern.
                    float m1Dist= 0f + forceSpacing / 2;
                    float m2Dist = 0f + forceSpacing / 2;
                    for(byte i = 0; i < 2; i++) {
                        if(i == 0) {
                            secondR = 000;
                            secondG = 000;
                            secondB = 000;
                        } else {
                            secondR = 025;
                            secondG = 025;
                            secondB = 255;
                        }
                        // Two vertical arrows above m1Height/2 + m2Height at z = -m2Depth/2 - 1,
                        // with the upper tip set to "y+" and the lower to "y-".
                        generalGeom.DrawCylinder(new Vector3(m2Dist, m1Height/2 + m2Height + forceLenght, -m2Depth/2 - 1f), forceThick, forceLenght, 50, "y", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(m2Dist, m1Height / 2 + m2Height + forceLenght, -m2Depth / 2 - 1f), forceArrowThick, forceArrowHeight, 50, "y+", alpha, secondR, secondG, secondB, 0, 0, "+");
                        generalGeom.DrawCylinder(new Vector3(m2Dist, m1Height/2 + m2Height, -m2Depth/2 - 1f), forceThick, forceLenght, 50, "y", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(m2Dist, m1Height /2 + m2Height - forceLenght, -m2Depth/2 - 1f), forceArrowThick, forceArrowHeight, 50, "y-", alpha, secondR, secondG, secondB, 0, 0, "+");

                        // Placed one unit plus a force length past the X axis end, at the Y level
                        // that DrawElement stored.
                        generalGeom.DrawCylinder(new Vector3(axisLenghtX + 1f + forceLenght, axisOriginY.Y, m1Dist), forceThick, forceLenght, 50, "x", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(axisLenghtX + 1f + forceLenght, axisOriginY.Y, m1Dist), forceArrowThick, forceArrowHeight, 50, "x+", alpha, secondR, secondG, secondB, 0, 0, "+");

                        generalGeom.DrawCylinder(new Vector3(m2Dist, axisOriginY.Y, axisLenghtZ + 1f + forceLenght), forceThick, forceLenght, 50, "z", alpha, secondR, secondG, secondB, 0, 0, 0, "+");
                        generalGeom.DrawPyramid(new Vector3(m2Dist, axisOriginY.Y, axisLenghtZ + 1f + forceLenght), forceArrowThick, forceArrowHeight, 50, "z+", alpha, secondR, secondG, secondB, 0, 0, "+");
                        m1Dist -= forceSpacing;
                        m2Dist -= forceSpacing;
                    }
                    break;
            }
        }
    }
}
