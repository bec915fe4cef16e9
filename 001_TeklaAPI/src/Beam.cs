/*
 * Creates a beam in the open Tekla model from two end points given in an outside coordinate system
 * and returns its identifier. It returns 0 when no model is open or the connection check fails.
 * Each point is moved into model coordinates using TModel's reference point and origin. Profile,
 * name, material, rotation and a depth offset chosen by the tapered format are then set before the
 * beam is inserted and the model committed.
 */
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace TeklaAPI
{
    public class Beam
    {
        /// <summary>
        /// Replaced with a new Model on every call that passes the open-model check, so it holds
        /// the model used by the most recent call.
        /// </summary>
        public static Model TeklaModel;

        public static int Add(ref Defs.t_Vector vStartVector, ref Defs.t_Vector vEndVector,
                                        ref float fEccentricityY, ref float fEccentricityZ,
                                        ref float fRotate,
                                        string strSecName, string strMaterial, string strBeamName,
                                        int nLayer,
                                        int nTaperedFormat,
                                        ref float fTaperedHS, ref float fTaperedHE,
                                        ref float fBeamSecH, ref float fBeamSecSz)
        {
            // Checks whether Tekla is open or not
            if (TModel.CheckModelOpen() == 0)
            {
                return 0;
            }

            // Creates and initalizes the TeklaModel class
            TeklaModel = new Model();

            // Subtract the reference point and add the model origin; for example, x 5000 with
            // reference 1000 and origin 0 gives 4000.
            double StartX = vStartVector.x - TModel.csRefPoint.X + TModel.TeklaOrigo.X;
            double StartY = vStartVector.y - TModel.csRefPoint.Y + TModel.TeklaOrigo.Y;
            double StartZ = vStartVector.z - TModel.csRefPoint.Z + TModel.TeklaOrigo.Z;
            double EndX = vEndVector.x - TModel.csRefPoint.X + TModel.TeklaOrigo.X;
            double EndY = vEndVector.y - TModel.csRefPoint.Y + TModel.TeklaOrigo.Y;
            double EndZ = vEndVector.z - TModel.csRefPoint.Z + TModel.TeklaOrigo.Z;

            if (TeklaModel.GetConnectionStatus())
            {
                Tekla.Structures.Model.Beam TeklaBeam = new Tekla.Structures.Model.Beam(new Point(StartX, StartY, StartZ), new Point(EndX, EndY, EndZ));
                TeklaBeam.Profile.ProfileString = strSecName.ToString();
                TeklaBeam.Name = strBeamName.ToString();
                TeklaBeam.Material.MaterialString = strMaterial.ToString();
                TeklaBeam.Position.RotationOffset = fRotate;
                
                // For Bottom, a height of 400, size 100 and Z eccentricity 0 give DepthOffset
                // 400/2 - 100 = 100, and the start point is raised by half the tapered height
                // difference, for example (600 - 400)/2 = 100. Top and Side set only the rotation
                // and offset. Any other format uses the Z eccentricity alone, with no start
                // offset.
                switch(nTaperedFormat)
                {
                    case (int)Defs.tRigidPlateTypes.eRPT_Bottom:
                        TeklaBeam.Position.Rotation = Position.RotationEnum.TOP;
                        TeklaBeam.Position.DepthOffset = fBeamSecH / 2 - fBeamSecSz + fEccentricityZ;
                        TeklaBeam.StartPointOffset.Dz = (fTaperedHE - fTaperedHS) / 2;
                        break;
                    case (int)Defs.tRigidPlateTypes.eRPT_Top:
                        TeklaBeam.Position.Rotation = Position.RotationEnum.BELOW;
                        TeklaBeam.Position.DepthOffset = -fTaperedHE / 2 + (fBeamSecH - fBeamSecSz + fEccentricityZ);
                        break;
                    case (int)Defs.tRigidPlateTypes.eRPT_Side:
                        TeklaBeam.Position.Rotation = Position.RotationEnum.TOP;
                        TeklaBeam.Position.DepthOffset = fTaperedHE / 2 - (fBeamSecSz - fEccentricityZ);
                        break;
                    default:
                        TeklaBeam.StartPointOffset.Dz = 0.0;
                        TeklaBeam.Position.DepthOffset = fEccentricityZ;
                        break;

                }
                // Plane and depth are centred, so the offsets above and the Y eccentricity are
                // measured from the profile middle.
                TeklaBeam.Position.Plane = Position.PlaneEnum.MIDDLE;
                TeklaBeam.Position.Depth = Position.DepthEnum.MIDDLE;
                TeklaBeam.Position.PlaneOffset = fEccentricityY;
                // The layer number is stored as the beam's class string.
                TeklaBeam.Class = nLayer.ToString();
                TeklaBeam.Insert();
                TeklaModel.CommitChanges();

                // The new beam's model identifier is the return value.
                return TeklaBeam.Identifier.ID;
            }
            else
            {
                return 0;
            }
        }

    }
}
