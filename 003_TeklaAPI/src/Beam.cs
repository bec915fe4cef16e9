/*
 * Creates one beam in the open Tekla model and returns its identifier, or 0 when no model is open
 * or the connection check fails. The start and end points are used as given for Tekla version 15;
 * for other versions they are shifted from the caller's reference point onto the Tekla origin. The
 * profile, material, name and class (taken from the layer number) are set on the new beam. The
 * tapered format chooses the rotation and depth offset. The beam is then inserted and the model
 * changes are committed.
 */
using Tekla;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI
{
    public class Beam
    {
        /// <summary>
        /// Public and static, and reassigned on every call to Add, so it refers to the connection
        /// made by the latest call.
        /// </summary>
        public static Tekla.Structures.Model.Model TeklaModel;

        /// <summary>
        /// The ref float parameters are only read here. Points arrive in the caller's frame and the
        /// offsets are in model units.
        /// </summary>
        public static int Add(ref Defs.t_Vector vStartVector, ref Defs.t_Vector vEndVector,
            ref float fEccentricityY, ref float fEccentricityZ, ref float fRotate,
            string strSecName, string strMaterial, string strBeamName, int nLayer, int nTaperedFormat, ref float fTaperedHS, ref float fTaperedHE, ref float fBeamSecH, ref float fBeamSecSz)
        {
            // Return if no model is open
            if (Model.CheckModelOpen() == 0)
            {
                return 0;
            }

            // Versions 16 and 16.1 use the parameterless Model constructor, and every other
            // version passes true.
            if (Defs.strTeklaVersion == "16" || Defs.strTeklaVersion == "16.1")
            {
                TeklaModel = new Tekla.Structures.Model.Model();
            }
            else
            {
                // connect to the model
                TeklaModel = new Tekla.Structures.Model.Model(true);
            }

            // ref point에 대한 절대 좌표값
            double sx, sy, sz, ex, ey, ez;
            // Outside version 15, each coordinate becomes value − csRefPoint + TeklaOrigo; for
            // example, start x 5000 with ref point X 1000 and origo X 0 gives 4000.
            if (Defs.strTeklaVersion == "15" || Defs.strTeklaVersion == "15.0")
            {
                sx = vStartVector.x; sy = vStartVector.y; sz = vStartVector.z;
                ex = vEndVector.x; ey = vEndVector.y; ez = vEndVector.z;
            }
            else
            {
                sx = vStartVector.x - Model.csRefPoint.X + Model.TeklaOrigo.X;
                sy = vStartVector.y - Model.csRefPoint.Y + Model.TeklaOrigo.Y;
                sz = vStartVector.z - Model.csRefPoint.Z + Model.TeklaOrigo.Z;
                ex = vEndVector.x - Model.csRefPoint.X + Model.TeklaOrigo.X;
                ey = vEndVector.y - Model.csRefPoint.Y + Model.TeklaOrigo.Y;
                ez = vEndVector.z - Model.csRefPoint.Z + Model.TeklaOrigo.Z;
            }

            // Check that the model is working
            if (TeklaModel.GetConnectionStatus())
            {
                Tekla.Structures.Model.Beam TeklaBeam = new Tekla.Structures.Model.Beam(new Point(sx, sy, sz), new Point(ex, ey, ez));
                TeklaBeam.Profile.ProfileString = strSecName.ToString();
                TeklaBeam.Name = strBeamName.ToString();
                TeklaBeam.Material.MaterialString = strMaterial.ToString();
                TeklaBeam.Position.RotationOffset = fRotate;
                // For format 1 with fBeamSecH 600, fBeamSecSz 300, eccentricity Z 0, HS 400 and HE
                // 600, DepthOffset is 300−300+0 = 0 and the start Dz is (600−400)/2 = 100.
                switch (nTaperedFormat)
                {
                    case 1:
                        TeklaBeam.Position.Rotation = Position.RotationEnum.TOP;
                        TeklaBeam.Position.DepthOffset = fBeamSecH / 2 - fBeamSecSz + fEccentricityZ;
                        TeklaBeam.StartPointOffset.Dz = (fTaperedHE - fTaperedHS) / 2;
                        break;
                    case 2:
                        TeklaBeam.Position.Rotation = Position.RotationEnum.BELOW;
                        TeklaBeam.Position.DepthOffset = -fTaperedHE / 2 + fBeamSecH - fBeamSecSz + fEccentricityZ;
                        break;
                    case 3:
                        TeklaBeam.Position.Rotation = Position.RotationEnum.TOP;
                        TeklaBeam.Position.DepthOffset = fTaperedHE / 2 - fBeamSecSz + fEccentricityZ;
                        break;
                    // Any format other than 1 to 3 gives untapered placement, using only the Z
                    // eccentricity.
                    default:
                        TeklaBeam.StartPointOffset.Dz = 0;
                        TeklaBeam.Position.DepthOffset = fEccentricityZ;
                        break;
                }

                TeklaBeam.Position.Plane = Position.PlaneEnum.MIDDLE;
                TeklaBeam.Position.Depth = Position.DepthEnum.MIDDLE;
                TeklaBeam.Position.PlaneOffset = fEccentricityY;
                // The layer number becomes the class string, so layer 5 gives class "5".
                TeklaBeam.Class = nLayer.ToString();
                TeklaBeam.Insert();

                // Insert alone does not finish the change; CommitChanges applies it to the model
                // before the ID is read.
                TeklaModel.CommitChanges();

                return TeklaBeam.Identifier.ID;
            }

            // If you do not link to the model, return 0
            return 0;
        }
    }
}
