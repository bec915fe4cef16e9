/*
 * Translates material grade names and bolt property classes, as the caller names them, into the
 * strings written into Tekla connection attributes. ConvertMaterial rewrites its argument in
 * place, while ConvertBoltType returns a new string. SimplePlate.Add and TrussTS.Add call both
 * before setting mat and screwdin. Matching is exact and case-sensitive string equality, so
 * spacing, case and suffixes must agree with a case label or the default is used.
 */
using System;
using Tekla.Structures.Model;

namespace TeklaAPI
{
    public class Global
    {
        /// Convert materials
        public static void ConvertMaterial(ref string name)
        {
            // Any name without a case label ends as "Steel_Undefined", whether it is a steel or a
            // concrete grade. A null reference also goes to default in a C# string switch. A name
            // already in converted form, such as "S235JR", is not a label either and is changed
            // too.
            switch (name)
            {
                // KN
                case "S235":
                    // Short steel grades gain a fixed quality suffix: "S235" becomes "S235JRG2".
                    name = "S235JRG2";
                    break;

                // "S275" and "S355" get "J2G3" rather than the "JRG2" used for S235.
                case "S275":
                    name = "S275J2G3";
                    break;

                case "S355":
                    name = "S355J2G3";
                    break;

                // Short concrete grades are expanded to their two-number form, so "C30" becomes
                // "C30/37".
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

                // EN
                case "S 235 EN 10025-2":
                    // Full EN steel names reduce to the grade plus "JR", so "S 355 EN 10025-2"
                    // becomes "S355JR".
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

                // The N/NL, M/ML and Q/QL/QL1 conditions are dropped the same way, so "S 355 N/NL
                // EN 10025-3" and "S 355 M/ML EN 10025-4" both map to "S355JR".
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

                // These two keys read "W 10025-5" with no "EN", so an input written with "EN" at
                // that point falls through to the default.
                case "S 235 W 10025-5":
                    name = "S235JR";
                    break;

                case "S 355 W 10025-5":
                    name = "S355JR";
                    break;

                case "S 460 Q/QL/QL1 EN 10025-6":
                    name = "S460JR";
                    break;

                // Hollow section names from EN 10210-1 and EN 10219-1 follow the same rule for
                // every listed suffix, so "S 460 MH/MLH EN 10219-1" becomes "S460JR".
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

                // The standard reference is stripped and the grade pair kept, so "C12/15 EN
                // 1992-1-1:2010" becomes "C12/15".
                case "C12/15 EN 1992-1-1:2010":
                    name = "C12/15";
                    break;

                case "C16/20 EN 1992-1-1:2010":
                    name = "C16/20";
                    break;

                // From C20/25 on, the keys have two spaces before "EN", so only input with exactly
                // that spacing matches.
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

                default:
                    name = "Steel_Undefined";
                    break;
            }
        }

        /// Convert bolt types
        public static string ConvertBoltType(string name)
        {
            // Maps a bolt property class to a bolt standard string; every path assigns it, so the
            // result is never null.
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

                // Class "5.8" returns the same "7990" as the default, with no class suffix.
                case "5.8":
                    strBoltType = "7990";
                    break;

                // For example, "8.8" returns "7991-8.8" and "10.9" returns "6914-6917-6916-10.9".
                case "8.8":
                    strBoltType = "7991-8.8";
                    break;

                case "10.9":
                    strBoltType = "6914-6917-6916-10.9";
                    break;

                // Any other class, or null, falls back to "7990".
                default:
                    strBoltType = "7990";
                    break;
            }

            return strBoltType;
        }
    }
}
