/*
 * Creates one beam in the open Tekla Structures model from the caller's end points, profile,
 * material, name, layer and offsets, and returns the new beam's model ID. Unless
 * Defs.strTeklaVersion is "15" or "15.0", the end points are moved from the caller's coordinates
 * into the model using the static csRefPoint and TeklaOrigo held in Model. For that path,
 * Model.SetCSRefPoint and Model.SetOrigo must have run first. A return of 0 means no beam was
 * made.
 */
using System;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class Beam
    {
        public static Tekla.Structures.Model.Model TeklaModel;
        //--------------------------------------------------------------------------------------
        // ADD BEAM
        //--------------------------------------------------------------------------------------
        public static int Add(ref Defs.t_Vector vStartVector, ref Defs.t_Vector vEndVector,
                               ref Single fEccentricityY, ref Single fEccentricityZ, ref Single fRotate,
                               String strSecName, String strMaterial, String strBeamName, int nLayer,
                               int nTaperedFormat, ref Single fTaperedHS, ref Single fTaperedHE,
                               ref Single fBeamSecH, ref Single fBeamSecSz)
        {
            if (Model.CheckModelOpen() == 0)
            {
                return 0;
            }
            
            // Only "16" and "16.1" use the parameterless Model constructor; any other value,
            // including null, takes the bool overload.
            if(Defs.strTeklaVersion == "16" || Defs.strTeklaVersion == "16.1")
            {
                TeklaModel = new Tekla.Structures.Model.Model();
            }
            else
            {
                TeklaModel = new Tekla.Structures.Model.Model(true);
            }

            double x1 = 0;
            double y1 = 0;
            double z1 = 0;
            double x2 = 0;
            double y2 = 0;
            double z2 = 0;

            if (Defs.strTeklaVersion == "15" || Defs.strTeklaVersion == "15.0")
            {
                x1 = vStartVector.x;
                y1 = vStartVector.y;
                z1 = vStartVector.z;
                x2 = vEndVector.x;
                y2 = vEndVector.y;
                z2 = vEndVector.z;
            }
            else
            {
                // Translation is input - csRefPoint + TeklaOrigo per axis: input x 5000,
                // csRefPoint.X 1000 and TeklaOrigo.X 200 give x1 = 4200.
                x1 = vStartVector.x - Model.csRefPoint.X + Model.TeklaOrigo.X;
                y1 = vStartVector.y - Model.csRefPoint.Y + Model.TeklaOrigo.Y;
                z1 = vStartVector.z - Model.csRefPoint.Z + Model.TeklaOrigo.Z;
                x2 = vEndVector.x - Model.csRefPoint.X + Model.TeklaOrigo.X;
                y2 = vEndVector.y - Model.csRefPoint.Y + Model.TeklaOrigo.Y;
                z2 = vEndVector.z - Model.csRefPoint.Z + Model.TeklaOrigo.Z;
            }

            
            if (TeklaModel.GetConnectionStatus())
            {
                Tekla.Structures.Model.Beam Bm = new Tekla.Structures.Model.Beam(new Point(x1, y1, z1), new Point(x2, y2, z2));
                Bm.Profile.ProfileString = strSecName.ToString();
                Bm.Name = strBeamName.ToString();
                Bm.Material.MaterialString = strMaterial.ToString();

                Bm.Position.RotationOffset = fRotate;

                // Values 1 to 3 set the rotation and depth offset from the section heights; any
                // other value gives an untapered beam offset only by fEccentricityZ.
                switch (nTaperedFormat)
                {
                    case 1:
                        Bm.Position.Rotation = Tekla.Structures.Model.Position.RotationEnum.TOP;
                        // With fBeamSecH 400, fBeamSecSz 150 and fEccentricityZ 0, DepthOffset is
                        // 50; with fTaperedHS 300 and fTaperedHE 500, the start point is raised by
                        // Dz = 100.
                        Bm.Position.DepthOffset = fBeamSecH / 2 - fBeamSecSz + fEccentricityZ;
                        Bm.StartPointOffset.Dz = (fTaperedHE - fTaperedHS) / 2;
                        break;

                    case 2:
                        Bm.Position.Rotation = Tekla.Structures.Model.Position.RotationEnum.BELOW;
                        // With fTaperedHE 500, fBeamSecH 400, fBeamSecSz 150 and fEccentricityZ 0,
                        // this gives -250 + 250 = 0. Unlike case 1, StartPointOffset is left as
                        // constructed.
                        Bm.Position.DepthOffset = -fTaperedHE / 2 + (fBeamSecH - fBeamSecSz + fEccentricityZ);                        
                        break;

                    case 3:
                        Bm.Position.Rotation = Tekla.Structures.Model.Position.RotationEnum.TOP;
                        // With fTaperedHE 500, fBeamSecSz 150 and fEccentricityZ 0, this gives 250
                        // - 150 = 100.
                        Bm.Position.DepthOffset = fTaperedHE / 2 - (fBeamSecSz - fEccentricityZ);                        
                        break;

                    default:
                        Bm.StartPointOffset.Dz = 0;
                        Bm.Position.DepthOffset = fEccentricityZ;
                        break;
                }

                Bm.Position.Plane = Tekla.Structures.Model.Position.PlaneEnum.MIDDLE;
                Bm.Position.Depth = Tekla.Structures.Model.Position.DepthEnum.MIDDLE;
                Bm.Position.PlaneOffset = fEccentricityY;
                // The layer number becomes the beam's class as text, so 3 becomes "3".
                Bm.Class = nLayer.ToString();

                // CommitChanges follows Insert so the new beam reaches the model, and the returned
                // ID is read after Insert.
                Bm.Insert();
                TeklaModel.CommitChanges();

                return Bm.Identifier.ID;
            }
            return 0;
        }
    }
}
