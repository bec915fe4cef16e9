/*
 * Builds beam-to-beam joints through two entry points. AddRigidPlate either inserts an apex haunch
 * on a parent and a beam, with haunch distances derived from the parent's tilt, or hands off to
 * RigidPlateCon.Add twice with the two member IDs swapped between calls. AddSpicePlate inserts a
 * splice connection (component 77) that takes its web settings from one struct and its flange
 * settings from another. Both methods start from the "standard" attribute file, convert material
 * and bolt strings through Global, and commit the model after inserting.
 */
using System;
using System.Globalization;
using Tekla.Structures.Model;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class BeamSplice
    {
        /// <summary>
        /// When bInline is true this adds an apex haunch (component 106). Otherwise it adds two
        /// rigid plate connections through RigidPlateCon, one per direction, and is true only when
        /// both are inserted.
        /// </summary>
        public static bool AddRigidPlate(ref Defs.t_PlateCon RP,
            string strEndPlateMaterialData,
            string strBoltRowPosition,
            string strBoltMaterialData,
            bool bInline)
        {
            Model model = new Model();
            Boolean bRes;

            // The members are looked up even on the rigid branch, where only the IDs in RP are
            // passed on.
            ModelObject Parent_Obj = model.SelectModelObject(new Identifier(RP.nParent_ID));
            ModelObject Beam_Obj = model.SelectModelObject(new Identifier(RP.nBeam_ID));

            Connection Conn = new Connection();

            // Apex
            if (bInline)
            {
                Conn.Number = 106;
            }
            // Rigid
            else
            {
                // Re-make with IDs of columns
                bRes = RigidPlateCon.Add(ref RP, strEndPlateMaterialData, strBoltRowPosition, strBoltMaterialData, false);
                // RP is passed by ref, so after the swap the caller's struct holds the exchanged
                // IDs, and the second call treats the former beam as the parent. bRes ends true
                // only if both calls return true.
                int nTemp = RP.nParent_ID;
                RP.nParent_ID = RP.nBeam_ID;
                RP.nBeam_ID = nTemp;
                bRes &= RigidPlateCon.Add(ref RP, strEndPlateMaterialData, strBoltRowPosition, strBoltMaterialData, false);
                return bRes;
            }

            // Apex
            Conn.Name = "Apex haunch";
            Conn.SetPrimaryObject(Parent_Obj);
            Conn.SetSecondaryObject(Beam_Obj);
            
            // Template values load first, and the assignments below override them.
            Conn.LoadAttributesFromFile("standard");       

            Conn.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_PRIMARY_X;
            Conn.UpVector = new Vector(0.0, 0.0, 1000.0);
            Conn.PositionType = PositionTypeEnum.MIDDLE_PLANE;
            Global.ConvertMaterial(ref strEndPlateMaterialData);

            Conn.SetAttribute("tpl1", RP.fEndPlatetp);
            Conn.SetAttribute("hpl1", RP.fEndPlatehp);
            Conn.SetAttribute("bpl1", RP.fEndPlatebp);
            Conn.SetAttribute("mat", strEndPlateMaterialData);
            // a1 is passed negated as e1.
            Conn.SetAttribute("e1", -RP.fEndPlatea1);
           
            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            Conn.SetAttribute("diameter", RP.fBoltDiameter);
            Conn.SetAttribute("screwdin", strBoltType);
            Conn.SetAttribute("nb", RP.nBoltRowNumber);
            Conn.SetAttribute("rw1", RP.fEndPlatew1);
            Conn.SetAttribute("lbd", strBoltRowPosition);
                    
            Conn.SetAttribute("rb1", RP.fe1);

            // Tapered initialization values
            double fPStartZ = 0.0;
            double fPEndZ = 0.0;
            double fPtilt = 0.0;
            double fPLength = 0.0;
            double fPHeight = 0.0;
            double fPtiltCos = 0.0;
            double fHaunchH = 0.0;

            Parent_Obj.GetReportProperty("START_Z", ref fPStartZ);
            Parent_Obj.GetReportProperty("END_Z", ref fPEndZ);
            Parent_Obj.GetReportProperty("LENGTH_GROSS", ref fPLength);
            Parent_Obj.GetReportProperty("PROFILE.HEIGHT", ref fPHeight);

            // Parent tilt in radians, from its height change over its gross length; for example, a
            // rise of 1000 over 10000 gives asin(0.1) ≈ 0.1002. The length must be non-zero,
            // otherwise the ratio is not finite and this angle and the distances below become NaN.
            fPtilt = Math.Asin(Math.Abs((fPEndZ - fPStartZ) / fPLength));
            // Horizontal reach of the haunch length plus plate thickness, used as bdist2; for
            // example, 500 + 20 at zero tilt gives 520.
            fPtiltCos = (RP.fLowerHaunchLw + RP.fEndPlatetp) * Math.Cos(fPtilt);
            
            // Haunch depth for bdist1: half the parent height measured along the tilt, plus the
            // plate and tilt terms, plus the haunch web height and flange thickness. At zero tilt
            // the tangent terms vanish and the cosines equal 1, so height 400, hw 300, tf 12 and
            // tp 20 give 200 + 300 + 12 + 20 = 532.
            fHaunchH = fPHeight / 2 / Math.Cos(fPtilt) + (RP.fEndPlatetp * Math.Tan(fPtilt));
            fHaunchH = fHaunchH + RP.fLowerHaunchhw + RP.fLowerHaunchtf + (RP.fEndPlatetp * Math.Tan(0.5 * fPtilt));
            fHaunchH += RP.fEndPlatetp / Math.Cos(0.5 * fPtilt);

            // Sym sets both haunch plate thicknesses to zero and leaves the bdist values from the
            // template. Asym keeps only the web plate, with no flange plate. Any other type sets
            // the web, the flange and both distances.
            switch(RP.nLowerHaunchType)
            {
                case (Int32)Defs.tLowerHaunchTypes.eLHT_Sym:
                    Conn.SetAttribute("tpl2", 0);
                    Conn.SetAttribute("tpl3", 0);
                    break;
                case (Int32)Defs.tLowerHaunchTypes.eLHT_Asym:
                    Conn.SetAttribute("tpl2", RP.fLowerHaunchtw);
                    Conn.SetAttribute("tpl3", 0);
                    Conn.SetAttribute("bpl3", 0);
                    Conn.SetAttribute("bdist2", fPtiltCos);
                    Conn.SetAttribute("bdist1", fHaunchH);
                    break;
                default:
                    Conn.SetAttribute("tpl2", RP.fLowerHaunchtw);      
                    Conn.SetAttribute("tpl3", RP.fLowerHaunchtf);
                    Conn.SetAttribute("bpl3", RP.fLowerHaunchbf);
                    Conn.SetAttribute("bdist2", fPtiltCos);
                    Conn.SetAttribute("bdist1", fHaunchH);
                    break;
            }
            
            // Both size fields of each weld get the same value.
            Conn.SetAttribute("w1_size", RP.fWeldAww);
            Conn.SetAttribute("w1_size2", RP.fWeldAww);
            Conn.SetAttribute("w2_size", RP.fLowerHaunchaww);
            Conn.SetAttribute("w2_size2", RP.fLowerHaunchaww);
            Conn.SetAttribute("w4_size", RP.fWeldAwfu);
            Conn.SetAttribute("w4_size2", RP.fWeldAwfu);
            Conn.SetAttribute("w5_size", RP.fWeldAwfl);
            Conn.SetAttribute("w5_size2", RP.fWeldAwfl);
            Conn.SetAttribute("w6_size", RP.fLowerHaunchawf);
            Conn.SetAttribute("w6_size2", RP.fLowerHaunchawf);

            // The commit follows the insert whatever its result.
            bRes = Conn.Insert();
            model.CommitChanges();
            return bRes;
        }

        // 77 - Splice connection
        public static bool AddSpicePlate(ref Defs.t_SPCon SP_Web,      ref Defs.t_SPCon SP_Flange,
                                                    int nBeam_ID,                 int nParent_ID,
                                                    string strSpicedPlateWebMaterialData,      string strSpicedPlateWebBoltRowPosition,    string strSpicedPlateWebBoltMaterialData,
                                                    string strSpicedPlateFlangeMaterialData,   string strSpicedPlateFlangeBoltRowPosition, string strSpicedPlateFlangeBoltMaterialData)
        {
            Model model = new Model();

            // Parent and beam come from the plain ID arguments, not from either struct.
            ModelObject Parent_Obj = model.SelectModelObject(new Identifier(nParent_ID));
            ModelObject Beam_Obj = model.SelectModelObject(new Identifier(nBeam_ID));
            
            Connection Conn = new Connection();

            // Splice Plate
            Conn.Number = 77;
            Conn.Name = "Splice Connection";
            Conn.SetPrimaryObject(Parent_Obj);
            Conn.SetSecondaryObject(Beam_Obj);

            Conn.LoadAttributesFromFile("standard");
            
            Conn.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_PRIMARY_X;
            Conn.UpVector = new Vector(0.0, 0.0, 1000.0);
            Conn.PositionType = PositionTypeEnum.MIDDLE_PLANE;     
            Global.ConvertMaterial(ref strSpicedPlateWebMaterialData);
            Global.ConvertMaterial(ref strSpicedPlateFlangeMaterialData);

            // Web plate thickness and material come from SP_Web; plate widths, thicknesses and all
            // four flange materials come from SP_Flange.
            Conn.SetAttribute("tpl1", SP_Web.fSplicePlatet);
            Conn.SetAttribute("mat5", strSpicedPlateWebMaterialData);

            // The splice plate width and the extra plate width are each written to a pair of
            // attributes: bdist1/3 and bdist2/4.
            Conn.SetAttribute("bdist1", SP_Flange.fSplicePlateb);
            Conn.SetAttribute("bdist3", SP_Flange.fSplicePlateb);
            Conn.SetAttribute("bdist2", SP_Flange.fExtraPlateb);
            Conn.SetAttribute("bdist4", SP_Flange.fExtraPlateb);
            Conn.SetAttribute("tpl2", SP_Flange.fSplicePlatet);
            Conn.SetAttribute("bpl7", SP_Flange.fSplicePlatet);
            Conn.SetAttribute("tpl6", SP_Flange.fExtraPlatet);
            Conn.SetAttribute("bpl8", SP_Flange.fExtraPlatet);
            Conn.SetAttribute("mat2", strSpicedPlateFlangeMaterialData);
            Conn.SetAttribute("mat", strSpicedPlateFlangeMaterialData);
            Conn.SetAttribute("mat3", strSpicedPlateFlangeMaterialData);
            Conn.SetAttribute("mat4", strSpicedPlateFlangeMaterialData);

            // WEB
            string strBoltType = Global.ConvertBoltType(strSpicedPlateWebBoltMaterialData);
            Conn.SetAttribute("diameter", SP_Web.fBoltDiameter);
            Conn.SetAttribute("screwdin", strBoltType);
            // The row count is halved by integer division, so 6 gives 3 and 5 gives 2. Web columns
            // pass through whole, while the flange columns below are halved as well.
            Conn.SetAttribute("nb", SP_Web.nBoltRowNumber / 2);
            Conn.SetAttribute("nw", SP_Web.nBoltColNumber);          
            Conn.SetAttribute("lba", SP_Web.fBolte1);
            Conn.SetAttribute("rb1", SP_Web.fBolte1);
            // Spacings are passed as invariant-culture strings, so the decimal separator is '.' in
            // any locale.
            Conn.SetAttribute("lbd", SP_Web.fBoltp1.ToString(CultureInfo.InvariantCulture));
            Conn.SetAttribute("rw1", SP_Web.fBolte2);
            Conn.SetAttribute("lwd", SP_Web.fBoltp2.ToString(CultureInfo.InvariantCulture));

            Conn.SetAttribute("tol2", SP_Web.fSplicegap);

            // FLANGE
            string strFlangeBoltType = Global.ConvertBoltType(strSpicedPlateFlangeBoltMaterialData);
            Conn.SetAttribute("diameter2", SP_Flange.fBoltDiameter);
            Conn.SetAttribute("screwdin2", strFlangeBoltType);
            Conn.SetAttribute("nb2", SP_Flange.nBoltRowNumber / 2);
            Conn.SetAttribute("nw2", SP_Flange.nBoltColNumber / 2);
            Conn.SetAttribute("lba2", SP_Flange.fBolte1);
            Conn.SetAttribute("rb21", SP_Flange.fBolte1);
            Conn.SetAttribute("lbd2", SP_Flange.fBoltp1.ToString(CultureInfo.InvariantCulture));           

            Conn.SetAttribute("rw21", SP_Flange.fBolte2);
            Conn.SetAttribute("lwd2", SP_Flange.fBoltp2.ToString(CultureInfo.InvariantCulture));
             double dy;
            // With more than two flange columns, dy is the plate width left after both halves'
            // edge distances and inner spacings. For example, width 300, e2 40, 4 columns and p2
            // 60 give 300 - 2*(40 + 1*60) = 100. With two or fewer columns, dy is simply p2.
            if (SP_Flange.nBoltColNumber > 2)
            {
                dy = SP_Flange.fSplicePlateb - (2 * (SP_Flange.fBolte2 + ((SP_Flange.nBoltColNumber / 2) - 1) * SP_Flange.fBoltp2));
                Conn.SetAttribute("dy", dy);
            }
            else
            {
                dy = SP_Flange.fBoltp2;
                Conn.SetAttribute("dy", dy);
            }

            bool bRes = Conn.Insert();
            model.CommitChanges();
            return bRes;
        }
    }
}
