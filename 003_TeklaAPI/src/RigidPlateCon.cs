/*
 * Inserts an end-plate connection between a parent member and a beam, both chosen by ID from a
 * t_PlateCon, and commits the model. Add creates the Model and can first raise the parent's higher
 * end by 200. It then routes by haunch: with no upper and no lower haunch it hands over to
 * NotHaunchEndPlateConn, which inserts component 144; otherwise it builds the haunched component
 * 40 itself. NotHaunchEndPlateConn reads the static model that Add has just set, so it is reached
 * only through Add. Both paths load the standard attribute file before setting their own values
 * and return Insert's result.
 */
using System.Globalization;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace TeklaAPI
{
    public class RigidPlateCon
    {
        /// <summary>
        /// Replaced on each Add call and shared, being static, with NotHaunchEndPlateConn.
        /// </summary>
        static public Tekla.Structures.Model.Model model;
        static public Connection conn;

        public static bool Add(ref Defs.t_PlateCon RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData, bool bMove)
        {
            model = new Tekla.Structures.Model.Model(); //创建 Tekla 模型本身的一个类，用来与 Tekla 进行交互
            // The parent is selected before the optional move, so the move changes this same
            // member.
            var objParent = model.SelectModelObject(new Tekla.Structures.Identifier(RP.nParent_ID));
            // The parent must be a Beam. parentBeam is used for the move and for the profile reads.
            Tekla.Structures.Model.Beam parentBeam = objParent as Tekla.Structures.Model.Beam;
            if (bMove)
            {
                //位置变化(为了端板上螺栓孔能打出来)
                double dStartZ = 0;
                double dEndZ = 0;
                objParent.GetReportProperty("START_Z", ref dStartZ);
                objParent.GetReportProperty("END_Z", ref dEndZ);
                // Only the higher end is raised: start Z 4000 with end Z 0 lifts the start to
                // 4200. Equal heights lift the end.
                if (dStartZ > dEndZ)
                {
                    dStartZ = dStartZ + 200;
                    parentBeam.StartPoint.Z = dStartZ;
                }
                else
                {
                    dEndZ = dEndZ + 200;
                    parentBeam.EndPoint.Z = dEndZ;
                }
                parentBeam.Modify();
                objParent.Modify();
            }
            var objBeam = model.SelectModelObject(new Tekla.Structures.Identifier(RP.nBeam_ID));

            // Only both haunch types at 0 take the plain path; any non-zero upper or lower type
            // builds the haunched component.
            bool bNoHaunch = (RP.nUpperHaunchType == 0) && (RP.nLowerHaunchType == 0);
            if (bNoHaunch)
            {
                return NotHaunchEndPlateConn(ref RP, strEndPlateMaterialData, strBoltRowPosition, strBoltMaterialData);
            }
            Connection connection = new Connection();
            connection.Number = 40;
            connection.Name = "Haunched moment end plate";
            connection.SetPrimaryObject(objParent);
            connection.SetSecondaryObject(objBeam);

            // The file is loaded first so that the attributes set below replace its values for the
            // same names.
            connection.LoadAttributesFromFile("standard");
            connection.AutoDirectionType = (Tekla.Structures.AutoDirectionTypeEnum)1;  //左右方向依据主构件，上下方向依据次构件
            connection.UpVector = new Vector(0, 0, 1000); //上方向依据次构件
            connection.PositionType = (Tekla.Structures.PositionTypeEnum)3; //垂直于构件方向的位置设为中中(3)

            Global.ConvertMaterial(ref strEndPlateMaterialData);
            connection.SetAttribute("tpl1", RP.fEndPlatetp);
            connection.SetAttribute("hpl1", RP.fEndPlatehp);
            connection.SetAttribute("bpl1", RP.fEndPlatebp);
            connection.SetAttribute("mat", strEndPlateMaterialData);
            // The haunched component gets the negated fEndPlatea1 as e1, while the plain end plate
            // passes it unchanged.
            connection.SetAttribute("e1", -RP.fEndPlatea1);
            connection.SetAttribute("lbtyp", 0);

            string strBolt = Global.ConvertBoltType(strBoltMaterialData);
            connection.SetAttribute("diameter", RP.fBoltDiameter);
            connection.SetAttribute("screwdin", strBolt);
            connection.SetAttribute("nb", RP.nBoltRowNumber);
            connection.SetAttribute("rw1", -2147483648.0); //缺省值
            connection.SetAttribute("rw2", -2147483648.0); //缺省值
            // The gauge is the plate width less both edge distances, e.g. 200 - 2 × 50 = 100.
            // Invariant culture writes a point as the decimal separator, so 100.5 stays "100.5"
            // rather than "100,5".
            double dLwd = RP.fEndPlatebp - 2 * RP.fEndPlatew1;
            connection.SetAttribute("lwd", dLwd.ToString(CultureInfo.InvariantCulture));
            connection.SetAttribute("lbd", strBoltRowPosition);
            connection.SetAttribute("rb1", RP.fe1);
            connection.SetAttribute("nb2", 0);
            connection.SetAttribute("lba", -2147483648.0); //缺省
            connection.SetAttribute("tolerance", 2);
            connection.SetAttribute("atab1", 1); //刚节点端板

            // atab3 and tpl5 are written in both branches, so a false bUpperStiff writes 0 rather
            // than keeping the file's values.
            if (RP.bUpperStiff)
            {
                connection.SetAttribute("atab3", 1); //上边筋
                connection.SetAttribute("tpl5", RP.fUpperts); //上边筋板
            }
            else
            {
                connection.SetAttribute("atab3", 0); //上边筋
                connection.SetAttribute("tpl5", 0.0); //上边筋板
            }
            // Without lower stiffeners, tpl2 keeps its loaded value and only dtab5 becomes 1.
            if (RP.bLowerStiff)
            {
                connection.SetAttribute("tpl2", RP.fLowerts); //筋厚
                connection.SetAttribute("dtab5", 0); //双侧焊接，若为单侧则设置为1
            }
            else
            {
                connection.SetAttribute("dtab5", 1);
            }

            // Shear stiffener type 5 sets plate, height, weld, type and position, and sizes bpl9
            // from the parent's profile. Type 4 instead sets only the w10 weld further down.
            if (RP.nShearStiffType == 5)
            {
                connection.SetAttribute("tpl9", RP.fShearStiffts);
                connection.SetAttribute("hpl9", RP.fShearStiffhs); //高度
                connection.SetAttribute("weld", 0);
                connection.SetAttribute("btab2", 3);
                connection.SetAttribute("es1", RP.fShearStiffPos);

                double dColumHeight = 0; //柱截面高度
                double dColumtf = 0;
                double dColumhr = 0;
                double dColumbf = 0;

                parentBeam.GetReportProperty("PROFILE.HEIGHT", ref dColumHeight);
                parentBeam.GetReportProperty("PROFILE.FLANGE_THICKNESS", ref dColumtf);
                parentBeam.GetReportProperty("PROFILE.ROUNDING_RADIUS_1", ref dColumhr);
                // Worked example: height 300, flange 19 and radius 27 give 300 - 2 × (19 + 27) =
                // 208.
                dColumbf = dColumHeight - 2 * (dColumtf + dColumhr); //受力作用面的宽度
                connection.SetAttribute("bpl9", dColumbf);
            }

            // Any non-zero upper type gives DblHaunch 2; which non-zero value it is does not
            // matter here.
            if (RP.nUpperHaunchType == 0)
            {
                connection.SetAttribute("DblHaunch", 0);
            }
            else
            {
                connection.SetAttribute("DblHaunch", 2); //双加腋板
            }
            // The switch is on the type minus one. Lower type 1 sets only atab4 2, and type 3 sets
            // the haunch with tpl4 0 and no bpl4. Type 2, type 0 (which arrives as -1 when only an
            // upper haunch is set) and any other value take the default, with flange thickness and
            // width.
            switch (RP.nLowerHaunchType - 1)
            {
                case 0:
                    connection.SetAttribute("atab4", 2);
                    break;
                case 2:
                    connection.SetAttribute("atab4", 1);
                    connection.SetAttribute("dvl1", RP.fLowerHaunchLw);
                    connection.SetAttribute("dvl2", RP.fLowerHaunchhw);
                    connection.SetAttribute("cut2", 5); //上边加腋开口类型，5-距边距离1倍腹板厚度
                    connection.SetAttribute("cut1", 7); //下边加腋开口类型，7-距边距离1倍法兰板厚度  
                    connection.SetAttribute("tpl3", RP.fLowerHaunchtw);
                    connection.SetAttribute("tpl4", 0);
                    break;
                case 1:
                default:
                    connection.SetAttribute("atab4", 1);
                    connection.SetAttribute("dvl1", RP.fLowerHaunchLw);
                    connection.SetAttribute("dvl2", RP.fLowerHaunchhw);
                    connection.SetAttribute("cut2", 5); //上边加腋开口类型，5-距边距离1倍腹板厚度
                    connection.SetAttribute("cut1", 7); //下边加腋开口类型，7-距边距离1倍法兰板厚度                      
                    connection.SetAttribute("tpl3", RP.fLowerHaunchtw);
                    connection.SetAttribute("tpl4", RP.fLowerHaunchtf);
                    connection.SetAttribute("bpl4", RP.fLowerHaunchbf);
                    break;
            }

            // Each weld is written with the same size on both sides. w4 and w6 both take
            // fLowerHaunchawf, and w8 and w9 both take fLoweraw.
            connection.SetAttribute("w1_size", RP.fWeldAwfu); //与梁，上翼缘焊接尺寸--全熔透焊
            connection.SetAttribute("w1_size2", RP.fWeldAwfu);
            connection.SetAttribute("w2_size", RP.fWeldAwfl); //与梁，下翼缘焊接尺寸--全熔透焊
            connection.SetAttribute("w2_size2", RP.fWeldAwfl);
            connection.SetAttribute("w3_size", RP.fWeldAww); //与梁腹板裴厚度焊接尺寸--全熔透焊
            connection.SetAttribute("w3_size2", RP.fWeldAww);
            connection.SetAttribute("w4_size", RP.fLowerHaunchawf); //下加劲板与梁翼缘焊接尺寸
            connection.SetAttribute("w4_size2", RP.fLowerHaunchawf);
            connection.SetAttribute("w5_size", RP.fLowerHaunchaww); //下加劲板与梁腹板焊接尺寸
            connection.SetAttribute("w5_size2", RP.fLowerHaunchaww);
            connection.SetAttribute("w6_size", RP.fLowerHaunchawf); //下加腋板与柱翼缘焊接尺寸
            connection.SetAttribute("w6_size2", RP.fLowerHaunchawf);
            connection.SetAttribute("w8_size", RP.fLoweraw); //下加腋板～1
            connection.SetAttribute("w8_size2", RP.fLoweraw);
            connection.SetAttribute("w9_size", RP.fLoweraw); //下端板与下加腋板
            connection.SetAttribute("w9_size2", RP.fLoweraw);
            if (RP.nShearStiffType == 4)//垂直加劲板和端板与柱翼缘焊接尺寸
            {
                connection.SetAttribute("w10_size", RP.fShearStiffaw);
                connection.SetAttribute("w10_size2", RP.fShearStiffaw);
            }

            // CommitChanges runs whatever Insert returned, and Add returns the Insert result.
            bool moment_e_plate_status = connection.Insert();
            model.CommitChanges();
            return moment_e_plate_status;
        }

        static private bool NotHaunchEndPlateConn(ref Defs.t_PlateCon RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData)
        {
            Connection connection = new Connection();
            connection.Number = 144; //tekla 构件编号
            connection.Name = "End plate";

            // Uses the model created by Add rather than making its own.
            var objParent = model.SelectModelObject(new Tekla.Structures.Identifier(RP.nParent_ID));
            var objBeam = model.SelectModelObject(new Tekla.Structures.Identifier(RP.nBeam_ID));

            connection.SetPrimaryObject(objParent);
            connection.SetSecondaryObject(objBeam);

            connection.LoadAttributesFromFile("standard");
            connection.AutoDirectionType = (Tekla.Structures.AutoDirectionTypeEnum)1;  //左右方向依据主构件，上下方向依据次构件
            connection.UpVector = new Vector(0, 0, 1000); //上方向依据次构件
            connection.PositionType = (Tekla.Structures.PositionTypeEnum)3; //垂直于构件方向的位置设为中中(3)

            Global.ConvertMaterial(ref strEndPlateMaterialData);
            connection.SetAttribute("tpl1", RP.fEndPlatetp);
            connection.SetAttribute("hpl1", RP.fEndPlatehp);
            connection.SetAttribute("bpl1", RP.fEndPlatebp);
            connection.SetAttribute("mat", strEndPlateMaterialData);
            // Here e1 is fEndPlatea1 unchanged, unlike the negated value in the haunched path.
            connection.SetAttribute("e1", RP.fEndPlatea1); //端板中心线 
            string strBolt = Global.ConvertBoltType(strBoltMaterialData);
            connection.SetAttribute("diameter", RP.fBoltDiameter);
            connection.SetAttribute("screwdin", strBolt);
            connection.SetAttribute("nb", RP.nBoltRowNumber);
            double dLwd = RP.fEndPlatebp - 2 * RP.fEndPlatew1;
            connection.SetAttribute("lwd", dLwd.ToString(CultureInfo.InvariantCulture));
            connection.SetAttribute("lbd", strBoltRowPosition);
            // lba is fEndPlatea1 plus fe1, e.g. 10 + 40 = 50. The haunched path sets lbtyp 0 and
            // rb1 instead.
            connection.SetAttribute("lbtyp", 1);
            connection.SetAttribute("lba", RP.fEndPlatea1 + RP.fe1);
            connection.SetAttribute("nb2", 0);
            connection.SetAttribute("btab4", 1);

            // Stiffener values are written only when their flags are set; otherwise the standard
            // file's values stay.
            if (RP.bUpperStiff)
            {
                connection.SetAttribute("l1", RP.fUpperts); //上边筋
                connection.SetAttribute("l2", RP.fUpperts); //上边筋板
            }
            if (RP.bLowerStiff)
            {
                connection.SetAttribute("es1", RP.fLowerts); //筋厚              
                connection.SetAttribute("es2", RP.fLowerts);
            }
            connection.SetAttribute("w1_size", RP.fWeldAwfu);
            connection.SetAttribute("w1_size2", RP.fWeldAwfu);
            connection.SetAttribute("w2_size", RP.fWeldAwfl);
            connection.SetAttribute("w2_size2", RP.fWeldAwfl);
            connection.SetAttribute("w3_size", RP.fWeldAww);
            connection.SetAttribute("w3_size2", RP.fWeldAww);
            // fLoweraw fills w6, w7, w9 and w10 alike, while the flange and web welds use their
            // own sizes.
            connection.SetAttribute("w6_size", RP.fLoweraw);
            connection.SetAttribute("w6_size2", RP.fLoweraw);
            connection.SetAttribute("w7_size", RP.fLoweraw);
            connection.SetAttribute("w7_size2", RP.fLoweraw);
            connection.SetAttribute("w9_size", RP.fLoweraw);
            connection.SetAttribute("w9_size2", RP.fLoweraw);
            connection.SetAttribute("w10_size", RP.fLoweraw);
            connection.SetAttribute("w10_size2", RP.fLoweraw);
            bool moment_e_plate_status = connection.Insert();
            model.CommitChanges();
            return moment_e_plate_status;
        }
    }
}
