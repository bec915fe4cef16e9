/*
 * Joins a truss brace to its chord. The brace end whose Z matches a chord end within 0.01 is
 * shifted by minus the eccentricity from the t_Truss record. A numbered Connection is then
 * inserted with the chord as primary and the brace as secondary, its weld attributes are set from
 * the record and the model is committed.
 */
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using System;

namespace TeklaAPI
{
    public class TrussT
    {
        public static bool Add(ref Defs.t_Truss TR)
        {
            Tekla.Structures.Model.Model m = new Tekla.Structures.Model.Model();

            ModelObject objChord = m.SelectModelObject(new Tekla.Structures.Identifier(TR.nChord_ID));
            ModelObject objBrace = m.SelectModelObject(new Tekla.Structures.Identifier(TR.nBrace_ID));

            double dBrace_StartZ = 0;
            double dBrace_EndZ = 0;
            double dChord_StartZ = 0;
            double dChord_EndZ = 0;

            bool beSet = true;

            objBrace.GetReportProperty("START_Z", ref dBrace_StartZ);
            objBrace.GetReportProperty("END_Z", ref dBrace_EndZ);
            objChord.GetReportProperty("START_Z", ref dChord_StartZ);
            objChord.GetReportProperty("END_Z", ref dChord_EndZ);
            Tekla.Structures.Model.Beam braceBeam = objBrace as Tekla.Structures.Model.Beam;
            // Only the first matching end is offset, because beSet blocks the later checks. Both
            // start-point checks run first, so a brace whose start and end both match gets only
            // its start offset; fEcc 50 gives Dz -50.
            if (Math.Abs(dBrace_StartZ - dChord_StartZ) < 0.01) //XY 平面相等
            {
                if (beSet == true)
                {
                    braceBeam.StartPointOffset.Dz = -TR.fEcc;
                    beSet = false;
                }
            }
            if (Math.Abs(dBrace_StartZ - dChord_EndZ) < 0.01) //XY 平面相等
            {
                if (beSet == true)
                {
                    braceBeam.StartPointOffset.Dz = -TR.fEcc;
                    beSet = false;
                }

            }
            if (Math.Abs(dBrace_EndZ - dChord_EndZ) < 0.01) //XY 平面相等
            {
                if (beSet == true)
                {
                    braceBeam.EndPointOffset.Dz = -TR.fEcc;
                    beSet = false;
                }
            }
            if (Math.Abs(dBrace_EndZ - dChord_StartZ) < 0.01) //XY 平面相等
            {
                if (beSet == true)
                {
                    braceBeam.EndPointOffset.Dz = -TR.fEcc;
                    beSet = false;
                }
            }

            // Modify writes the changed offset to the model before the connection is created from
            // the brace.
            braceBeam.Modify();
            objBrace.Modify();
            Connection connection = new Connection();
            connection.SetPrimaryObject(objChord);
            connection.SetSecondaryObject(objBrace);
            connection.Number = 13;
            // The "standard" attribute file supplies defaults, and the weld attributes set after
            // it take their sizes from the record.
            connection.LoadAttributesFromFile("standard");
            connection.SetAttribute("weld", 1); //是否生成焊缝
            connection.SetAttribute("w3_size", TR.fWeldAww); //弦杆筋板焊接尺寸
            connection.SetAttribute("w3_size2", TR.fWeldAww); //弦杆筋板焊接尺寸

            // Insert's result is returned, while CommitChanges runs whether or not the insert
            // succeeded.
            bool b = connection.Insert();
            m.CommitChanges();
            return b;
        }
    }
}
