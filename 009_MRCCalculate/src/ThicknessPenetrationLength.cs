using System;
using Helper;
using DORVADEX;
using DORVADEX.CalcClasses;
using DORVADEX.Project;

namespace MRC.Calculate
{
    /// <summary>
    /// Class for property computation for a couple of element-connector
    /// </summary>
    public class ThicknessPenetrationLength
    {
        /// <summary>
        /// Thickness of connection elem 1
        /// </summary>
        public double t1;

        /// <summary>
        /// Thickness of connection elem 2
        /// </summary>
        public double t2;

        /// <summary>
        /// Penetration length of element 1
        /// </summary>
        public double lef1;

        /// <summary>
        /// Penetration length of element 2
        /// </summary>
        public double lef2;
        
        public ThicknessPenetrationLength()
        {
        }

        public void StartThicknessAndPenetrationLengthEval(ProjectAreaMRC area, ProductDORVADEX product)
        {
            MemberMRC member1 = (MemberMRC)area.member1, member2 = (MemberMRC)area.member2;
            
            if (area.member1.material.group.Equals(Helper.Helper.getWords("931")) && area.member2.material.group.Equals(Helper.Helper.getWords("931")))
            {
                //// Determine the thickness of the timber. If it's a single shear, it will be equal to the thickness of the first member.
                //// If its a double shear one, it will be determined from total l, penetr. l., dowel head dim and el1 thickness
                if (area.connectionType == ConnectionType.SINGLE)
                {
                    //// timber thickness is equal to the perforated element 1 thickness
                    t1 = member1.thickness;

                    //// the timber thickness plus the first element thickness will be lef1. lef2 will be the penetration length in the second timber member
                    //// not that lef2 is equal to t2 by definition.
                    if (product.dowel.type_head_ID != 1)
                    {
                        //// for 6-sided heads, screw length is level with head. Length of head has to be subtracted
                        t2 = (double)product.screw_length.l - (double)product.screw_diam.i_head - member1.thickness;
                    }
                    else

                    {
                        //// for Round headed screws, length is for last face under the head. No head size has to be subtraccted
                        t2 = (double)product.screw_length.l - member1.thickness;
                    }

                    if ((double)product.screw_length.lg > t2)
                    {
                        lef1 = (double)product.screw_length.lg - t2;
                        lef2 = t2;
                    }
                    else
                    {
                        lef1 = 0.0;
                        lef2 = (double)product.screw_length.lg;
                    }
                }
                else
                {
                    double remainingLength;

                    if (product.dowel.type_head_ID != 1)
                    {
                        //// dimension of dowel head has to be subtracted for 6-sided hex head
                        remainingLength = (double)product.screw_length.l - (double)product.screw_diam.i_head - member1.thickness - member2.thickness;
                    }
                    else
                    {
                        //// for flat headed screws no element thickness has to be subtracted
                        remainingLength = (double)product.screw_length.l - member1.thickness - member2.thickness;
                    }

                    t2 = member2.thickness;

                    t1 = Math.Min(member1.thickness, remainingLength);

                    //// the timber thickness plus the first element thickness will be lef1
                    if ((double)product.screw_length.lg > t1)
                    {
                        lef1 = t1;
                    }
                    else
                    {
                        lef1 = (double)product.screw_length.lg;
                    }

                    if ((double)product.screw_length.lg > t1 && (double)product.screw_length.lg < t1 + t2)
                    {
                        lef2 = (double)product.screw_length.lg - t1;
                    }
                    else if ((double)product.screw_length.lg > t1 && (double)product.screw_length.lg >= t1 + t2)
                    {
                        lef2 = member2.thickness;
                    }
                    else
                    {
                        lef2 = 0.0;
                    }
                }
            }
            else if (area.member1.material.group.Equals(Helper.Helper.getWords("932")) || area.member2.material.group.Equals(Helper.Helper.getWords("932")))
            {
                if (area.connectionType == ConnectionType.SINGLE)
                {
                    //// timber thickness is equal to the perforated element 1 thickness
                    t1 = member1.thickness;

                    //// the timber thickness plus the first element thickness will be lef1. lef2 will be the penetration length in the second timber member
                    //// not that lef2 is equal to t2 by definition.
                    if (product.dowel.type_head_ID != 1)
                    {
                        //// for 6-sided heads, screw length is level with head. Length of head has to be subtracted
                        t2 = (double)product.screw_length.l - (double)product.screw_diam.i_head - member1.thickness;
                    }
                    else
                    {
                        //// for round headed screws, length is for last face under the head. No head size has to be subtraccted
                        t2 = (double)product.screw_length.l - member1.thickness;
                    }

                    lef1 = t1;
                    lef2 = t2;
                }
                else if (area.member2.material.group.Equals(Helper.Helper.getWords("932")))
                {
                    double remainingLength;

                    if (product.dowel.type_head_ID != 1)
                    {
                        //// for 6-sided heads, screw length is level with head. Length of head has to be subtracted
                        remainingLength = (double)product.screw_length.l - (double)product.screw_diam.i_head - member1.thickness - member2.thickness;
                    }
                    else
                    {
                        //// for round headed screws, length is for last face under the head. No head size has to be subtraccted
                        remainingLength = (double)product.screw_length.l - member1.thickness - member2.thickness;
                    }

                    //// thickness min element 
                    t1 = Math.Min(member1.thickness, remainingLength);

                    lef1 = t1;
                    lef2 = 0.0;
                }
                else
                {
                    t1 = member1.thickness;
                    t2 = member2.thickness;
                    lef1 = t1;
                    lef2 = t2;
                }
            }
        }
    }
}
