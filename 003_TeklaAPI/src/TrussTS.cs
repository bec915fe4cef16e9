/*
 * Creates Tekla connection 14 ("Tension Splice") between two members described by a t_SimplePlate
 * record. Both splice plates get the same thickness, height and width, and the material and bolt
 * grade labels are converted through Global. Bolts are laid out in two rows, with a horizontal
 * spacing derived from the plate width and the edge distance, and both welds take the same size.
 * The connection is inserted, the model committed, and the result of Insert returned.
 */
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class TrussTS
    {
        public static bool Add(ref Defs.t_SimplePlate RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData)
        {

            //--------------------------------------------------------------------
            // ID, Position and  size read

            Tekla.Structures.Model.Model oModel = new Tekla.Structures.Model.Model();

            ModelObject oParent1 = oModel.SelectModelObject(new Tekla.Structures.Identifier(RP.nParent_ID));
            ModelObject oBeam1 = oModel.SelectModelObject(new Tekla.Structures.Identifier(RP.nBeam_ID));


            Connection oConnection = new Connection();
            oConnection.Number = 14;
            // Defaults come from the standard attribute file first, so any attribute not set below
            // keeps its value from that file.
            oConnection.LoadAttributesFromFile("standard");
            oConnection.Name = "Tension Splice";
            oConnection.PositionType = PositionTypeEnum.MIDDLE_PLANE;

            oConnection.SetPrimaryObject(oParent1);
            oConnection.SetSecondaryObject(oBeam1);

            Global.ConvertMaterial(ref strEndPlateMaterialData);

            oConnection.SetAttribute("tpl1", RP.fEndPlatetp);
            oConnection.SetAttribute("hpl1", RP.fEndPlatehp);
            oConnection.SetAttribute("bpl1", RP.fEndPlatebp);
            oConnection.SetAttribute("mat", strEndPlateMaterialData);
            oConnection.SetAttribute("e1", RP.fEndPlatea1);
            oConnection.SetAttribute("tpl2", RP.fEndPlatetp);
            oConnection.SetAttribute("hpl2", RP.fEndPlatehp);
            oConnection.SetAttribute("bpl2", RP.fEndPlatebp);

            string strTeklaBoltType = Global.ConvertBoltType(strBoltMaterialData);
            oConnection.SetAttribute("diameter", RP.fBoltDiameter);
            oConnection.SetAttribute("screwdin", strTeklaBoltType);
            oConnection.SetAttribute("nb", 2); /*sor*/
            oConnection.SetAttribute("nw", RP.nBoltRowNumber);
            oConnection.SetAttribute("lba", RP.fEndPlatew2);
            // lwd takes the caller's row position string as is. The horizontal spacing computed
            // next is the plate width minus both edge distances: bp 200 and w1 40 give 120. A w1
            // above half of bp makes the spacing negative.
            oConnection.SetAttribute("lwd", strBoltRowPosition);
            // Távolság a lyukak között
            double dBoltDistanceHorizontal = RP.fEndPlatebp - 2 * RP.fEndPlatew1;
            // Kiosztás x irány szerint
            oConnection.SetAttribute("lbd", dBoltDistanceHorizontal);
            oConnection.SetAttribute("lbtyp", 1);
            // This lba is e1 minus a1: a1 20 and e1 50 give 30.
            oConnection.SetAttribute("lba", -RP.fEndPlatea1 + RP.fe1);
            oConnection.SetAttribute("nb2", 0);
            oConnection.SetAttribute("w3_size", RP.fWeldAww);
            oConnection.SetAttribute("w3_size2", RP.fWeldAww);
            oConnection.SetAttribute("w6_size", RP.fWeldAww);
            oConnection.SetAttribute("w6_size2", RP.fWeldAww);

            // CommitChanges runs whether or not Insert succeeded.
            bool bResult = oConnection.Insert();
            oModel.CommitChanges();

            return bResult;
        }
    };
}
