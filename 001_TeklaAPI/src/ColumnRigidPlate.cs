/*
 * Places a stiffened base plate detail (component 1014) at the lower end of the member given by
 * RP.nBeam_ID. The reference point takes the member's start X and Y together with the smaller of
 * its start and end Z. The "standard" attributes are then loaded, and the plate, bolt layout,
 * stiffener and weld values are overridden from RP. Bolt spacing across the plate is built as a
 * three-gap string, and the return value is the insert result, after the model is committed.
 */
using System.Globalization;
using Tekla.Structures.Model;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class ColumnRigidPlate
    {
        public static bool Add(ref Defs.t_PlateCon RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData)
        {
            Model model = new Model();

            ModelObject Beam_Obj = model.SelectModelObject(new Identifier(RP.nBeam_ID));
            
            // Start Z
            double fXPos = 0.0;
            double fYPos = 0.0;
            double fStartZ = 0.0;
            double fEndZ = 0.0;
            double fZPos = 0.0;

            // X and Y always come from the start point; only Z is chosen by which end is lower.
            Beam_Obj.GetReportProperty("START_X", ref fXPos);
            Beam_Obj.GetReportProperty("START_Y", ref fYPos);
            Beam_Obj.GetReportProperty("START_Z", ref fStartZ);
            Beam_Obj.GetReportProperty("END_Z", ref fEndZ);

            if(fStartZ > fEndZ)
            {
                fZPos = fEndZ;
            }
            else
            {
                fZPos = fStartZ;
            }

            Point pStart = new Point(fXPos, fYPos, fZPos);

            // CN: 1014 ( Stiffened base plate )
            Detail Detail_Conn = new Detail();
            Detail_Conn.Number = 1014;
            Detail_Conn.Name = "Stiffened base plate";
            Detail_Conn.SetPrimaryObject(Beam_Obj);
            Detail_Conn.SetReferencePoint(pStart);
            // This load result is overwritten by the insert result below.
            bool bRes = Detail_Conn.LoadAttributesFromFile("standard");

            Detail_Conn.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_DETAIL;
            Detail_Conn.UpVector = new Vector(0.0, 1000.0, 0.0);
            Detail_Conn.PositionType = PositionTypeEnum.GUSSET_PLANE;
            Detail_Conn.DetailType = DetailTypeEnum.END;

            Global.ConvertMaterial(ref strEndPlateMaterialData);
            Detail_Conn.SetAttribute("tpl1", RP.fEndPlatetp);                
            Detail_Conn.SetAttribute("mat", strEndPlateMaterialData);
            Detail_Conn.SetAttribute("cut", 1);

            Detail_Conn.SetAttribute("diameter", RP.fBoltDiameter);         
            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            Detail_Conn.SetAttribute("screwdin", strBoltType);
            Detail_Conn.SetAttribute("rw1", RP.fEndPlatew1);
            Detail_Conn.SetAttribute("rw2", RP.fEndPlatew1);

            // Gaps across the four bolt lines are side = w2 - w1 and middle = bp - 2*(w1 + side),
            // which equals bp - 2*w2. For example, bp 400, w1 50 and w2 120 give "70 160 70",
            // formatted with invariant culture.
            float fLwdSide = RP.fEndPlatew2 - RP.fEndPlatew1;
            float fLwdMiddle = RP.fEndPlatebp - (2 * (RP.fEndPlatew1 + fLwdSide)) ;
            string strLwd = fLwdSide.ToString(CultureInfo.InvariantCulture) + " " + fLwdMiddle.ToString(CultureInfo.InvariantCulture) + " " + fLwdSide.ToString(CultureInfo.InvariantCulture);

            Detail_Conn.SetAttribute("lwd", strLwd);
            Detail_Conn.SetAttribute("lbd", strBoltRowPosition);
            // Four bolt lines, matching the three gaps in lwd.
            Detail_Conn.SetAttribute("nw", 4);       
            
            Detail_Conn.SetAttribute("rb1", RP.fe1);
            Detail_Conn.SetAttribute("rb2", RP.fe1);
          
            Detail_Conn.SetAttribute("atab1", (int)Defs.teWeldingSizesMode.eWSM_FourSet);
            Detail_Conn.SetAttribute("epr2", 0.0);

            // The stiffener height goes to both hpl1 and hpl2.
            Detail_Conn.SetAttribute("hpl1", RP.fHs);
            Detail_Conn.SetAttribute("hpl2", RP.fHs);
            Detail_Conn.SetAttribute("tpl2", RP.fTs);
            Detail_Conn.SetAttribute("tpl3", RP.fTb);
            double fBpl1 = 0;
            double fProfileHeight = 0;
            Beam_Obj.GetReportProperty("PROFILE.HEIGHT", ref fProfileHeight);
            // Half the plate height that extends beyond the profile; for example, (600 - 400)/2 =
            // 100.
            fBpl1 = 0.5 * (RP.fEndPlatehp - fProfileHeight);
            Detail_Conn.SetAttribute("bpl1", fBpl1);

            // Web stiffening plates
            if (RP.bRibNeedStiff)
            {
                // A rib that needs stiffening selects top stiffening; otherwise no stiffening is
                // set.
                Detail_Conn.SetAttribute("atab2", (int)Defs.teWSPStiffenTypes.eWSPST_Top) ;             
            }
            else
            {
                Detail_Conn.SetAttribute("atab2", (int)Defs.teWSPStiffenTypes.eWSPST_NoStiff);
  
            }    
            
            // Weld size
            Detail_Conn.SetAttribute("w1_size", RP.fWeldAwfu);
            // Each weld's size and size2 fields share one value.
            Detail_Conn.SetAttribute("w1_size2", RP.fWeldAwfu);
            Detail_Conn.SetAttribute("w2_size", RP.fWeldAwfl);
            Detail_Conn.SetAttribute("w2_size2", RP.fWeldAwfl);
            Detail_Conn.SetAttribute("w3_size", RP.fWeldAww);
            Detail_Conn.SetAttribute("w3_size2", RP.fWeldAww);
            Detail_Conn.SetAttribute("w4_size", RP.fWeldAwc);
            Detail_Conn.SetAttribute("w4_size2", RP.fWeldAwc);
            Detail_Conn.SetAttribute("w5_size", RP.fWeldAws);
            Detail_Conn.SetAttribute("w5_size2", RP.fWeldAws);

            bRes = Detail_Conn.Insert();
            model.CommitChanges();
            return bRes;
        }
    }
}
