/*
 * Holds shared helpers and data records for the connection builders. Global turns material grade
 * labels and bolt grade labels into the strings the connections receive as attributes. Defs
 * declares the joint type list and the plain structs that carry member IDs and dimensions into
 * each Add method. B2BMoment, BeamSplice and TrussTS read those fields one by one and pass them to
 * SetAttribute, some after arithmetic.
 */
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public partial class Global
    {
        /// <summary>
        /// Rewrites name in place using exact, case-sensitive matches. Short steel labels such as
        /// S235 gain a suffix, and short concrete labels such as C25 become the full class C25/30.
        /// Longer labels that carry a standard number drop it. Any other input, including null,
        /// becomes "Steel_Undefined", even for concrete. A result such as S235JRG2 is not itself a
        /// key, so converting the same string twice also ends in "Steel_Undefined".
        /// </summary>
        public static void ConvertMaterial( ref string name )
        {
           switch (name)
              {
              case "S235":
                  name = "S235JRG2";
                  break;
              case "S275":
                  name = "S275J2G3";
                  break;
              case "S355":
                  name = "S355J2G3";
                  break;
              case "C12":
                  name = "C12/15";
                  break;
              case "C16":
                  name = "C16/20";
                  break;
              case "C20":
                  name = "C20/25";
                  break;
              case "C25":
                  name = "C25/30";
                  break;
              case "C30":
                  name = "C30/37";
                  break;
              case "C35":
                  name = "C35/45";
                  break;
              case "C40":
                  name = "C40/50";
                  break;
              case "C45":
                  name = "C45/55";
                  break;
              case "C50":
                  name = "C50/60";
                  break;
              case "C55":
                  name = "C55/67";
                  break;
              case "C60":
                  name = "C60/75";
                  break;
              case "C70":
                  name = "C70/85";
                  break;
              case "C80":
                  name = "C80/95";
                  break;
              case "C90":
                  name = "C90/105";
                  break;

               // 10025 - 2 : 2004
               case "S 235 EN 10025-2":
                   // Labels naming a product standard map to a plain JR-suffixed grade. The
                   // qualifier after the grade does not change the result: S 355 N/NL, S 355 M/ML
                   // and S 355 NH/NLH all give S355JR.
                   name = "S235JR";
                   break;
               case "S 275 EN 10025-2":
                   name = "S275JR";
                   break;
               case "S 355 EN 10025-2":
                   name = "S355JR";
                   break;
               case "S 450 EN 10025-2":
                   name = "S450JR";
                   break;
               //10025 - 3 : 2004
               case "S 275 N/NL EN 10025-3":
                   name = "S275JR";
                   break;
               case "S 355 N/NL EN 10025-3":
                   name = "S355JR";
                   break;
               case "S 420 N/NL EN 10025-3":
                   name = "S420JR";
                   break;
               case "S 460 N/NL EN 10025-3":
                   name = "S460JR";
                   break;
               //10025 - 4 : 2004
               case "S 275 M/ML EN 10025-4":
                   name = "S275JR";
                   break;
               case "S 355 M/ML EN 10025-4":
                   name = "S355JR";
                   break;
               case "S 420 M/ML EN 10025-4":
                   name = "S420JR";
                   break;
               case "S 460 M/ML EN 10025-4":
                   name = "S460JR";
                   break;
               //10025 - 5 : 2004
               case "S 235 W 10025-5":
                   // This key and the next have no "EN" before the number, so only input written
                   // without it matches them.
                   name = "S235JR";
                   break;
               case "S 355 W 10025-5":
                   name = "S355JR";
                   break;
               //10025 - 6 : 2004
               case "S 460 Q/QL/QL1 EN 10025-6":
                   name = "S460JR";
                   break;
               //10210: 1 - 2006
               case "S 235 H EN 10210-1":
                   name = "S235JR";
                   break;
               case "S 275 H EN 10210-1":
                   name = "S275JR";
                   break;
               case "S 355 H EN 10210-1":
                   name = "S355JR";
                   break;
               case "S 275 NH/NLH EN 10210-1":
                   name = "S275JR";
                   break;
               case "S 355 NH/NLH EN 10210-1":
                   name = "S355JR";
                   break;
               case "S 420 NH/NLH EN 10210-1":
                   name = "S420JR";
                   break;
               case "S 460 NH/NLH EN 10210-1":
                   name = "S460JR";
                   break;
               //10219 : 1 - 1997
               case "S 235 H EN 10219-1":
                   name = "S235JR";
                   break;
               case "S 275 H EN 10219-1":
                   name = "S275JR";
                   break;
               case "S 355 H EN 10219-1":
                   name = "S355JR";
                   break;
               case "S 275 NH/NLH EN 10219-1":
                   name = "S275JR";
                   break;
               case "S 355 NH/NLH EN 10219-1":
                   name = "S355JR";
                   break;
               case "S 460 NH/NLH EN 10219-1":
                   name = "S460JR";
                   break;
               case "S 275 MH/MLH EN 10219-1":
                   name = "S275JR";
                   break;
               case "S 355 MH/MLH EN 10219-1":
                   name = "S355JR";
                   break;
               case "S 420 MH/MLH EN 10219-1":
                   name = "S420JR";
                   break;
               case "S 460 MH/MLH EN 10219-1":
                   name = "S460JR";
                   break;


               //1992 1-1 / 2.0.
               case "C12/15 EN 1992-1-1:2010":
                   // The concrete keys from C20/25 onward have two spaces before EN, while C12/15
                   // and C16/20 have one. Input must match that spacing exactly, or it falls
                   // through to the default.
                   name = "C12/15";
                   break;
               case "C16/20 EN 1992-1-1:2010":
                   name = "C16/20";
                   break;
               case "C20/25  EN 1992-1-1:2010":
                   name = "C20/25";
                   break;
               case "C25/30  EN 1992-1-1:2010":
                   name = "C25/30";
                   break;
               case "C30/37  EN 1992-1-1:2010":
                   name = "C30/37";
                   break;
               case "C35/45  EN 1992-1-1:2010":
                   name = "C35/45";
                   break;
               case "C40/50  EN 1992-1-1:2010":
                   name = "C40/50";
                   break;
               case "C45/55  EN 1992-1-1:2010":
                   name = "C45/55";
                   break;
               case "C50/60  EN 1992-1-1:2010":
                   name = "C50/60";
                   break;
               case "C55/67  EN 1992-1-1:2010":
                   name = "C55/67";
                   break;
               case "C60/75  EN 1992-1-1:2010":
                   name = "C60/75";
                   break;
               case "C70/85  EN 1992-1-1:2010":
                   name = "C70/85";
                   break;
               case "C80/95  EN 1992-1-1:2010":
                   name = "C80/95";
                   break;
               case "C90/105  EN 1992-1-1:2010":
                   name = "C90/105";
                   break;
               default: /* optional */
                   name = "Steel_Undefined";
                   break;
           }
        }

        /// <summary>
        /// Returns a bolt type string for a property class label such as 8.8, using an exact match.
        /// Any other label, including null, gets the same result as 5.8. Unlike ConvertMaterial,
        /// the argument is not written back.
        /// </summary>
        public static string ConvertBoltType( string name )
        {
            string strBoltType;
            switch (name)
            {
                case "4.6":
                    strBoltType = "7990-4.6";
                    break;
                case "4.8":
                    strBoltType = "EN-24016-24034-4.8";
                    break;
                case "5.6":
                    strBoltType = "7990-5.6";
                    break;
                case "5.8":
                    strBoltType = "7990";
                    break;
                case "8.8":
                    strBoltType = "7991-8.8";
                    break;
                case "10.9":
                    strBoltType = "6914-6917-6916-10.9";
                    break;
                default: /* optional */
                    strBoltType = "7990";
                    break;
            }
            return strBoltType;
        }
    }

    public partial class Defs
    {
        public static string strTeklaVersion;

        public Defs()
        {
            
        }

        /// <summary>
        /// The implicit values run in declaration order from 0 for eJBeamToColumn to 8 for
        /// eJTruss_TTC2, so reordering the members changes any stored numbers.
        /// </summary>
        public enum e_JointType
        {   eJBeamToColumn,
            eJBeamSplice,
            eJBeamToBeam,
            eJColumnBase,
            eJTruss_KN,
            eJTruss_YT,
            eJTruss_TS,
            eJTruss_TTC1,
            eJTruss_TTC2
        };

        /// <summary>
        /// Input for BeamSplice and, on its non-inline path, for RigidPlateCon.Add. As a value type
        /// it is copied unless passed by ref, which is why BeamSplice takes it by ref so its ID
        /// swap reaches the caller. The float fields bring single precision into the double haunch
        /// geometry.
        /// </summary>
        public struct t_PlateCon
        {
            // az összeesö négyzetes elemek ID-ja
            public int nBeam_ID;
            /// <summary>
            /// Used with SelectModelObject through Identifier. In the apex splice, the slope is
            /// measured on the member with nParent_ID.
            /// </summary>
            public int nParent_ID;
            // a beam és a parent közötti eltérés koordinátái és szöge
            public float fColumnRefY;
            public int nColumnPlacement;
            public float fBeamRy;
            // Alsó borda tulajdonságai
            public float fLowerHaunchtw;
            public float fLowerHaunchhw;
            public float fLowerHaunchLw;
            public float fLowerHaunchbf;
            public float fLowerHaunchtf;
            public float fLowerHaunchaww;
            public float fLowerHaunchawf;

            // A borda paraméterezése
            public int nUpperHaunchType;
            /// <summary>
            /// BeamSplice reads 0 as no lower haunch plates, 1 as a web plate only, and any other
            /// value as a web plate with a flange.
            /// </summary>
            public int nLowerHaunchType;
            public float fDist_s;
            public float fHs;
            public float fTs;
            public float fTb;
            // A borda bordáin tartó gerinclemez létezik vagy nem létezik
            public bool bRibNeedStiff;
            // a végproleme tulajdonságai 
            public float fEndPlatebp;
            public float fEndPlatehp;
            public float fEndPlatetp;
            /// <summary>
            /// BeamSplice passes this value negated as e1.
            /// </summary>
            public float fEndPlatea1;
            // Csavartulajdonságok
            public float fBoltDiameter;
            public float fe1;
            public float fEndPlatew1;
            public float fEndPlatew2;
            public int nBoltRowNumber;
            // Hegesztési varrat vasrtagság
            public float fWeldAww;
            public float fWeldAwfu;
            public float fWeldAwfl;
            public float fWeldAwc;
            public float fWeldAws;
            public int nWeldAwsType;

            // A gerinc és a proleme közötti szárnylemezek
            public bool bUpperStiff;
            public bool bLowerStiff;
            public float fUpperaw;
            public float fLoweraw;
            public float fUpperts;
            public float fLowerts;

            // A nyíró gerinclemez tulajdonságai
            public float fShearStiffaw;
            public int nShearStiffType;
            public float fShearStiffts;
            public float fShearStiffhs;
            public float fShearStiffPos;

        };     

        /// <summary>
        /// Input for B2BMoment, which takes it by ref but only reads it. The member behind nBeam_ID
        /// must be a Beam.
        /// </summary>
        public struct t_B2BMoment
        {
            // az összeesö négyzetes elemek ID-ja
            public int nBeam_ID;
            public int nParent_ID;

            // A gerinclemez kialakítása
            public bool bASM_WebPlateFullHeight;
            public float fASM_WebPlateThick;
            public float fASM_WebPlateAw;
            /// <summary>
            /// Stored as an int rather than an enum. In B2BMoment, values 0 to 5 pick a weld code
            /// and any other value falls back to weld 1.
            /// </summary>
            public int eASM_WebPlateShapeType;
            public float fASM_WebPlateChamferSize;

            //Merevítölemez paraméterek
            public bool bASM_IsStiffPlate;
            public float fASM_StiffPlateThick;
            public float fASM_StiffPlateAw;

            //Fallemez paraméterek
            public float fASM_EndPlateH;
            public float fASM_EndPlateB;
            public float fASM_EndPlateT;
            /// <summary>
            /// Written as epr1. It also enters, with fASM_EndPlateH, the epr2 value derived from
            /// the parent height.
            /// </summary>
            public float fASM_EndPlateA;
            public float fASM_EndPlateAwfu;
            public float fASM_EndPlateAww;
            public float fASM_EndPlateAwfl;

            // A végproleme tulajdonságai 
            public float fEndPlatebp;
            /// <summary>
            /// B2BMoment does not pass this value directly; it feeds e2 together with fEndPlatea1
            /// and the beam height.
            /// </summary>
            public float fEndPlatehp;
            public float fEndPlatetp;
            public float fEndPlatea1;

            // Csavartulajdonságok
            public float fBoltDiameter;
            public float fe1;
            public float fEndPlatew1;
            public int nBoltRowNumber;

            // Egyéb
            // Hegesztési varrat vasrtagság
            public float fWeldAwfu;
            public float fWeldAww;
            public float fWeldAwfl;
            public float fStiffAw;
            public float fStiffTs;
            public float fStiffHs;

        }; 

        /// <summary>
        /// Input for TrussTS, where both splice plates take the same bp, hp and tp from this
        /// record.
        /// </summary>
        public struct t_SimplePlate
        {
            public int nBeam_ID;
            public int nParent_ID;
            // A végkiképzés tulajdonságai
            // Hegesztési varrat vasrtagság
            public float fWeldAww;

            // A végproleme tulajdonságai 
            public float fEndPlatebp;
            public float fEndPlatehp;
            public float fEndPlatetp;
            public float fEndPlatea1;
            /// <summary>
            /// TrussTS derives the horizontal bolt spacing as bp - 2·w1.
            /// </summary>
            public float fEndPlatew1;
            public float fEndPlatew2;

            // Csavartulajdonságok
            public float fBoltDiameter;
            public float fe1;
            /// <summary>
            /// TrussTS writes this value as nw, while nb is fixed at 2.
            /// </summary>
            public int nBoltRowNumber;

            // A leeresztések tulajdonságai
            public bool bUpperNotchUse;
            public float fUpperNotchB;
            public float fUpperNotchH;
            public bool bLowerNotchUse;
            public float fLowerNotchB;
            public float fLowerNotchH;

        }; 

        public struct t_Truss
        {
            // az összeesö négyzetes elemek ID-ja
            public int nBrace_ID;
            public int nChord_ID;
            // A négyzetes elemek közötti szög fok
            public float fAngle;
            public float fWeldAww;
            // A négyeztes elemek ekcentricitása
            public float fEcc;

        };

        /// <summary>
        /// Plain coordinate triple, which Model.SetCSRefPoint copies into a Tekla Point.
        /// </summary>
        public struct t_Vector
        {
            public double x;
            public double y;
            public double z;

        };
    } 
}
