/*
 * Joins two members in one of two ways. With bInline set, it builds a single Tekla connection 106
 * ("Apex haunch"); otherwise it delegates to RigidPlateCon.Add twice. On the apex path, end plate
 * and bolt attributes come straight from a t_PlateCon record, and the parent's slope is derived
 * from its start and end Z and its gross length. That slope places the lower haunch, and the
 * haunch type decides which haunch attributes are written. Welds are then sized from the record,
 * the connection is inserted and the model committed.
 */
using System;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class BeamSplice
    {
        /// <summary>
        /// Builds an apex haunch splice when bInline is true. Otherwise it makes two rigid end
        /// plates through RigidPlateCon.Add, one from each member, and returns true only when both
        /// calls succeed.
        /// </summary>
        public static bool Add(ref Defs.t_PlateCon RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData, bool bInline)
        {

            Tekla.Structures.Model.Model oModel = new Tekla.Structures.Model.Model();

            bool bResult;

            // Both objects are selected before the branch, but only the apex path uses them.
            ModelObject oParent1 = oModel.SelectModelObject(new Tekla.Structures.Identifier(RP.nParent_ID));
            ModelObject oBeam1 = oModel.SelectModelObject(new Tekla.Structures.Identifier(RP.nBeam_ID));

            Connection oConnection = new Connection();

            if (bInline) // InLine forces göndetése atérhetö
            {
                oConnection.Number = 106;
            }
            else
            {
                // The first call uses the IDs as given, and the swap makes the former beam the
                // parent for the second call. Because RP is passed by ref, the caller sees the
                // swapped IDs afterwards. The &= operator still runs the second call when the
                // first one fails.
                bResult = RigidPlateCon.Add(ref RP, strEndPlateMaterialData, strBoltRowPosition, strBoltMaterialData, false);
                int nTemp = RP.nParent_ID;
                RP.nParent_ID = RP.nBeam_ID;
                RP.nBeam_ID = nTemp;
                bResult &= RigidPlateCon.Add(ref RP, strEndPlateMaterialData, strBoltRowPosition, strBoltMaterialData, false);
                return bResult;
            }

            oConnection.Name = "Apex haunch";
            oConnection.SetPrimaryObject(oParent1);
            oConnection.SetSecondaryObject(oBeam1);
            oConnection.LoadAttributesFromFile("standard");
            oConnection.AutoDirectionType = AutoDirectionTypeEnum.AUTODIR_DETAIL;
            oConnection.UpVector = new Vector(0, 0, 1000);
            oConnection.PositionType = PositionTypeEnum.MIDDLE_PLANE;


            Global.ConvertMaterial(ref strEndPlateMaterialData);

            oConnection.SetAttribute("tpl1", RP.fEndPlatetp);
            oConnection.SetAttribute("hpl1", RP.fEndPlatehp);
            oConnection.SetAttribute("bpl1", RP.fEndPlatebp);
            oConnection.SetAttribute("mat", strEndPlateMaterialData);
            // Here e1 receives a1 negated.
            oConnection.SetAttribute("e1", -RP.fEndPlatea1);

            string strTeklaBoltType = Global.ConvertBoltType(strBoltMaterialData);
            oConnection.SetAttribute("diameter", RP.fBoltDiameter);
            oConnection.SetAttribute("screwdin", strTeklaBoltType);
            oConnection.SetAttribute("nb", RP.nBoltRowNumber);
            oConnection.SetAttribute("rw1", RP.fEndPlatew1);
            oConnection.SetAttribute("lbd", strBoltRowPosition);
            oConnection.SetAttribute("rb1", RP.fe1);

            double dStartZ = 0;
            double dEndZ = 0;
            double dParentLength = 0;
            double dAngle = 0;

            double dParentHeight = 0;

            oParent1.GetReportProperty("START_Z", ref dStartZ);
            oParent1.GetReportProperty("END_Z", ref dEndZ);
            oParent1.GetReportProperty("LENGTH_GROSS", ref dParentLength);

            // Slope of the parent as asin of rise over gross length: a rise of 500 over 5000 gives
            // asin(0.1) ≈ 0.1002 rad. The length must be non-zero and at least the rise. Otherwise
            // the angle is NaN, and so are both haunch distances below.
            dAngle = Math.Asin(Math.Abs((dEndZ - dStartZ) / dParentLength));

            oParent1.GetReportProperty("PROFILE.HEIGHT", ref dParentHeight);

            // A legalsó belső borda vastagsága
            double dBelsoalsobordaVastagsag = (RP.fLowerHaunchLw + RP.fEndPlatetp) * Math.Cos(dAngle);

            // Az a borda hossza
            double dBelsoalsobordaatmeroja = dParentHeight / 2 / Math.Cos(dAngle) + RP.fEndPlatetp * Math.Tan(dAngle) + RP.fLowerHaunchhw + RP.fLowerHaunchtf + RP.fEndPlatetp * Math.Tan(0.5 * dAngle) + RP.fEndPlatetp / Math.Cos(0.5 * dAngle);

            // bdist2 is (Lw + tp)·cos(angle), e.g. (1000 + 20)·0.995 ≈ 1015. bdist1 starts from
            // half the parent height divided by cos(angle) and adds the haunch web height, the
            // flange thickness and end plate thickness terms scaled by the full and half angle.
            // Type 0 zeroes both haunch thicknesses and writes no distances. Type 1 writes the web
            // only, with zero flange width and thickness. Any other value also writes the flange.
            switch (RP.nLowerHaunchType)
            {
                case 0:
                    oConnection.SetAttribute("tpl2", 0);
                    oConnection.SetAttribute("tpl3", 0);
                    break;
                case 1:
                    oConnection.SetAttribute("tpl2", RP.fLowerHaunchtw);
                    oConnection.SetAttribute("tpl3", 0);
                    oConnection.SetAttribute("bpl3", 0);
                    oConnection.SetAttribute("bdist2", dBelsoalsobordaVastagsag);
                    oConnection.SetAttribute("bdist1", dBelsoalsobordaatmeroja);
                    break;
                default:
                    oConnection.SetAttribute("tpl2", RP.fLowerHaunchtw);
                    oConnection.SetAttribute("tpl3", RP.fLowerHaunchtf);
                    oConnection.SetAttribute("bpl3", RP.fLowerHaunchbf);
                    oConnection.SetAttribute("bdist2", dBelsoalsobordaVastagsag);
                    oConnection.SetAttribute("bdist1", dBelsoalsobordaatmeroja);
                    break;
            }

            // As in the other connections, each weld gets one value for both of its size
            // attributes.
            oConnection.SetAttribute("w1_size", RP.fWeldAww);
            oConnection.SetAttribute("w1_size2", RP.fWeldAww);
            oConnection.SetAttribute("w2_size", RP.fLowerHaunchaww);
            oConnection.SetAttribute("w2_size2", RP.fLowerHaunchaww);
            oConnection.SetAttribute("w4_size", RP.fWeldAwfu);
            oConnection.SetAttribute("w4_size2", RP.fWeldAwfu);
            oConnection.SetAttribute("w5_size", RP.fWeldAwfl);
            oConnection.SetAttribute("w5_size2", RP.fWeldAwfl);
            oConnection.SetAttribute("w6_size", RP.fLowerHaunchawf);
            oConnection.SetAttribute("w6_size2", RP.fLowerHaunchawf);

            // Only the apex path reaches this point. The model is committed whatever Insert
            // returns.
            bResult = oConnection.Insert();
            oModel.CommitChanges();

            return bResult;
        }
    }
}
