/*
 * Builds a column and a sloping rafter in a model session named Example003 and joins them with a
 * haunched rigid end plate. It then adds a base plate under the column and inserts a three-corner
 * contour plate. The rafter starts at the column top and rises 1000 over 8000 in X. The contour
 * plate takes three ordered steps: CreateNewPlate starts it, AddPoint adds each corner, and
 * AddPlate inserts it with material and thickness. Each result is printed, and the session is
 * printed at the end.
 */
using System;
using TeklaAPI;

namespace Example003
{
    /// <summary>
    /// Plays the design tool: places a column and a rafter, joins them with a haunched end plate,
    /// puts a base plate under the column and adds a plate.
    /// </summary>
    class Program
    {
        static void Main()
        {
            Tekla.Structures.Model.ModelSession.Open("Example003");
            // The user types the origin at the prompt
            Model.SetOrigo();
            Defs.t_Vector vRef = new Defs.t_Vector { x = 1000, y = 0, z = 0 };
            Model.SetCSRefPoint(ref vRef);
            Console.WriteLine("CheckModelOpen: " + Model.CheckModelOpen());

            float fEccY = 0, fEccZ = 0, fRotate = 0, fTaperedHS = 0, fTaperedHE = 0, fBeamSecH = 400, fBeamSecSz = 200;
            Defs.t_Vector vColumnStart = new Defs.t_Vector { x = 1000, y = 0, z = 0 };
            Defs.t_Vector vColumnEnd = new Defs.t_Vector { x = 1000, y = 0, z = 4000 };
            Defs.t_Vector vRafterEnd = new Defs.t_Vector { x = 9000, y = 0, z = 5000 };
            int nColumn = Beam.Add(ref vColumnStart, ref vColumnEnd, ref fEccY, ref fEccZ, ref fRotate, "HEB300", "S235JR", "COLUMN", 2,
                                   0, ref fTaperedHS, ref fTaperedHE, ref fBeamSecH, ref fBeamSecSz);
            // The rafter reuses vColumnEnd as its start, so its foot meets the column top.
            int nRafter = Beam.Add(ref vColumnEnd, ref vRafterEnd, ref fEccY, ref fEccZ, ref fRotate, "IPE400", "S235JR", "RAFTER", 3,
                                   0, ref fTaperedHS, ref fTaperedHE, ref fBeamSecH, ref fBeamSecSz);
            Console.WriteLine("Beam.Add: column {0}, rafter {1}", nColumn, nRafter);

            // nLowerHaunchType 2 with no upper haunch makes RigidPlateCon.Add take its haunched
            // path. Type 2 falls to the default case, so the haunch flange tf 12 and bf 180 are
            // used. nShearStiffType 5 adds a shear plate whose width is read from the column
            // profile.
            Defs.t_PlateCon RP = new Defs.t_PlateCon
            {
                nParent_ID = nColumn, nBeam_ID = nRafter, nUpperHaunchType = 0, nLowerHaunchType = 2, fEndPlatetp = 20, fEndPlatehp = 700,
                fEndPlatebp = 200, fEndPlatea1 = 30, fEndPlatew1 = 50, fe1 = 40, fBoltDiameter = 20, nBoltRowNumber = 6,
                fLowerHaunchLw = 1000, fLowerHaunchhw = 300, fLowerHaunchtw = 10, fLowerHaunchtf = 12, fLowerHaunchbf = 180,
                nShearStiffType = 5, fShearStiffts = 10
            };
            // bMove false leaves the column ends in place. The bolt gauge comes out as 200 - 2 ×
            // 50 = 100.
            Console.WriteLine("RigidPlateCon.Add: " + RigidPlateCon.Add(ref RP, "S355", "80 80 80 80 80", "10.9", false));
            Defs.t_PlateCon BP = new Defs.t_PlateCon
            {
                nBeam_ID = nColumn, fEndPlatetp = 25, fEndPlatehp = 400, fEndPlatebp = 400, fEndPlatew1 = 60, fBoltDiameter = 24, nBoltRowNumber = 2
            };
            // The base plate names only the column, through nBeam_ID, and gets its bolt positions
            // as the single value 200.
            Console.WriteLine("ColumnPlate.Add: " + ColumnPlate.Add(ref BP, "S235", "200", "8.8"));

            ContourPlate.CreateNewPlate();
            // The three corners run in order around a right triangle in the Z 0 plane.
            foreach (double[] corner in new[] { new[] { 1000.0, 1000, 0 }, new[] { 2000.0, 1000, 0 }, new[] { 2000.0, 2000, 0 } })
            {
                Defs.t_Vector vCorner = new Defs.t_Vector { x = corner[0], y = corner[1], z = corner[2] };
                ContourPlate.AddPoint(ref vCorner);
            }
            Console.WriteLine("ContourPlate.AddPlate: " + ContourPlate.AddPlate("S235JR", 12));

            Tekla.Structures.Model.ModelSession.Print(Console.Out);
        }
    }
}
