/*
 * Creates a splice connection, number 14 named "Tension Splice", between two existing model
 * objects found by the IDs in a t_SimplePlate. Both plates get the same size, and bolt and weld
 * values come from the struct. The material and bolt strings are converted before use. The Insert
 * result is returned after committing.
 */
using System;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class TrussTS
    {
        private const PositionTypeEnum PositionRelative = (PositionTypeEnum)0;

        /// Add bolted end plate connection between primary and secondary elements.
        public static Boolean Add(ref Defs.t_SimplePlate RP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData)
        {
            Tekla.Structures.Model.Model m = new Tekla.Structures.Model.Model();

            ModelObject parentObject = m.SelectModelObject(new Identifier(RP.nParent_ID));
            ModelObject beamObject = m.SelectModelObject(new Identifier(RP.nBeam_ID));

            Connection connection = new Connection();

            connection.Number = 14;

            // Loaded before the attributes below are set, so those values are the ones applied on
            // top of the standard file.
            connection.LoadAttributesFromFile("standard");
            connection.Name = "Tension Splice";
            connection.PositionType = PositionRelative;
            connection.SetPrimaryObject(parentObject);
            connection.SetSecondaryObject(beamObject);

            Global.ConvertMaterial(ref strEndPlateMaterialData);

            connection.SetAttribute("tpl1", RP.fEndPlatetp);
            connection.SetAttribute("hpl1", RP.fEndPlatehp);
            connection.SetAttribute("bpl1", RP.fEndPlatebp);
            connection.SetAttribute("mat", strEndPlateMaterialData);
            connection.SetAttribute("e1", RP.fEndPlatea1);            
            // The second plate copies the first plate's thickness, height and width.
            connection.SetAttribute("tpl2", RP.fEndPlatetp);
            connection.SetAttribute("hpl2", RP.fEndPlatehp);
            connection.SetAttribute("bpl2", RP.fEndPlatebp);
            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            connection.SetAttribute("diameter", RP.fBoltDiameter);
            connection.SetAttribute("screwdin", strBoltType);
            // nb is fixed at 2 while the row count goes to nw. Unlike SimplePlate.Add, lwd takes
            // the row-position string and lbd takes the computed distance as a float.
            connection.SetAttribute("nb", 2);
            connection.SetAttribute("nw", RP.nBoltRowNumber);
            connection.SetAttribute("lba", RP.fEndPlatew2);
            connection.SetAttribute("lwd", strBoltRowPosition);
            // For example, bp 200 and w1 40 give 120.
            float fRowDist = RP.fEndPlatebp - 2*RP.fEndPlatew1;
            connection.SetAttribute("lbd", fRowDist);
            connection.SetAttribute("lbtyp", 1);
            // For example, fEndPlatea1 40 and fe1 35 give -5.
            connection.SetAttribute("lba", -RP.fEndPlatea1 + RP.fe1);
            connection.SetAttribute("nb2", 0);
            // The single weld size fills all four weld attributes.
            connection.SetAttribute("w3_size", RP.fWeldAww);            
            connection.SetAttribute("w3_size2", RP.fWeldAww);
            connection.SetAttribute("w6_size", RP.fWeldAww);            
            connection.SetAttribute("w6_size2", RP.fWeldAww);

            Boolean BInsertedOK = connection.Insert();
            m.CommitChanges();

            return BInsertedOK;
        }
    }
}
