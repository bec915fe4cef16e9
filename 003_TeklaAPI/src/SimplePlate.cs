/*
 * Adds a Tekla component connection between two existing model objects found by the parent and
 * beam IDs in SP. The joint type picks the component number and position type. The "standard"
 * attribute file is loaded, and the code then overrides it with end plate sizes and material,
 * optional top and bottom copes, and bolt settings. The connection is inserted and the model
 * committed, and Insert's result is returned. A new Model object is created on every call; nothing
 * is shared with Beam's static field.
 */
using System.Globalization;
using Tekla;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class SimplePlate
    {
        /// <summary>
        /// Parent ID becomes the primary object and beam ID the secondary one.
        /// strEndPlateMaterialData is passed by ref into Global.ConvertMaterial, so the converted
        /// value is what reaches "mat".
        /// </summary>
        public static bool Add(ref Defs.t_SimplePlate SP, string strEndPlateMaterialData,
            string strBoltRowPosition, string strBoltMaterialData, Defs.e_JointType eJointType)
        {
            // 모델러를 생성한다.
            Tekla.Structures.Model.Model TeklaModel = new Tekla.Structures.Model.Model();
            // Main Beam을 구하고...
            ModelObject aMainModelObject = TeklaModel.SelectModelObject(new Identifier(SP.nParent_ID));
            // 2차부재를 구한다....
            ModelObject aSubModelObject = TeklaModel.SelectModelObject(new Identifier(SP.nBeam_ID));
            // 접합부를 구한다.
            Tekla.Structures.Model.Connection aTeklaConnection = new Tekla.Structures.Model.Connection();

            #region 인장, 압축접합부별 설정값(DB)
            // Splices use component 14 with MIDDLE_PLANE, while beam-to-column and beam-to-beam
            // share 144 with GUSSET_PLANE. Any other joint type leaves Number, Name and
            // PositionType at their defaults.
            switch (eJointType)
            {

                case Defs.e_JointType.eJBeamToColumn:
                    {
                        aTeklaConnection.Number = 144;
                        aTeklaConnection.Name = "SimplePlate";
                        aTeklaConnection.PositionType = PositionTypeEnum.GUSSET_PLANE;
                        break;
                    }
                case Defs.e_JointType.eJBeamSplice:
                    {
                        aTeklaConnection.Number = 14;
                        aTeklaConnection.Name = "SimplePlate";
                        aTeklaConnection.PositionType = PositionTypeEnum.MIDDLE_PLANE;
                        break;
                    }

                case Defs.e_JointType.eJBeamToBeam:
                    {
                        aTeklaConnection.Number = 144;
                        aTeklaConnection.Name = "SimplePlate";
                        aTeklaConnection.PositionType = PositionTypeEnum.GUSSET_PLANE;
                        break;
                    }
            }

            aTeklaConnection.SetPrimaryObject(aMainModelObject);
            aTeklaConnection.SetSecondaryObject(aSubModelObject);
            // The attribute file is loaded before any SetAttribute call, so the values set below
            // override its values; loading it later would let the file replace them.
            aTeklaConnection.LoadAttributesFromFile("standard");
            // For splices, the same thickness, height and width are also written to the second
            // plate set, matching plate 1.
            if (eJointType == Defs.e_JointType.eJBeamSplice)
            {
                aTeklaConnection.SetAttribute("tpl2", SP.fEndPlatetp);
                aTeklaConnection.SetAttribute("hpl2", SP.fEndPlatehp);
                aTeklaConnection.SetAttribute("bpl2", SP.fEndPlatebp);
            }
            aTeklaConnection.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_SPLICE;
            aTeklaConnection.UpVector = new Vector(0, 0, 1000);
            #endregion
            #region 엔드플레이트관련(DB->Model)
            Global.ConvertMaterial(ref strEndPlateMaterialData);
            aTeklaConnection.SetAttribute("tpl1", SP.fEndPlatetp);
            aTeklaConnection.SetAttribute("hpl1", SP.fEndPlatehp);
            aTeklaConnection.SetAttribute("bpl1", SP.fEndPlatebp);
            aTeklaConnection.SetAttribute("mat", strEndPlateMaterialData);
            aTeklaConnection.SetAttribute("e1", SP.fEndPlatea1);
            #endregion
            #region 복부판 노치관련(DB->Model)
            // When a notch flag is false its attributes are not set, so the values from the
            // standard file stay in effect.
            if (SP.bUpperNotchUse)                                   //상부 노치
            {
                aTeklaConnection.SetAttribute("t_cope_depth", SP.fUpperNotchH);
                aTeklaConnection.SetAttribute("t_cope_length", SP.fUpperNotchB);
            }

            if (SP.bLowerNotchUse)                                    //하부 노치
            {
                aTeklaConnection.SetAttribute("b_cope_depth", SP.fLowerNotchH);
                aTeklaConnection.SetAttribute("b_cope_length", SP.fLowerNotchB);
            }
            #endregion
            #region 볼트관련(DB->Model)
            // The bolt material text is converted by Global.ConvertBoltType before it is used as
            // the bolt standard.
            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            aTeklaConnection.SetAttribute("diameter", SP.fBoltDiameter);
            aTeklaConnection.SetAttribute("screwdin", strBoltType);
            aTeklaConnection.SetAttribute("nb", SP.nBoltRowNumber);
            aTeklaConnection.SetAttribute("lbd", strBoltRowPosition);
            aTeklaConnection.SetAttribute("lbtyp", 1);
            // lba is the plate's a1 plus e1; for example, 40 + 35 = 75.
            aTeklaConnection.SetAttribute("lba", SP.fEndPlatea1 + SP.fe1);
            aTeklaConnection.SetAttribute("nb2", 0);
            // lwd is the plate width minus twice w1; for example, 250 − 2×62.5 = 125. It is
            // formatted with InvariantCulture so the decimal separator is "." on any system
            // locale.
            double fLwd = SP.fEndPlatebp - 2 * SP.fEndPlatew1;
            aTeklaConnection.SetAttribute("lwd", fLwd.ToString(CultureInfo.InvariantCulture));
            #endregion

            // CommitChanges runs even when Insert returns false, and that false result is passed
            // back to the caller.
            bool bResult = aTeklaConnection.Insert();
            TeklaModel.CommitChanges();

            return bResult;
        }
    }
}
