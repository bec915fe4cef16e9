/*
 * Creates Tekla connection 27 ("Stiffened end plate") between a parent member and a beam, using a
 * t_B2BMoment record and material and bolt grade labels. It first reads the profile heights of
 * both members and may shift the beam's depth offset by half their difference. It then fills the
 * end plate, assembler plate, bolt, web plate and weld attributes from the record and the
 * converted labels. Finally it inserts the connection, commits the model and returns the result of
 * Insert.
 */
using System;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class B2BMoment
    {
        /// <summary>
        /// B2BM is passed by ref but is only read here. nBeam_ID must identify a Beam; otherwise
        /// the cast below leaves oB null and setting its position throws.
        /// </summary>
        public static bool Add(ref Defs.t_B2BMoment B2BM,
        string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData, string strAssemblerMaterialData)
        {

            //--------------------------------------------------------------------
            // ID, Position and  size read

            Tekla.Structures.Model.Model oModel = new Tekla.Structures.Model.Model();

            ModelObject oParent1 = oModel.SelectModelObject(new Tekla.Structures.Identifier(B2BM.nParent_ID));
            ModelObject oBeam1 = oModel.SelectModelObject(new Tekla.Structures.Identifier(B2BM.nBeam_ID));

            // Rögzítési pont átszámítása a gerinc súlypontjához
            double dBeamHeight = 0;
            double dParentHeight = 0;
            double dBeamEcc_y = 0;

            oBeam1.GetReportProperty("PROFILE.HEIGHT", ref dBeamHeight);
            oParent1.GetReportProperty("PROFILE.HEIGHT", ref dParentHeight);
            oBeam1.GetReportProperty("PROFILE.ECCENTRICITY_Y", ref dBeamEcc_y);

            // Absolute difference, so the order of the heights does not matter: a parent of 400
            // and a beam of 300 give 100.
            double dHeightDiff = Math.Abs(dParentHeight - dBeamHeight);

            Tekla.Structures.Model.Beam oB = oBeam1 as Tekla.Structures.Model.Beam;

            // The offset is applied only when the parent is taller and the beam has no Y
            // eccentricity. For example, heights 400 and 300 give a DepthOffset of 50. In every
            // other case the beam keeps its current offset.
            if ((dParentHeight > dBeamHeight) && (dBeamEcc_y == 0))
            {
                oB.Position.DepthOffset = dHeightDiff / 2.0;
            }

            // The beam is changed before the connection is built, and CommitChanges at the end
            // commits this change together with the connection.
            oB.Modify();
            oBeam1.Modify();

            Connection oConnection = new Connection();
            oConnection.Number = 27;
            oConnection.Name = "Stiffened end plate";
            oConnection.SetPrimaryObject(oParent1);
            oConnection.SetSecondaryObject(oBeam1);
            oConnection.LoadAttributesFromFile("standard");
            oConnection.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_BASIC;
            oConnection.UpVector = new Vector(0, 0, 1000);
            oConnection.PositionType = PositionTypeEnum.GUSSET_PLANE;

            // ConvertMaterial rewrites only these parameter copies. The caller's strings stay
            // unchanged because Add does not take them by ref.
            Global.ConvertMaterial(ref strEndPlateMaterialData);
            Global.ConvertMaterial(ref strAssemblerMaterialData);

            oConnection.SetAttribute("tpl1", B2BM.fEndPlatetp);
            // e2 is the negated amount by which plate height plus a1 exceeds the beam height: hp
            // 400, beam 300 and a1 20 give -(400 - 300 + 20) = -120.
            double dE2 = -(B2BM.fEndPlatehp - dBeamHeight + B2BM.fEndPlatea1);
            oConnection.SetAttribute("e2", dE2);
            oConnection.SetAttribute("mat", strEndPlateMaterialData);
            oConnection.SetAttribute("e1", B2BM.fEndPlatea1);
            oConnection.SetAttribute("tpl2", B2BM.fASM_EndPlateT);
            oConnection.SetAttribute("bpl2", B2BM.fASM_EndPlateB);
            oConnection.SetAttribute("mat2", strEndPlateMaterialData);
            // Parent height left after the assembler plate height and its offset: parent 400, H
            // 200 and A 50 give 150.
            double dEpr2 = dParentHeight - B2BM.fASM_EndPlateH - B2BM.fASM_EndPlateA;
            oConnection.SetAttribute("epr2", dEpr2);
            oConnection.SetAttribute("mat4", strAssemblerMaterialData);
            oConnection.SetAttribute("epr1", B2BM.fASM_EndPlateA);

            string strTeklaBoltType = Global.ConvertBoltType(strBoltMaterialData);
            oConnection.SetAttribute("diameter", B2BM.fBoltDiameter);
            oConnection.SetAttribute("screwdin", strTeklaBoltType);
            oConnection.SetAttribute("nb", B2BM.nBoltRowNumber);
            oConnection.SetAttribute("rw1", B2BM.fEndPlatew1);
            oConnection.SetAttribute("lbd", strBoltRowPosition);
            oConnection.SetAttribute("rb1", B2BM.fe1);

            oConnection.SetAttribute("nb2", 0);

            oConnection.SetAttribute("tpl3", B2BM.fASM_WebPlateThick);
            oConnection.SetAttribute("r1", B2BM.fASM_WebPlateChamferSize);
            // When the web plate is not full height, its height is the beam height minus the
            // parent's flange thickness, e.g. 300 - 15 = 285. When it is full height, hpl3 keeps
            // the value loaded from the standard file.
            if (!B2BM.bASM_WebPlateFullHeight)
            {
                double dParentTf = 0;
                oParent1.GetReportProperty("PROFILE.FLANGE_THICKNESS", ref dParentTf);
                double dHpl3 = dBeamHeight - dParentTf;
                oConnection.SetAttribute("hpl3", dHpl3);
            }
            // Shape types 0, 4 and 5 give weld 0; type 1 gives 2; types 2 and 3 give 3. Any other
            // value, negatives included, gives 1.
            switch (B2BM.eASM_WebPlateShapeType)
            {
                case 0: oConnection.SetAttribute("weld", 0);
                    break;
                case 1: oConnection.SetAttribute("weld", 2);
                    break;
                case 2: oConnection.SetAttribute("weld", 3);
                    break;
                case 3: oConnection.SetAttribute("weld", 3);
                    break;
                case 4: oConnection.SetAttribute("weld", 0);
                    break;
                case 5: oConnection.SetAttribute("weld", 0);
                    break;
                default: oConnection.SetAttribute("weld", 1);
                    break;
            }


            // Every weld gets one record value for both its size attributes.
            oConnection.SetAttribute("w1_size", B2BM.fWeldAwfu);
            oConnection.SetAttribute("w1_size2", B2BM.fWeldAwfu);
            oConnection.SetAttribute("w2_size", B2BM.fWeldAwfl);
            oConnection.SetAttribute("w2_size2", B2BM.fWeldAwfl);
            oConnection.SetAttribute("w3_size", B2BM.fWeldAww);
            oConnection.SetAttribute("w3_size2", B2BM.fWeldAww);

            oConnection.SetAttribute("w4_size", B2BM.fASM_EndPlateAwfu);
            oConnection.SetAttribute("w4_size2", B2BM.fASM_EndPlateAwfu);
            oConnection.SetAttribute("w5_size", B2BM.fASM_EndPlateAwfl);
            oConnection.SetAttribute("w5_size2", B2BM.fASM_EndPlateAwfl);
            oConnection.SetAttribute("w8_size", B2BM.fASM_WebPlateAw);
            oConnection.SetAttribute("w8_size2", B2BM.fASM_WebPlateAw);
            oConnection.SetAttribute("w9_size", B2BM.fASM_EndPlateAww);
            oConnection.SetAttribute("w9_size2", B2BM.fASM_EndPlateAww);

            // The model is committed whether or not Insert succeeded.
            bool bResult = oConnection.Insert();
            oModel.CommitChanges();

            return bResult;
        }
    };
}
