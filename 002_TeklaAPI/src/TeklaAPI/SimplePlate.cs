/*
 * Creates one bolted end-plate connection between two existing model objects, found by the IDs in
 * a t_SimplePlate. The joint type picks the connection number and position type, and the standard
 * attribute file is loaded. Plate, notch and bolt values from the struct, plus the converted
 * material and bolt strings, then replace single attributes. The result of Insert is returned, and
 * changes are committed either way.
 */
using System;
using System.Globalization;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;


namespace TeklaAPI
{
    public class SimplePlate
    {
        /// <summary>
        /// Enum values given by number; each constant is used only as the assigned PositionType or
        /// AutoDirectionType.
        /// </summary>
        private const PositionTypeEnum PositionRelative = (PositionTypeEnum)0;
        private const PositionTypeEnum PositionBox = (PositionTypeEnum)3;
        private const AutoDirectionTypeEnum AutoDirectionZAxisWithFlanges = (AutoDirectionTypeEnum)5;

        #region Add End Plate SimplePlate bolted connection between primary and secondary elements.
        /// Add bolted end plate connection between primary and secondary elements.
        public static Boolean Add(ref Defs.t_SimplePlate SP, string strEndPlateMaterialData, string strBoltRowPosition, string strBoltMaterialData, Defs.e_JointType eJointType)
        {
            Tekla.Structures.Model.Model m = new Tekla.Structures.Model.Model();

            ModelObject parentObject = m.SelectModelObject(new Identifier(SP.nParent_ID));
            ModelObject beamObject = m.SelectModelObject(new Identifier(SP.nBeam_ID));            
            
            Connection connection = new Connection();

            // Beam-to-column and beam-to-beam both use number 144 with box positioning, while a
            // splice uses 14 with relative positioning. Any other joint type sets none of these
            // three properties.
            switch (eJointType)
            {
                case Defs.e_JointType.eJBeamToColumn:
                    connection.Number = 144;
                    connection.Name = "SimplePlate";
                    connection.PositionType = PositionBox;
                    break;

                case Defs.e_JointType.eJBeamSplice:
                    connection.Number = 14;
                    connection.Name = "SimplePlate";
                    connection.PositionType = PositionRelative;
                    break;

                case Defs.e_JointType.eJBeamToBeam:
                    connection.Number = 144;
                    connection.Name = "SimplePlate";
                    connection.PositionType = PositionBox;
                    break;
            }

            connection.SetPrimaryObject(parentObject);
            connection.SetSecondaryObject(beamObject);
            // Loaded before every SetAttribute call below, so the values set afterwards are the
            // ones sent on top of the standard file.
            connection.LoadAttributesFromFile("standard");
            // A splice gets a second plate sized the same as the first.
            if (eJointType == Defs.e_JointType.eJBeamSplice)
            {
                connection.SetAttribute("tpl2", SP.fEndPlatetp);
                connection.SetAttribute("hpl2", SP.fEndPlatehp);
                connection.SetAttribute("bpl2", SP.fEndPlatebp);
            }

            connection.AutoDirectionType = AutoDirectionZAxisWithFlanges;
            connection.UpVector = new Vector(0.0, 0.0, 1000.0);    

            // Replaces the local string with the converted name, or with "Steel_Undefined" when
            // the name has no match.
            Global.ConvertMaterial(ref strEndPlateMaterialData);

            connection.SetAttribute("tpl1", SP.fEndPlatetp);
            connection.SetAttribute("hpl1", SP.fEndPlatehp);
            connection.SetAttribute("bpl1", SP.fEndPlatebp);
            connection.SetAttribute("mat", strEndPlateMaterialData);
            connection.SetAttribute("e1", SP.fEndPlatea1);

            if (SP.bUpperNotchUse)
            {
                connection.SetAttribute("t_cope_depth", SP.fUpperNotchH);
                connection.SetAttribute("t_cope_length", SP.fUpperNotchB);
            }
            if (SP.bLowerNotchUse)
            {
                connection.SetAttribute("b_cope_depth", SP.fLowerNotchH);
                connection.SetAttribute("b_cope_length", SP.fLowerNotchB);
            }

            string strBoltType = Global.ConvertBoltType(strBoltMaterialData);
            connection.SetAttribute("diameter", SP.fBoltDiameter);
            connection.SetAttribute("screwdin", strBoltType);
            connection.SetAttribute("nb", SP.nBoltRowNumber);
            connection.SetAttribute("lbd", strBoltRowPosition);
            connection.SetAttribute("lbtyp", 1);
            // Bolt offset is plate offset plus edge distance, so fEndPlatea1 40 and fe1 35 give
            // 75.
            connection.SetAttribute("lba", SP.fEndPlatea1 + SP.fe1);
            connection.SetAttribute("nb2", 0);
             
            // Distance between bolt rows is the plate width minus both edge distances, so bp 200
            // and w1 40 give 120. InvariantCulture keeps a dot as the decimal separator, as in
            // "120.5", on any machine locale.
            double fRowDist = SP.fEndPlatebp - 2*SP.fEndPlatew1;
            string strRowDist = fRowDist.ToString(CultureInfo.InvariantCulture);
            connection.SetAttribute("lwd", strRowDist);

            Boolean BInsertedOK = connection.Insert();
            m.CommitChanges();

            // True only when Insert succeeded; CommitChanges has already run in either case.
            return BInsertedOK;
        }
        #endregion 
    }
}
