/*
 * Derives the values a connection check needs and stores them on the passed objects; the class
 * keeps no state of its own. Evaluate computes the design load, lays out the fastener grid in
 * system 1, finds its centroid, builds rotation matrices from both members' angles, maps every
 * point into systems 0 and 2, and then sets he for both members. EvaluateDiameter picks edge and
 * spacing distances per member by diameter, predrilling and density.
 * EvaluateEffectiveNumberOfFastenersFactors sets the lateral and axial reduction factors, and its
 * member 2 lateral path reads system 2 points, so it relies on Evaluate having filled them.
 */
using SCREWS.Calculate;
using SCREWS.Project;
using System;
using System.Linq;
using Helper;

namespace SCREWS
{
    /// <summary>
    /// Wertet gesammelte Daten aus
    /// </summary>
    public static class Evaluation
    {
        /// <summary>
        /// Wertet die Koordinaten der Verbindungsmitteln aus
        /// </summary>
        private static void EvaluateCoordinatesData(CalcGeometryData calcGeometryData)
        {
            // The order matters: the centroid needs the system 1 grid, and the mapping into
            // systems 0 and 2 needs both the centroid and the two matrices.
            System1Cordinates(calcGeometryData);
            CalcCentroid(calcGeometryData);
            SetTransformationMatrix(calcGeometryData);
            OtherSystemsCoordinates(calcGeometryData);
        }

        /// <summary>
        /// Berechnung der Mittelpunktkoordinate der Verbindungsmitteln im System 1
        /// </summary>
        private static void System1Cordinates(CalcGeometryData calcGeometryData)
        {
            // System1
            for (int i = 0; i < calcGeometryData.nper; i++)
            {
                // Lays out an nper by npar grid from the origin, with x stepping by sper and y by
                // spar, i outer and j inner. For nper=2, npar=3, sper=50 and spar=40 the list gets
                // (0,0),(0,40),(0,80),(50,0),(50,40),(50,80). Points are appended without
                // clearing, so a second call adds the grid again.
                for (int j = 0; j < calcGeometryData.npar; j++)
                {
                    // Koordinaten von Startpunkt aus
                    double x = 0 + (i + 1 - 1) * calcGeometryData.sper;
                    double y = 0 + (j + 1 - 1) * calcGeometryData.spar;
                    Point point = new Point(x, y);
                    calcGeometryData.system1.coordinates.Add(point);
                }
            }
        }

        /// <summary>
        /// Berechnung der Flächenmittlpunktkoordinate der Verbindungsmitteln im System 1
        /// </summary>
        private static void CalcCentroid(CalcGeometryData calcGeometryData)
        {
            // Takes the arithmetic mean of all system 1 points. For the 2 by 3 grid above the sums
            // are 150 and 240 over 6 points, giving (25,40). With an empty list both divisions are
            // 0/0 and give NaN.
            double tempx = 0.0;
            double tempy = 0.0;
            foreach (Point point in calcGeometryData.system1.coordinates)
            {
                tempx += point.X;
                tempy += point.Y;
            }
            calcGeometryData.centroid.X = tempx / calcGeometryData.system1.coordinates.Count;
            calcGeometryData.centroid.Y = tempy / calcGeometryData.system1.coordinates.Count;
        }

        /// <summary>
        /// Setzung der Transformationsmatrixkoordinate der Verbindungsmitteln im System 1
        /// </summary>
        private static void SetTransformationMatrix(CalcGeometryData calcGeometryData)
        {

            // Member 1 gets the rows (cos α, sin α) and (−sin α, cos α), a plane rotation with
            // determinant 1; α=0 gives the identity.
            calcGeometryData.member1.transformationMatrix[0].t1 = Math.Cos(Helper.Helper.DegreeToRadian(calcGeometryData.member1.alpha));
            calcGeometryData.member1.transformationMatrix[0].t2 = Math.Sin(Helper.Helper.DegreeToRadian(calcGeometryData.member1.alpha));

            calcGeometryData.member1.transformationMatrix[1].t1 = -Math.Sin(Helper.Helper.DegreeToRadian(calcGeometryData.member1.alpha));
            calcGeometryData.member1.transformationMatrix[1].t2 = Math.Cos(Helper.Helper.DegreeToRadian(calcGeometryData.member1.alpha));

            // Member 2 uses the angle 180 − α with the sine signs swapped, giving rows (cos, −sin)
            // and (sin, cos). For α=90 the angle is also 90, so the rows are about (0,−1) and
            // (1,0).
            calcGeometryData.member2.transformationMatrix[0].t1 = Math.Cos(Helper.Helper.DegreeToRadian(180 - calcGeometryData.member2.alpha));
            calcGeometryData.member2.transformationMatrix[0].t2 = -Math.Sin(Helper.Helper.DegreeToRadian(180 - calcGeometryData.member2.alpha));

            calcGeometryData.member2.transformationMatrix[1].t1 = Math.Sin(Helper.Helper.DegreeToRadian(180 - calcGeometryData.member2.alpha));
            calcGeometryData.member2.transformationMatrix[1].t2 = Math.Cos(Helper.Helper.DegreeToRadian(180 - calcGeometryData.member2.alpha));
        }

        /// <summary>
        /// Berechnung der Koordinaten der Verbindungsmitteln in verschiedenenen Systemen
        /// </summary>
        private static void OtherSystemsCoordinates(CalcGeometryData calcGeometryData)
        {
            //System0 (Koordinaten reltiv zum Flächenmittelpunkte)
            //System2 (Koordinaten realtiv zum Flächenmitelpunkte)

            var m1 = calcGeometryData.member1.transformationMatrix;
            var m2 = calcGeometryData.member2.transformationMatrix;

            var InnvertseMatrix = new CalcTransformationMatrix[2] { new CalcTransformationMatrix(), new CalcTransformationMatrix() };

            // For the member 1 rotation the determinant is cos²α + sin²α = 1, so dividing the
            // transposed entries by it gives the inverse, which undoes the member 1 rotation.
            double det = m1[0].t1 * m1[1].t2 - m1[0].t2 * m1[1].t1;

            InnvertseMatrix[0].t1 = m1[0].t1 / det;
            InnvertseMatrix[0].t2 = m1[1].t1 / det;
            InnvertseMatrix[1].t1 = m1[0].t2 / det;
            InnvertseMatrix[1].t2 = m1[1].t2 / det;

            for (int i = 0; i < calcGeometryData.system1.coordinates.Count; i++)
            {
                // Each point is first shifted so the centroid becomes the origin. It is then
                // rotated by the inverse of the member 1 matrix to give its system 0 position, and
                // by the member 2 matrix to give system 2. Example with α1=90: the inverse has
                // rows about (0,−1) and (1,0), so the shifted point (25,−40) becomes (40,25) in
                // system 0.
                Point point1 = new Point(calcGeometryData.system1.coordinates[i].X - calcGeometryData.centroid.X, calcGeometryData.system1.coordinates[i].Y - calcGeometryData.centroid.Y);

                double tempx = point1.X * InnvertseMatrix[0].t1 + point1.Y * InnvertseMatrix[0].t2;
                double tempy = point1.X * InnvertseMatrix[1].t1 + point1.Y * InnvertseMatrix[1].t2;
                //System 0 Coordinaten میریزی.
                Point point0 = new Point(tempx, tempy);

                // point to System 2
                double x2 = point0.X * m2[0].t1 + point0.Y * m2[0].t2;
                double y2 = point0.X * m2[1].t1 + point0.Y * m2[1].t2;
                Point point2 = new Point(x2, y2);

                // Both lists receive one point per system 1 point in the same order, so index i
                // refers to the same fastener in all three systems. The lists are appended to, not
                // replaced.
                calcGeometryData.system0.coordinates.Add(point0);
                calcGeometryData.system2.coordinates.Add(point2);
            }
        }

        /// <summary>
        /// Auswertung der min.Rand- und Endabstände der Verbindungsmitteln 
        /// im Hartholzbau als Grundlage für Normentabellenwerte
        /// </summary>
        internal static void EvaluateDiameter(Calculate.Calculate calculate, Base projectData, double diam)
        {
            // Each member's CalcEdge is replaced by a new one built from the chosen rule set.
            EvaluateMember1Edges(calculate, projectData, diam);
            EvaluateMember2Edges(calculate, projectData, diam);
        }

        private static void EvaluateMember1Edges(Calculate.Calculate calculate, Base projectData, double diam)
        {
            // Member 1 measures the angle as its supplement, so α=30 is evaluated as 150; member 2
            // below uses its angle unchanged. A diameter of exactly 6 still counts as a nail, and
            // a NaN diameter matches neither branch and leaves the edge untouched.
            double alpha = 180.0 - calculate.geometryData.member1.alpha;
            bool member1 = true;
            if (diam <= 6)
            {
                EdgeForNails(calculate, diam, alpha, member1);
            }
            else if (diam > 6)
            {
                EdgeForBolts(calculate.geometryData, diam, alpha, member1);
            }
        }

        private static void EvaluateMember2Edges(Calculate.Calculate calculate, Base projectData, double diam)
        {
            double alpha = calculate.geometryData.member2.alpha;
            bool member1 = false;
            if (diam <= 6)
            {
                EdgeForNails(calculate, diam, alpha, member1);
            }
            else if (diam > 6)
            {
                EdgeForBolts(calculate.geometryData, diam, alpha, member1);
            }
        }

        private static void EdgeForNails(Calculate.Calculate calculate, double d, double alpha, bool isMember1)
        {
            // Predrilling is read from the calculation object, not from the project fastener data
            // that the factor methods below read.
            if (!calculate.predrilling)
            {
                EdgeForNailWithoutPredrilled(calculate, d, alpha, isMember1);
            }
            else
            {
                EdgeForNailWithPredrilled(calculate, d, alpha, isMember1);
            }
        }

        /// <summary>
        /// Auswertung für Nägel ohne Vorbohrungen
        /// </summary>
        private static void EdgeForNailWithoutPredrilled(Calculate.Calculate calculate, double d, double alpha, bool isMember1)
        {
            double rho0k;
            if (isMember1)
            {
                rho0k = calculate.geometryData.member1.density;
            }
            else
            {
                rho0k = calculate.geometryData.member2.density;
            }
            // A density of exactly 420 still takes the low density rules.
            if (rho0k <= 420) // density_lower_than_420 
            {
                EdgeForNailWithoutPredrilledLowDensity(calculate, d, alpha, isMember1);
            }
            else
            {
                EdgeForNailWithoutPredrilledHighDensity(calculate, d, alpha, isMember1);
            }
        }

        /// <summary>
        /// ρκ≤420 (kg/m3)
        /// </summary>
        private static void EdgeForNailWithoutPredrilledLowDensity(Calculate.Calculate calculate, double d, double alpha_deg, bool isMember1)
        {
            double a1, a2, ac, apref, a3t, a3c;
            double rad = Helper.Helper.DegreeToRadian(alpha_deg);

            // Every distance scales with d, and the cosine and sine terms add the grain angle
            // effect. Example with d=4 and α=0: a1=(5+5)·4=40, a2=20, ac=(10+5)·4=60, a3t=5·4=20
            // and a3c=20.
            if (d < 5)
            {
                a1 = (5 + 5 * Math.Abs(Math.Cos(rad))) * d;
            }
            else
            {
                a1 = (5 + 7 * Math.Abs(Math.Cos(rad))) * d;
            }
            a2 = 5 * d;
            ac = 0;
            apref = 0;
            // For member 1 only one of ac and apref is set, depending on whether the angle is at
            // most 90 degrees, and the other stays 0. Member 2 always gets ac, and there the plain
            // cosine makes ac smaller once the angle passes 90.
            if (isMember1)
            {
                if (Helper.Helper.RadianToDegree(rad) <= 90)
                {
                    ac = (10 + 5 * Math.Cos(rad)) * d;
                }
                else
                {
                    apref = 10 * d;
                }
            }
            else
            {
                ac = (10 + 5 * Math.Cos(rad)) * d;
            }
            if (d < 5)
            {
                a3t = (5 + 2 * Math.Sin(rad)) * d;
            }
            else
            {
                a3t = (5 + 5 * Math.Sin(rad)) * d;
            }
            a3c = 5 * d;

            if (isMember1)
            {
                // In every rule set the arguments go to CalcEdge in the order a1, a2, ac, apref,
                // a3t, a3c.
                calculate.geometryData.member1.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
            else
            {
                calculate.geometryData.member2.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
        }

        /// <summary>
        /// ρκ >420 (kg/m3)
        /// </summary>
        private static void EdgeForNailWithoutPredrilledHighDensity(Calculate.Calculate calculate, double d, double alpha_deg, bool isMember1)
        {
            double a1, a2, ac, apref, a3t, a3c;
            double rad = Helper.Helper.DegreeToRadian(alpha_deg);

            // Follows the same structure as the low density case with larger factors; a1 has no
            // split by diameter here, while a3t still changes at d=5. Example with d=5 and α=90:
            // a1≈35, a2=35, ac≈75, a3t=(7+5)·5=60 and a3c=35.
            a1 = (7 + 8 * Math.Abs(Math.Cos(rad))) * d;
            a2 = 7 * d;
            ac = 0;
            apref = 0;
            if (isMember1)
            {
                if (Helper.Helper.RadianToDegree(rad) <= 90)
                {
                    ac = (15 + 5 * Math.Cos(rad)) * d;
                }
                else
                {
                    apref = 15 * d;
                }
            }
            else
            {
                ac = (15 + 5 * Math.Cos(rad)) * d;
            }
            if (d < 5)
            {
                a3t = (7 + 2 * Math.Sin(rad)) * d;
            }
            else
            {
                a3t = (7 + 5 * Math.Sin(rad)) * d;
            }
            a3c = 7 * d;

            if (isMember1)
            {
                calculate.geometryData.member1.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
            else
            {
                calculate.geometryData.member2.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
        }

        /// <summary>
        /// Auswertung für Nägel mit Vorbohrungen
        /// </summary>
        private static void EdgeForNailWithPredrilled(Calculate.Calculate calculate, double d, double alpha_deg, bool isMember1)
        {
            double a1, a2, ac, apref, a3t, a3c;
            double rad = Helper.Helper.DegreeToRadian(alpha_deg);

            // Predrilled nails have smaller factors, and a2 also depends on the angle. Example
            // with d=4 and α=0: a1=20, a2=12, ac=48, a3t=12 and a3c=12.
            a1 = (4 + Math.Abs(Math.Cos(rad))) * d;
            a2 = (3 + Math.Abs(Math.Sin(rad))) * d;
            ac = 0;
            apref = 0;
            if (isMember1)
            {
                if (Helper.Helper.RadianToDegree(rad) <= 90)
                {
                    ac = (7 + 5 * Math.Cos(rad)) * d;
                }
                else
                {
                    apref = 7 * d;
                }
            }
            else
            {
                ac = (7 + 5 * Math.Cos(rad)) * d;
            }
            if (d < 5)
            {
                a3t = (3 + 2 * Math.Sin(rad)) * d;
            }
            else
            {
                a3t = (3 + 4 * Math.Sin(rad)) * d;
            }
            a3c = 3 * d;

            if (isMember1)
            {
                calculate.geometryData.member1.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
            else
            {
                calculate.geometryData.member2.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
        }

        /// <summary>
        /// Auswertung für Bolzen und Stabdübel Anordnungsregeln
        /// </summary>
        private static void EdgeForBolts(CalcGeometryData calcGeometryData, double d, double alpha_deg, bool isMember1)
        {
            double a1, a2, ac, apref, a3t, a3c;
            double rad = Helper.Helper.DegreeToRadian(alpha_deg);

            // Under the bolt rules ac is at least 80, being the larger of 7d and 80, apref for
            // member 1 has two angle bands, and a3t is the larger of 3d and (2+2 sin α)d. Example
            // for member 1 with d=12 and α=120: a1=54, a2=48, ac=0, apref≈(1+6·0.866)·12≈74.4,
            // a3t≈44.8 and a3c=36.
            a1 = (4 + Math.Abs(Math.Cos(rad))) * d;
            a2 = 4 * d;
            if (isMember1)
            {
                if (Helper.Helper.RadianToDegree(rad) <= 90)
                {
                    ac = ((7 * d) > 80 ? (7 * d) : 80);
                }
                else
                {
                    ac = 0;
                }
                // Angles of 90 or less and angles above 180 leave apref at 0.
                if (Helper.Helper.RadianToDegree(rad) > 90 & Helper.Helper.RadianToDegree(rad) < 150)
                {
                    apref = (1 + 6 * Math.Sin(rad)) * d;
                }
                else if (Helper.Helper.RadianToDegree(rad) >= 150 & Helper.Helper.RadianToDegree(rad) <= 180)
                {
                    apref = 4 * d;
                }
                else
                {
                    apref = 0;
                }
            }
            else
            {
                // Member 2 always takes the bolt ac and never apref; d=12 gives the larger of 84
                // and 80, which is 84.
                ac = ((7 * d) > 80 ? (7 * d) : 80);
                apref = 0;
            }
            a3t = (3 * d) > ((2 + 2 * Math.Sin(rad)) * d) ? (3 * d) : ((2 + 2 * Math.Sin(rad)) * d);
            a3c = 3 * d;

            if (isMember1)
            {
                calcGeometryData.member1.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
            else
            {
                calcGeometryData.member2.edge = new CalcEdge(a1, a2, ac, apref, a3t, a3c);
            }
        }

        /// <summary>
        /// Auswertung Gesamtbeanspruchung des Fugen (des Teilquerschnitte).  ned
        /// </summary>
        private static void EvaluateDesignFactor(Calculate.Calculate calculate, Base projectData)
        {
            double yG = projectData.loads.partialSafetyFactors.yg;
            double yQ = projectData.loads.partialSafetyFactors.yq;
            double permanent = projectData.loads.permanentLoad;
            double variable = projectData.loads.variableLoad;

            // Combines the partial safety factors with the loads linearly; yG=1.35, yQ=1.5, G=10
            // and Q=5 give 13.5+7.5=21.
            calculate.geometryData.designLoad = yG * permanent + yQ * variable;
        }

        /// <summary>
        /// Makedeterminierung der Bruchtragfähigkeit für mehrre Verbindungsmitteln
        /// (Faktoren für "Anzahl der Verbindungsmittel") 
        /// </summary>
        public static void EvaluateEffectiveNumberOfFastenersFactors(Calculate.Calculate calculate, Base projectData, double diam)
        {
            // Lateral factors are set for both members first, then the shared axial factor.
            EvaluateNumberOfFastenersLaterallyLoadedFactor(calculate, projectData, diam);
            EvaluateNumberOfFastenersAxiallyLoadedFactor(calculate);
        }

        private static void EvaluateNumberOfFastenersLaterallyLoadedFactor(Calculate.Calculate calcData, Base projectData, double diam)
        {
            NumberOfFastenersLaterallyLoadedFactorMember1(calcData, projectData, diam);
            NumberOfFastenersLaterallyLoadedFactorMember2(calcData, projectData, diam);
        }

        private static void NumberOfFastenersLaterallyLoadedFactorMember1(Calculate.Calculate calcData, Base projectData, double diam)
        {

            double alpha = calcData.geometryData.member1.alpha;
            double a1star = calcData.geometryData.spar;
            double diameter = diam;
            bool predrill = projectData.fastener.predrill;
            CalcNumberOfFastenersLaterallyLoaded nofl = calcData.geometryData.member1.numberOfFastener.laterallyLoadedFasteners;

            double tmp_neff, tmp_psiefl;

            // When the member 1 angle is about 90 or 270 degrees its cosine is within 1e-5 of
            // zero, and both factors are set to 1 without further work.
            if (Math.Abs(Math.Cos(Helper.Helper.DegreeToRadian(alpha))) <= 0.00001)
            {
                // Annahme aus R10.5 (3) ist wohl, dass die Verbindungsmittel in Faserrichtung angeordnet sind.
                // für α=0 wird dann cos²α=1 und sin²α=0.
                tmp_neff = tmp_psiefl = 1;
                nofl.SetResult(tmp_neff, tmp_psiefl);
                return;
            }

            int npar = calcData.geometryData.npar;
            // Fewer than two fasteners in a row means no reduction, so both factors are 1.
            if (npar < 2)
            {
                tmp_neff = tmp_psiefl = 1;
                nofl.SetResult(tmp_neff, tmp_psiefl);
                return;
            }

            // Calc
            double alpha90 = (alpha <= 90 ? alpha : 180 - alpha);
            double alphaf = nofl.Alphaf(alpha90);
            // Kefl runs before Nefl with the same diameter and spacing, and no value from it is
            // used here. The effective count from Nefl is divided by npar, so tmp_neff is a ratio,
            // and multiplying it by alphaf gives psiefl.
            nofl.Kefl(diameter, a1star, predrill);
            tmp_neff = nofl.Nefl(diameter, npar, a1star) / npar;
            tmp_psiefl = tmp_neff * alphaf;

            nofl.SetResult(tmp_neff, tmp_psiefl);

        }

        private static void NumberOfFastenersLaterallyLoadedFactorMember2(Calculate.Calculate calcData, Base projectData, double diam)
        {

            // Member 2 uses both angles, alpha from member 1 and beta from member 2, with spar and
            // sper as the two spacings.
            double alpha = calcData.geometryData.member1.alpha;
            double beta = calcData.geometryData.member2.alpha;
            double a1star = calcData.geometryData.spar;
            double a2star = calcData.geometryData.sper;
            double diameter = diam;
            bool predrill = projectData.fastener.predrill;
            CalcNumberOfFastenersLaterallyLoaded nofl = calcData.geometryData.member2.numberOfFastener.laterallyLoadedFasteners;

            double eff_n, psiefl;

            // No absolute value is taken here, so any beta whose cosine is at most 1e-7, from
            // about 90 up to 270 degrees, sets both factors to 1.
            if (Math.Cos(Helper.Helper.DegreeToRadian(beta)) <= 0.0000001)
            {
                // Annahme aus R10.5 (3) ist wohl, dass die Verbindungsmittel in Faserrichtung angeordnet sind.
                // für α=0 wird dann cos²α=1 und sin²α=0.
                eff_n = psiefl = 1;
                nofl.SetResult(eff_n, psiefl);
                return;
            }

            int npar = 0;
            // An exact 90 degree difference between the angles takes nper as the row count, and a
            // single row gives factors of 1. Any other difference counts the fasteners per row
            // from the system 2 points through Npar.
            if ((Math.Abs(alpha - beta) == 90) && calcData.geometryData.nper < 2)
            {
                eff_n = psiefl = 1;
                nofl.SetResult(eff_n, psiefl);
                return;
            }
            else if ((Math.Abs(alpha - beta) == 90) && calcData.geometryData.nper >= 2)
            {
                npar = calcData.geometryData.nper;
            }
            else
            {
                npar = nofl.Npar(calcData.geometryData.system2.coordinates, diameter);
                if (npar < 2)
                {
                    eff_n = psiefl = 1;
                    nofl.SetResult(eff_n, psiefl);
                    return;
                }
            }

            // Calc
            double alphaf = nofl.Alphaf(beta);
            // Unlike member 1, beta is passed to Alphaf without folding. The spacing is an
            // effective value from A1star, built from both angles and both spacings, before Kefl
            // and Nefl use it.
            double a1stareff = nofl.A1star(alpha, beta, a1star, a2star);
            nofl.Kefl(diameter, a1stareff, predrill);
            eff_n = nofl.Nefl(diameter, npar, a1stareff) / npar;
            psiefl = eff_n * alphaf;

            nofl.SetResult(eff_n, psiefl);
        }

        private static void EvaluateNumberOfFastenersAxiallyLoadedFactor(Calculate.Calculate calcData)
        {

            //Nefa
            int n = calcData.geometryData.npar * calcData.geometryData.nper;
            //psiaefa
            double psiefa = Math.Pow(n, 0.90) / n;

            // n^0.9/n equals n^−0.1, so n=1 gives 1 and n=6 gives about 0.836. With no fasteners n
            // is 0 and the result is NaN. Both members get the same value.
            calcData.geometryData.member1.numberOfFastener.axiallyLoadedFasteners.psiefa = psiefa;
            calcData.geometryData.member2.numberOfFastener.axiallyLoadedFasteners.psiefa = psiefa;
        }

        private static void EvaluateGeometryData(Calculate.Calculate calculate, Base projectData)
        {
            EvaluateHe(calculate.geometryData);
        }

        private static void EvaluateHe(CalcGeometryData calcGeometryData)
        {
            // For member 1, he is half its width plus the centroid's x in system 1. For member 2
            // it is half its width plus the largest x among the system 2 points, so both need
            // EvaluateCoordinatesData to have run.
            calcGeometryData.member1.he = (calcGeometryData.member1.width / 2.0) + calcGeometryData.centroid.X;
            calcGeometryData.member2.he = calcGeometryData.member2.width / 2.0 + (from point in calcGeometryData.system2.X() select point).Max();
        }

        public static void Evaluate(Calculate.Calculate calculate, Base projectData)
        {
            // The design load does not depend on geometry. The coordinates must come before
            // EvaluateGeometryData because he reads the centroid and the system 2 points.
            EvaluateDesignFactor(calculate, projectData);
            EvaluateCoordinatesData(calculate.geometryData);
            EvaluateGeometryData(calculate, projectData);
        }
    }
}
