using System;
using Tekla.Structures.Model.UI;
using TeklaAPI;
using TeklaAPI_v16;

namespace Example002
{
    /// <summary>
    /// Plays the design tool: places a column and a beam, joins them with an end plate and zooms
    /// the views onto them.
    /// </summary>
    class Program
    {
        static void Main()
        {
            Tekla.Structures.Model.ModelSession.Open("Example002");
            // The user types the origin at the prompt
            Model.SetOrigo();
            Defs.t_Vector vRef = new Defs.t_Vector { x = 1000, y = 0, z = 0 };
            Model.SetCSRefPoint(ref vRef);
            Console.WriteLine("CheckModelOpen: " + Model.CheckModelOpen());

            // Both tapered heights are 0, and both Beam.Add calls pass format 0.
            float fEccY = 0, fEccZ = 0, fRotate = 0, fTaperedHS = 0, fTaperedHE = 0, fBeamSecH = 300, fBeamSecSz = 150;
            Defs.t_Vector vColumnStart = new Defs.t_Vector { x = 1000, y = 0, z = 0 };
            Defs.t_Vector vColumnEnd = new Defs.t_Vector { x = 1000, y = 0, z = 4000 };
            Defs.t_Vector vBeamStart = new Defs.t_Vector { x = 1000, y = 0, z = 3500 };
            Defs.t_Vector vBeamEnd = new Defs.t_Vector { x = 6000, y = 0, z = 3500 };
            int nColumn = Beam.Add(ref vColumnStart, ref vColumnEnd, ref fEccY, ref fEccZ, ref fRotate, "HEB300", "S235JR", "COLUMN", 2,
                                   0, ref fTaperedHS, ref fTaperedHE, ref fBeamSecH, ref fBeamSecSz);
            int nBeam = Beam.Add(ref vBeamStart, ref vBeamEnd, ref fEccY, ref fEccZ, ref fRotate, "IPE300", "S235JR", "BEAM", 3,
                                 0, ref fTaperedHS, ref fTaperedHE, ref fBeamSecH, ref fBeamSecSz);
            Console.WriteLine("Beam.Add: column {0}, beam {1}", nColumn, nBeam);

            Defs.t_SimplePlate SP = new Defs.t_SimplePlate
            {
                nParent_ID = nColumn, nBeam_ID = nBeam, fEndPlatetp = 12, fEndPlatehp = 250, fEndPlatebp = 200, fEndPlatew1 = 50,
                fEndPlatea1 = 10, fe1 = 40, fBoltDiameter = 20, nBoltRowNumber = 3
            };
            // eJBeamToColumn selects the beam-to-column variant; the tests expect component 144
            // for it.
            Console.WriteLine("SimplePlate.Add: " + SimplePlate.Add(ref SP, "S235", "70 70", "8.8", Defs.e_JointType.eJBeamToColumn));

            // The box spans from the column foot to the beam's far end. The tests expect it to be
            // shifted by origin minus reference point, like the members.
            ModelView.Reset(ref vColumnStart, ref vBeamEnd);

            Tekla.Structures.Model.ModelSession.Print(Console.Out);
            Console.WriteLine("Views zoomed to {0} - {1}", ViewHandler.ZoomedBox.MinPoint, ViewHandler.ZoomedBox.MaxPoint);
        }
    }
}
