/*
 * Creates plate objects in an open Tekla model through the Open API. ColumnPlate and
 * ColumnRigidPlate each look up a member by the ID in a t_PlateCon record and place a numbered
 * Detail component at a reference point read from the member's report properties. They fill its
 * attributes from the record and from the converted material and bolt strings, then insert it and
 * commit. ContourPlate builds a free-form plate in steps that share one static ContourPlate:
 * CreateNewPlate first, then AddPoint for each corner, then AddPlate to set material and thickness
 * profile, insert and commit.
 */
using System.Globalization;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace TeklaAPI
{
    public class ColumnPlate
    {
        /// <summary>
        /// Precondition: RP.nBeam_ID must identify an existing model object, because the plate is
        /// placed at that member's start point and sized from RP's end-plate fields. The method
        /// returns the Insert result, and CommitChanges runs even when the insert fails.
        /// </summary>
        public static bool Add(ref Defs.t_PlateCon RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData)
        {
            Tekla.Structures.Model.Model m = new Tekla.Structures.Model.Model();
            double dStartX = 0;
            double dStartY = 0;
            double dStartZ = 0;

            var objBeam = m.SelectModelObject(new Tekla.Structures.Identifier(RP.nBeam_ID));
            // The START_X, START_Y and START_Z report properties fill the three doubles, which
            // then become the component's reference point.
            objBeam.GetReportProperty("START_X", ref dStartX);
            objBeam.GetReportProperty("START_Y", ref dStartY);
            objBeam.GetReportProperty("START_Z", ref dStartZ);

            var refPoint = new Point(dStartX, dStartY, dStartZ);

            Detail detail = new Detail();
            detail.SetPrimaryObject(objBeam);
            detail.SetReferencePoint(refPoint);

            detail.Number = 1042;
            // The "standard" attribute file supplies defaults before the explicit values below.
            // This comp_status is overwritten by the Insert result, so a failed load is not
            // reported.
            bool comp_status = detail.LoadAttributesFromFile("standard");
            detail.UpVector = new Vector(1000, 0.0, 0.0);
            detail.PositionType = (Tekla.Structures.PositionTypeEnum)3;
            detail.DetailType = (Tekla.Structures.DetailTypeEnum)0;
            detail.AutoDirectionType = (Tekla.Structures.AutoDirectionTypeEnum)4;

            detail.Name = "Base Plate"; //BasePlate
            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            // ConvertMaterial rewrites the string in place, so "mat" receives the converted name
            // rather than the caller's original text.
            Global.ConvertMaterial(ref strEndPlateMaterialData);
            detail.SetAttribute("tpl1", RP.fEndPlatetp);
            detail.SetAttribute("hpl1", RP.fEndPlatehp);
            detail.SetAttribute("bpl1", RP.fEndPlatebp);
            detail.SetAttribute("mat", strEndPlateMaterialData);
            detail.SetAttribute("e1", -2147483648.0); //缺省
            detail.SetAttribute("e2", -2147483648.0); //缺省
            // This rw1 value is replaced by the RP.fEndPlatew1 assignment further down.
            detail.SetAttribute("rw1", -2147483648.0); //缺省
            // lwd is the plate width left after an edge distance w1 on each side, so bp 400 and w1
            // 60 give 280. It is passed as an invariant-culture string so the decimal separator is
            // always a dot.
            double dLwd = RP.fEndPlatebp - 2 * RP.fEndPlatew1;
            detail.SetAttribute("lwd", dLwd.ToString(CultureInfo.InvariantCulture));
            detail.SetAttribute("w2_size", RP.fWeldAwfu);
            detail.SetAttribute("w2_size2", RP.fWeldAwfu);
            detail.SetAttribute("w1_size", RP.fWeldAww);
            detail.SetAttribute("w1_size2", RP.fWeldAww);
            detail.SetAttribute("diameter", RP.fBoltDiameter);
            detail.SetAttribute("screwdin", strBoltType);
            detail.SetAttribute("nb", RP.nBoltRowNumber);
            detail.SetAttribute("rw1", RP.fEndPlatew1);
            // The caller's bolt row position string is passed through unchanged, while nb takes
            // the bolt row count.
            detail.SetAttribute("lbd", strBoltRowPosition);

            detail.SetAttribute("rb1", RP.fe1);

            detail.SetAttribute("ctab1", 1);

            comp_status = detail.Insert();
            m.CommitChanges();
            return comp_status;
        }
    }
    public class ContourPlate
    {
        /// <summary>
        /// This shared builder state is replaced by CreateNewPlate, extended by AddPoint and
        /// inserted by AddPlate. Because it is static, only one plate can be under construction at
        /// a time, and calls from different callers act on the same object.
        /// </summary>
        static public Tekla.Structures.Model.ContourPlate cPlate; //创建新板件

        public static bool CreateNewPlate()
        {
            cPlate = new Tekla.Structures.Model.ContourPlate(); //创建新板件
            if (cPlate == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Points are skipped silently if no plate has been created yet. When Model.m_bTeklaOrigo
        /// is set, each coordinate is moved from csRefPoint to TeklaOrigo, so x 5000 with
        /// csRefPoint.X 1000 and TeklaOrigo.X 200 gives 4200.
        /// </summary>
        public static void AddPoint(ref Defs.t_Vector Vector)
        {
            if (cPlate != null)
            {
                Point point;
                if (Model.m_bTeklaOrigo)
                {
                    point = new Point(Vector.x - (float)Model.csRefPoint.X + Model.TeklaOrigo.X, Vector.y - (float)Model.csRefPoint.Y + Model.TeklaOrigo.Y, Vector.z - (float)Model.csRefPoint.Z + Model.TeklaOrigo.Z);
                }
                else
                {
                    point = new Point(Vector.x, Vector.y, Vector.z);
                }
                ContourPoint contourPoint = new ContourPoint(point, null);
                cPlate.AddContourPoint(contourPoint);
            }
        }

        /// <summary>
        /// CreateNewPlate and the AddPoint calls must come first, because with cPlate still null
        /// the first line throws. Only the CommitChanges result is returned, and the Insert result
        /// is ignored.
        /// </summary>
        public static bool AddPlate(string strMaterial, float fThickness)
        {
            Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model(); //创建 Tekla 模型本身的一个类，用来与 Tekla 进行交互
            cPlate.Material.MaterialString = strMaterial;
            cPlate.Position.Depth = Position.DepthEnum.MIDDLE;
            cPlate.Position.Plane = Position.PlaneEnum.MIDDLE;
            string strProfile = "BL";
            // The profile is "BL" followed by the thickness in invariant culture, so 12 gives
            // "BL12" and 12.5 gives "BL12.5".
            strProfile += fThickness.ToString(CultureInfo.InvariantCulture);
            cPlate.Profile.ProfileString = strProfile;
            cPlate.Insert();

            return (model.CommitChanges());
        }
    }
    public class ColumnRigidPlate
    {
        /// <summary>
        /// Takes the same inputs as ColumnPlate.Add but builds a stiffened base plate with ribs, a
        /// symmetric bolt layout and five weld pairs. It also reads fEndPlatew2, fHs, fTs, fTb and
        /// bRibNeedStiff from RP. The Insert result is returned, and the commit runs regardless.
        /// </summary>
        public static bool Add(ref Defs.t_PlateCon RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData)
        {
            Tekla.Structures.Model.Model m = new Tekla.Structures.Model.Model();
            var objBeam = m.SelectModelObject(new Tekla.Structures.Identifier(RP.nBeam_ID));

            double dStartX = 0;
            double dStartY = 0;
            double dLowerZ = 0;
            double dStartZ = 0;
            double dEndZ = 0;

            objBeam.GetReportProperty("START_X", ref dStartX);
            objBeam.GetReportProperty("START_Y", ref dStartY);
            objBeam.GetReportProperty("START_Z", ref dStartZ);
            objBeam.GetReportProperty("END_Z", ref dEndZ);
            // The reference point uses the start X and Y but the lower of the two end Z values, so
            // the plate sits at the bottom of the member whichever way it was modelled. For
            // example, start Z 3000 and end Z 0 give Z 0.
            if (dStartZ > dEndZ) //取基准点
            {
                dLowerZ = dEndZ;
            }
            else
            {
                dLowerZ = dStartZ;
            }
            var refPoint = new Point(dStartX, dStartY, dLowerZ);

            Detail detail = new Detail();
            detail.Number = 1014;
            detail.Name = "Stiffened base plate";
            detail.SetPrimaryObject(objBeam);
            detail.SetReferencePoint(refPoint);
            bool comp_status = detail.LoadAttributesFromFile("standard");
            detail.AutoDirectionType = (Tekla.Structures.AutoDirectionTypeEnum)4;
            detail.UpVector = new Vector(0, 1000, 0);
            detail.PositionType = (Tekla.Structures.PositionTypeEnum)3;
            detail.DetailType = (Tekla.Structures.DetailTypeEnum)0;

            Global.ConvertMaterial(ref strEndPlateMaterialData);
            detail.SetAttribute("tpl1", RP.fEndPlatetp);
            detail.SetAttribute("mat", strEndPlateMaterialData);
            detail.SetAttribute("cut", 1);

            //生成螺栓 
            detail.SetAttribute("diameter", RP.fBoltDiameter);
            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            detail.SetAttribute("screwdin", strBoltType);
            // rw1 and rw2 both take w1, and rb1 and rb2 below both take e1, so the bolt edge
            // distances match on both sides.
            detail.SetAttribute("rw1", RP.fEndPlatew1);
            detail.SetAttribute("rw2", RP.fEndPlatew1);

            // The three spacings fLwdSide, fLwdMiddle, fLwdSide add up to bp - 2*w1. For example,
            // bp 500, w1 50 and w2 100 give "50 300 50".
            float fLwdSide = RP.fEndPlatew2 - RP.fEndPlatew1;
            float fLwdMiddle = RP.fEndPlatebp - 2 * (RP.fEndPlatew1 + fLwdSide);
            string strLwd = fLwdSide.ToString(CultureInfo.InvariantCulture) + " " + fLwdMiddle.ToString(CultureInfo.InvariantCulture) + " " + fLwdSide.ToString(CultureInfo.InvariantCulture);
            detail.SetAttribute("lwd", strLwd);
            detail.SetAttribute("lbd", strBoltRowPosition);
            detail.SetAttribute("nw", 4);
            detail.SetAttribute("rb1", RP.fe1);
            detail.SetAttribute("rb2", RP.fe1);

            //加劲肋 
            detail.SetAttribute("atab1", 2);
            detail.SetAttribute("epr2", 0.0);
            detail.SetAttribute("hpl1", RP.fHs);
            detail.SetAttribute("hpl2", RP.fHs);
            detail.SetAttribute("tpl2", RP.fTs);
            //增加端板和柱子的连接劲板
            detail.SetAttribute("tpl3", RP.fTb);
            double dBpl1 = 0;
            double dProfileHeight = 0;
            objBeam.GetReportProperty("PROFILE.HEIGHT", ref dProfileHeight);
            // bpl1 is half the difference between the plate height and the member's profile
            // height, so hp 600 and PROFILE.HEIGHT 400 give 100.
            dBpl1 = (RP.fEndPlatehp - dProfileHeight) * 0.5;
            detail.SetAttribute("bpl1", dBpl1);

            //检测是否需要垫板
            if (RP.bRibNeedStiff)
            {
                detail.SetAttribute("atab2", 1);
            }
            else
            {
                detail.SetAttribute("atab2", 0);
            }

            //连接关系 
            detail.SetAttribute("w1_size", RP.fWeldAwfu);
            detail.SetAttribute("w1_size2", RP.fWeldAwfu);
            detail.SetAttribute("w2_size", RP.fWeldAwfl);
            detail.SetAttribute("w2_size2", RP.fWeldAwfl);
            detail.SetAttribute("w3_size", RP.fWeldAww);
            detail.SetAttribute("w3_size2", RP.fWeldAww);
            detail.SetAttribute("w4_size", RP.fWeldAwc);
            detail.SetAttribute("w4_size2", RP.fWeldAwc);
            detail.SetAttribute("w5_size", RP.fWeldAws);
            detail.SetAttribute("w5_size2", RP.fWeldAws);

            comp_status = detail.Insert();
            m.CommitChanges();
            return comp_status;
        }
    }
}
