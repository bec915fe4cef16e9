/*
 * Declares enum codes and field-only structs that carry connection input as floats and ints. The
 * structs are splice plates, a gusset plate with up to three members, and one member's plate,
 * bolts and weld on that gusset. The structs have no methods, so a default instance has every
 * number at zero. Each field must be set before the struct is used.
 */
namespace TeklaAPI
{
    /// <summary>
    /// What 001 uses beside the Defs it shares with 003.
    /// </summary>
    public partial class Defs
    {
        /// <summary>
        /// Values start at 1, so a zero-initialised field of this type matches none of the named
        /// plate types.
        /// </summary>
        public enum tRigidPlateTypes
        {
            eRPT_Bottom = 1,
            eRPT_Top = 2,
            eRPT_Side = 3
        }

        public enum tLowerHaunchTypes
        {
            eLHT_Sym = 0,
            eLHT_Asym = 1
        }

        /// <summary>
        /// The only named value is 2, so a default of 0 matches no member.
        /// </summary>
        public enum teWeldingSizesMode
        {
            eWSM_FourSet = 2
        }

        public enum teWSPStiffenTypes
        {
            eWSPST_NoStiff = 0,
            eWSPST_Top = 1
        }

        // Splice plate connection: one for the web, one for the flanges
        public struct t_SPCon
        {
            public float fSplicePlatet;
            public float fSplicePlateb;
            public float fExtraPlatet;
            public float fExtraPlateb;
            public float fSplicegap;

            public float fBoltDiameter;
            public int nBoltRowNumber;
            public int nBoltColNumber;
            public float fBolte1;
            public float fBoltp1;
            public float fBolte2;
            public float fBoltp2;
        }

        // Gusset plate with up to three members: upper, middle and lower
        public struct t_GussetPlate
        {
            public int nParent_ID;
            public int nIsColumn;

            public int nBeamUpper_ID;
            public int nBeamMiddle_ID;
            public int nBeamLower_ID;
            // -1: no member
            public int nUpperConnType;
            /// <summary>
            /// A new struct leaves all three connection types at 0, not -1, so a missing member
            /// must be set to -1 explicitly.
            /// </summary>
            public int nMiddleConnType;
            public int nLowerConnType;

            public float fGPlateTgp;
            public float fGPlateCuu;
            public float fGPlateCul;
            public float fGPlateCll;
            public float fGPlateAw;
        }

        // One member's splice plate and bolts on the gusset plate
        public struct t_GP_Conn
        {
            public int nSP_PlateType;
            public float fSP_Platetp;
            public float fSP_Platehp;
            public float fSP_Platebp;

            public float fPlatetp;
            public float fPlatebp;
            public float fPlatew1;
            public float fPlatew2;

            public float fBoltDiameter;
            public int nBoltRowNumber;
            public int nBoltColNumber;
            public float fE1;
            public float fP1;
            public float fGap;

            public float fWeldAww;
        }
    }
}
