/*
 * Holds the plain value types that the caller fills in and passes by reference to the API classes,
 * plus the shared Tekla version string. t_Vector carries points for Beam.Add, Model.SetCSRefPoint
 * and ModelView.Reset. t_SimplePlate carries plate and bolt sizes for SimplePlate.Add and
 * TrussTS.Add, and e_JointType selects the connection number in SimplePlate.Add. The other structs
 * are plain field sets for further connection kinds.
 */
using System;
using Tekla.Structures;

namespace TeklaAPI
{
    public class Defs
    {        
        /// <summary>
        /// A point or extent in the caller's coordinates, before any translation by
        /// Model.csRefPoint and Model.TeklaOrigo.
        /// </summary>
        public struct t_Vector
        {
            public double x;
            public double y;
            public double z;
        }

        /// <summary>
        /// Input values for a plate connection between a beam and its parent; the short trailing
        /// comments give the symbols that some fields stand for.
        /// </summary>
        public struct t_PlateCon
        {
            public int nBeam_ID;
            public int nParent_ID;      // Column or Beam

            public float fColumnRefY;
            public int nColumnPlacement;
            public float fBeamRy;
            public float fLowerHaunchtw;
            public float fLowerHaunchhw;
            public float fLowerHaunchLw;
            public float fLowerHaunchbf;
            public float fLowerHaunchtf;
            public float fLowerHaunchaww;
            public float fLowerHaunchawf;
            
            public int nUpperHaunchType;
            public int nLowerHaunchType;
            public float fDist_s;

            public float fHs;       // hc
            public float fTs;       // tf
            public float fTb;       // tp

            public Boolean bRibNeedStiff;

            public float fEndPlatebp;
            public float fEndPlatehp;
            public float fEndPlatetp;
            public float fEndPlatea1;
            public float fBoltDiameter;
            public float fe1;
            public float fEndPlatew1;
            public float fEndPlatew2;
            public int nBoltRowNumber;

            public float fWeldAww;
            public float fWeldAwfu;
            public float fWeldAwfl;
            public float fWeldAwc;
            public float fWeldAws;
            public int nWeldAwsType;

            public Boolean bUpperStiff;
            public Boolean bLowerStiff;
            public float fUpperaw;
            public float fLoweraw;
            public float fUpperts;
            public float fLowerts;

            public float fShearStiffaw;
            public int nShearStiffType;
            public float fShearStiffts;
            public float fShearStiffhs;
            public float fShearStiffPos;
        }

        // Connection Truss
        public struct t_Truss
        {
            public int nBrace_ID;
            public int nChord_ID;
            public float fAngle;
            public float fWeldAww;

            // Brace Eccentricity
            public float fEcc;
        }

        // Connection B2B moment resistant
        public struct t_B2BMoment
        {
            /// <summary>
            /// Int32 and Single are the same types as int and float used elsewhere, so mixing the
            /// two spellings makes no difference to the layout.
            /// </summary>
            public Int32 nBeam_ID;
            public Int32 nParent_ID;

            // Web Plate            
            public Boolean bASM_WebPlateFullHeight;
            public Single fASM_WebPlateThick;
            public Single fASM_WebPlateAw;
            public Int32 eASM_WebPlateShapeType;
            public Single fASM_WebPlateChamferSize;

            // End Plate
            public Boolean bASM_IsStiffPlate;
            public Single fASM_StiffPlateThick;
            public Single fASM_StiffPlateAw;

            public Single fASM_EndPlateH;
            public Single fASM_EndPlateB;
            public Single fASM_EndPlateT;
            public Single fASM_EndPlateA;
            public Single fASM_EndPlateAwfu;
            public Single fASM_EndPlateAww;
            public Single fASM_EndPlateAwfl;
            public float fEndPlatebp;
            public float fEndPlatehp;
            public float fEndPlatetp;
            public float fEndPlatea1;
            public float fBoltDiameter;
            public float fe1;
            public float fEndPlatew1;
            public int nBoltRowNumber;
            public float fWeldAwfu;
            public float fWeldAww;
            public float fWeldAwfl;

            public Single fStiffAw;
            public Single fStiffTs;
            public Single fStiffHs;
        }

        // Connection Column Web - Beam
        public struct t_SimplePlate
        {
            /// <summary>
            /// Model object IDs looked up with SelectModelObject; nBeam_ID becomes the secondary
            /// object and nParent_ID the primary object of the connection.
            /// </summary>
            public int nBeam_ID;
            public int nParent_ID;      // Beam or Column

            public float fWeldAww;       
            /// <summary>
            /// Plate width, height and thickness; both connection builders copy them to the first
            /// plate, and to the second plate for splices.
            /// </summary>
            public float fEndPlatebp;
            public float fEndPlatehp;
            public float fEndPlatetp;
            /// <summary>
            /// Sent as attribute e1. Added to fe1 it gives the bolt offset in SimplePlate.Add (40 +
            /// 35 = 75), while TrussTS.Add uses -fEndPlatea1 + fe1.
            /// </summary>
            public float fEndPlatea1;
            /// <summary>
            /// Subtracted twice from the plate width to get the distance between bolt rows, so bp
            /// 200 and w1 40 give 120. fEndPlatew2 is read only by TrussTS.Add.
            /// </summary>
            public float fEndPlatew1;
            public float fEndPlatew2;
            public float fBoltDiameter;
            public float fe1;
            /// <summary>
            /// Sent as attribute nb by SimplePlate.Add and as nw by TrussTS.Add.
            /// </summary>
            public int nBoltRowNumber;

            /// <summary>
            /// The notch sizes are sent only when the matching flag is true; otherwise the values
            /// from the standard attribute file stay.
            /// </summary>
            public Boolean bUpperNotchUse;
            public float fUpperNotchB;
            public float fUpperNotchH;

            public Boolean bLowerNotchUse;
            public float fLowerNotchB;
            public float fLowerNotchH;
        }

        /// <summary>
        /// Values count up from 0 in declaration order. SimplePlate.Add assigns a connection number
        /// only for the first three.
        /// </summary>
        public enum e_JointType
        {
            eJBeamToColumn,
            eJBeamSplice,
            eJBeamToBeam,
            eJColumnBase,
            eJTruss_KN,
            eJTruss_YT,
            eJTruss_TS,
            eJTruss_TTC1,
            eJTruss_TTC2,
        }
        /// <summary>
        /// Compared against "15", "15.0", "16" and "16.1" in Beam.Add. The classes here only read
        /// it, so the caller must set it before calling Beam.Add.
        /// </summary>
        public static string strTeklaVersion;
    }
}
