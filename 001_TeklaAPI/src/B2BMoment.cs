/*
 * Adds a stiffened end plate connection (component 27) between a parent member and a beam, both
 * looked up by the IDs in B2BM. It first reads both profile heights and the beam's Y eccentricity,
 * may shift the beam's depth so it sits centred on a taller parent, and writes that change to the
 * model. It then loads the "standard" attributes and overrides the plate, bolt, web plate and weld
 * values from the struct. Material strings pass through Global before use, and the model is
 * committed whether or not the insert succeeds; the return value is the insert result.
 */
using System;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace TeklaAPI
{
    public class B2BMoment
    {
        public static bool Add(ref Defs.t_B2BMoment B2BM,
            string strEndPlateMaterialData,
            string strBoltRowPosition,
            string strBoltMaterialData,
            string strAssemblerMaterialData)
        {
            Model model = new Model();
            ModelObject Parent_Obj = model.SelectModelObject(new Identifier(B2BM.nParent_ID));
            ModelObject Beam_Obj = model.SelectModelObject(new Identifier(B2BM.nBeam_ID));
            double Beam_Height = 0;
            double Parent_Height =0;
            double Beam_YEcc = 0;
            Beam_Obj.GetReportProperty("PROFILE.HEIGHT", ref Beam_Height);
            Parent_Obj.GetReportProperty("PROFILE.HEIGHT", ref Parent_Height);
            Beam_Obj.GetReportProperty("PROFILE.ECCENTRICITY_Y", ref Beam_YEcc);

            // Absolute height difference; for example, a parent of 500 and a beam of 300 give 200.
            double fDiff = Math.Abs(Parent_Height - Beam_Height);

            Tekla.Structures.Model.Beam beam;
            beam = Beam_Obj as Tekla.Structures.Model.Beam;

            // Only a taller parent with zero Y eccentricity triggers the shift; with the figures
            // above, DepthOffset becomes 100, half the difference. A shorter or equal parent, or
            // any eccentricity, leaves the offset as it was.
            if(Parent_Height>Beam_Height && Beam_YEcc==0.0)
            {
                beam.Position.DepthOffset = fDiff / 2;
            }
            // The position change is written to the model before the connection below is built on
            // the beam.
            beam.Modify();

            Beam_Obj.Modify();

            Connection Conn = new Connection();
            Conn.Number = 27;
            Conn.Name = "Stiffened end plate";
            Conn.SetPrimaryObject(Parent_Obj);
            Conn.SetSecondaryObject(Beam_Obj);
            // Template values are loaded first, so each SetAttribute below overrides only the
            // fields it names.
            Conn.LoadAttributesFromFile("standard");

            Conn.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_BASIC;
            Conn.UpVector = new Vector(0.0, 0.0, 1000.0);
            Conn.PositionType = PositionTypeEnum.GUSSET_PLANE;
            // ConvertMaterial rewrites the strings in place through ref, so the converted text is
            // what reaches "mat", "mat2" and "mat4".
            Global.ConvertMaterial(ref strEndPlateMaterialData);
            Global.ConvertMaterial(ref strAssemblerMaterialData);

            Conn.SetAttribute("tpl1", B2BM.fEndPlatetp);
            // Plate height minus beam height plus a1, negated; for example, hp 400, beam 300 and
            // a1 20 give -120.
            double e2val = -(B2BM.fEndPlatehp - Beam_Height + B2BM.fEndPlatea1);
            Conn.SetAttribute("e2", e2val);
            Conn.SetAttribute("mat", strEndPlateMaterialData);
            Conn.SetAttribute("e1", B2BM.fEndPlatea1);

            Conn.SetAttribute("tpl2", B2BM.fASM_EndPlateT);
            Conn.SetAttribute("bpl2", B2BM.fASM_EndPlateB);
            Conn.SetAttribute("mat2", strEndPlateMaterialData);
                        
            // Parent height left after the assembler plate height and its offset A; for example,
            // 500 - 300 - 50 = 150.
            double epr2val = Parent_Height - B2BM.fASM_EndPlateH - B2BM.fASM_EndPlateA;
            Conn.SetAttribute("epr2", epr2val);
            Conn.SetAttribute("mat4", strAssemblerMaterialData);
            Conn.SetAttribute("epr1", B2BM.fASM_EndPlateA);
            
            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            Conn.SetAttribute("diameter", B2BM.fBoltDiameter);
            Conn.SetAttribute("screwdin", strBoltType);
            Conn.SetAttribute("nb", B2BM.nBoltRowNumber);
            Conn.SetAttribute("rw1", B2BM.fEndPlatew1);
            // Both rw1 and rw2 take fEndPlatew1, giving the same edge distance on both sides.
            Conn.SetAttribute("rw2", B2BM.fEndPlatew1);
            Conn.SetAttribute("lwd", -2147483648.0);
            Conn.SetAttribute("lbd", strBoltRowPosition);
                       
            Conn.SetAttribute("rb1", B2BM.fe1);
            Conn.SetAttribute("nb2", 0);

            Conn.SetAttribute("tpl3", B2BM.fASM_WebPlateThick);

            Conn.SetAttribute("r1", B2BM.fASM_WebPlateChamferSize);

            double Parent_FlangeThickness=0;
            double hpl3val;
            // hpl3 is set only for a part-height web plate, as beam height less parent flange
            // thickness (for example, 300 - 15 = 285). A full-height plate keeps the template
            // value.
            if (B2BM.bASM_WebPlateFullHeight == false)
            {
                Parent_FlangeThickness = 0;
                Parent_Obj.GetReportProperty("PROFILE.FLANGE_THICKNESS", ref Parent_FlangeThickness);
                hpl3val = Beam_Height - Parent_FlangeThickness;
                Conn.SetAttribute("hpl3", hpl3val);
            }

            // Shape types 0, 4 and 5 map to weld 0, type 1 maps to 2, types 2 and 3 map to 3, and
            // any other value maps to 1.
            switch(B2BM.eASM_WebPlateShapeType)
            {
                case 0:
                  Conn.SetAttribute("weld", 0);
                    break;

                case 1:
                    Conn.SetAttribute("weld", 2);
                    break;

                case 2:
                    Conn.SetAttribute("weld", 3);
                    break;

                case 3:
                    Conn.SetAttribute("weld", 3);
                    break;

                case 4:
                    Conn.SetAttribute("weld", 0);
                    break;

                case 5:
                    Conn.SetAttribute("weld", 0);
                    break;

                default:
                    Conn.SetAttribute("weld", 1);
                    break;
            }

            // Each weld's size and size2 fields get the same value.
            Conn.SetAttribute("w1_size", B2BM.fWeldAwfu);
            Conn.SetAttribute("w1_size2", B2BM.fWeldAwfu);
            Conn.SetAttribute("w2_size", B2BM.fWeldAwfl);
            Conn.SetAttribute("w2_size2", B2BM.fWeldAwfl);
            Conn.SetAttribute("w3_size", B2BM.fWeldAww);
            Conn.SetAttribute("w3_size2", B2BM.fWeldAww);
            Conn.SetAttribute("w4_size", B2BM.fASM_EndPlateAwfu);
            Conn.SetAttribute("w4_size2", B2BM.fASM_EndPlateAwfu);
            Conn.SetAttribute("w5_size", B2BM.fASM_EndPlateAwfl);
            Conn.SetAttribute("w5_size2", B2BM.fASM_EndPlateAwfl);
            Conn.SetAttribute("w8_size", B2BM.fASM_WebPlateAw);
            Conn.SetAttribute("w8_size2", B2BM.fASM_WebPlateAw);
            Conn.SetAttribute("w9_size", B2BM.fASM_EndPlateAww);
            Conn.SetAttribute("w9_size2", B2BM.fASM_EndPlateAww);

            // CommitChanges runs even when Insert returns false; the caller receives only the
            // insert result.
            bool bRes = Conn.Insert();
            model.CommitChanges();
            return bRes;
        }
    }
}
