/*
 * Builds a small portal corner in a model session named Example001. It sets the origin from the
 * prompt and a reference point, places a column and a rafter that shares the column's top point,
 * then joins them with a moment end plate and adds a base plate under the column. The IDs returned
 * by Beam.Add fill the connection structures, so both members must be placed before B2BMoment.Add
 * and ColumnRigidPlate.Add run. Each step prints its result, and the whole session is printed at
 * the end.
 */
using System;
using TeklaAPI;

namespace Example001
{
    /// <summary>
    /// Plays the design tool: places a column and a tapered rafter, joins them with a stiffened end
    /// plate and puts a stiffened base plate under the column.
    /// </summary>
    class Program
    {
        static void Main()
        {
            Tekla.Structures.Model.ModelSession.Open("Example001");
            // The user types the origin at the prompt
            TModel.SetOrigo();
            // SetCSRefPoint runs after SetOrigo. The tests expect each later point to land at the
            // given point minus this reference point plus the typed origin.
            Defs.t_Vector vRef = new Defs.t_Vector { x = 1000, y = 0, z = 0 };
            TModel.SetCSRefPoint(ref vRef);
            Console.WriteLine("CheckModelOpen: " + TModel.CheckModelOpen());

            float fEccY = 0, fEccZ = 0, fRotate = 0, fTaperedHS = 300, fTaperedHE = 500, fBeamSecH = 300, fBeamSecSz = 150;
            Defs.t_Vector vColumnStart = new Defs.t_Vector { x = 1000, y = 0, z = 0 };
            Defs.t_Vector vColumnEnd = new Defs.t_Vector { x = 1000, y = 0, z = 4000 };
            Defs.t_Vector vRafterEnd = new Defs.t_Vector { x = 7000, y = 0, z = 4000 };
            // The same ref floats go to both calls. The rafter's start reuses vColumnEnd, so it
            // begins exactly at the column top.
            int nColumn = Beam.Add(ref vColumnStart, ref vColumnEnd, ref fEccY, ref fEccZ, ref fRotate, "HEB300", "S235JR", "COLUMN", 2,
                                   0, ref fTaperedHS, ref fTaperedHE, ref fBeamSecH, ref fBeamSecSz);
            // Only the rafter passes a non-zero tapered format, eRPT_Bottom; the column passes 0.
            int nRafter = Beam.Add(ref vColumnEnd, ref vRafterEnd, ref fEccY, ref fEccZ, ref fRotate, "IPE300", "S235JR", "RAFTER", 3,
                                   (int)Defs.tRigidPlateTypes.eRPT_Bottom, ref fTaperedHS, ref fTaperedHE, ref fBeamSecH, ref fBeamSecSz);
            Console.WriteLine("Beam.Add: column {0}, rafter {1}", nColumn, nRafter);

            // nParent_ID is the column and nBeam_ID is the rafter, both taken from the Beam.Add
            // results above.
            Defs.t_B2BMoment B2BM = new Defs.t_B2BMoment
            {
                nParent_ID = nColumn, nBeam_ID = nRafter, fEndPlatetp = 20, fEndPlatehp = 400, fEndPlatea1 = 20, fASM_EndPlateH = 200,
                fASM_EndPlateA = 50, fBoltDiameter = 20, nBoltRowNumber = 4, fEndPlatew1 = 60, eASM_WebPlateShapeType = 1
            };
            Console.WriteLine("B2BMoment.Add: " + B2BMoment.Add(ref B2BM, "S235", "70 70", "8.8", "S355"));

            // The base plate names only the column, through nBeam_ID; no parent ID is set.
            Defs.t_PlateCon RP = new Defs.t_PlateCon
            {
                nBeam_ID = nColumn, fEndPlatetp = 25, fEndPlatebp = 400, fEndPlatehp = 500, fEndPlatew1 = 50, fEndPlatew2 = 120,
                fBoltDiameter = 24, fHs = 200, fTs = 12, fTb = 12, bRibNeedStiff = true
            };
            Console.WriteLine("ColumnRigidPlate.Add: " + ColumnRigidPlate.Add(ref RP, "S235", "80 80", "10.9"));

            Tekla.Structures.Model.ModelSession.Print(Console.Out);
        }
    }
}
