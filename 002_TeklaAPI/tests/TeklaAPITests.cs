/*
 * Checks the second wrapper set in a live model session: coordinate setup and model status,
 * version-dependent beam placement, end plates chosen by joint type, the tension splice and the
 * view reset. Start sets the origin and the reference point, then clears Defs.strTeklaVersion so a
 * version set by one test cannot reach the next.
 */
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using TeklaAPI_v16;
using Xunit;
using static TeklaAPI.Tests.TestModel;
using TBeam = Tekla.Structures.Model.Beam;

namespace TeklaAPI.Tests
{
    public class TeklaAPITests
    {
        /// A new model with the origin picked at "x y z" and the reference point at (refX, 0, 0)
        static void Start(string origin = "0 0 0", double refX = 0)
        {
            Open();
            Type(origin);
            Model.SetOrigo();
            Defs.t_Vector vRef = V(refX, 0, 0);
            Model.SetCSRefPoint(ref vRef);
            Defs.strTeklaVersion = null;
        }

        [Fact]
        public void SetOrigoSetCSRefPointAndCheckModelOpen()
        {
            Open("");
            Assert.Equal(0, Model.CheckModelOpen());
            Start("100 200 300", 1000);
            Assert.Equal(1, Model.CheckModelOpen());

            TBeam beam = Get<TBeam>(AddBeam(V(5000, 0, 0), V(5000, 0, 3000), "HEB300"));

            // Worked example: 5000 - 1000 + 100 gives 4100. The origin's Y 200 and Z 300 carry
            // over.
            Assert.Equal(new[] { 4100.0, 200, 300 }, new[] { beam.StartPoint.X, beam.StartPoint.Y, beam.StartPoint.Z });
            Assert.Equal(2, Model.CheckModelOpen());
            Open();
            new Tekla.Structures.Model.ContourPlate().Insert();
            Assert.Equal(2, Model.CheckModelOpen());
        }

        // H 400, Sz 150, HE 600 and Z eccentricity 10 give -300 + (400 - 150 + 10)
        [Theory]
        [InlineData("15", 5000)]
        [InlineData("16", 4100)]
        public void BeamAdd_ShiftsPointsUnlessVersion15(string strVersion, double x)
        {
            // With version 15 the start stays at the given 5000. With 16 it moves by origin 100
            // minus reference 1000, to 4100.
            Start("100 0 0", 1000);
            Defs.strTeklaVersion = strVersion;

            TBeam beam = Get<TBeam>(AddBeam(V(5000, 0, 0), V(9000, 0, 0), "IPE400", 2, 10));

            Assert.Equal(x, beam.StartPoint.X);
            Assert.Equal(new object[] { "IPE400", "7", Position.RotationEnum.BELOW, -40.0 },
                         new object[] { beam.Profile.ProfileString, beam.Class, beam.Position.Rotation, beam.Position.DepthOffset });
        }

        static Defs.t_SimplePlate Plate(out int nParent, out int nBeam)
        {
            Start();
            nParent = AddBeam(V(0, 0, 0), V(0, 0, 4000), "HEB300");
            nBeam = AddBeam(V(0, 0, 3000), V(5000, 0, 3000), "IPE300");
            return new Defs.t_SimplePlate
            {
                nParent_ID = nParent, nBeam_ID = nBeam, fEndPlatetp = 12, fEndPlatehp = 250, fEndPlatebp = 200, fEndPlatew1 = 50,
                fEndPlatew2 = 70, fEndPlatea1 = 10, fe1 = 40, nBoltRowNumber = 3, fWeldAww = 5, bUpperNotchUse = true, fUpperNotchH = 30
            };
        }

        [Theory]
        [InlineData(Defs.e_JointType.eJBeamToColumn, 144, 3, null)]
        [InlineData(Defs.e_JointType.eJBeamSplice, 14, 0, 12.0)]
        [InlineData(Defs.e_JointType.eJBeamToBeam, 144, 3, null)]
        public void SimplePlateAdd_ComponentByJointType(Defs.e_JointType eJointType, int number, int positionType, object tpl2)
        {
            int nParent, nBeam;
            Defs.t_SimplePlate SP = Plate(out nParent, out nBeam);

            // Beam-to-column and beam-to-beam both give component 144 at position type 3. A splice
            // gives component 14 at position 0, with tpl2 equal to the plate thickness 12.
            Assert.True(SimplePlate.Add(ref SP, "S235", "70 70", "8.8", eJointType));

            Connection c = (Connection)Components(number).Single();
            Assert.Equal(new[] { nParent, nBeam }, new[] { PrimaryID(c), SecondaryIDs(c)[0] });
            Assert.Equal((PositionTypeEnum)positionType, c.PositionType);
            Assert.Equal(tpl2, Attr(c, "tpl2"));
            // The top cope depth takes fUpperNotchH 30 and no bottom cope is expected. lwd 100 is
            // fEndPlatebp 200 minus 2 × 50, and lba 50 is fEndPlatea1 10 plus fe1 40.
            Assert.Equal(new object[] { 30.0, null, "100", 50.0, "S235JRG2" },
                         new[] { Attr(c, "t_cope_depth"), Attr(c, "b_cope_depth"), Attr(c, "lwd"), Attr(c, "lba"), Attr(c, "mat") });
        }

        [Fact]
        public void TrussTSAdd_GivesTensionSpliceWithEqualPlates()
        {
            int nParent, nBeam;
            Defs.t_SimplePlate RP = Plate(out nParent, out nBeam);

            Assert.True(TrussTS.Add(ref RP, "S235", "80", "8.8"));

            BaseComponent c = Components(14).Single();
            Assert.Equal("Tension Splice", c.Name);
            // Both splice plates share thickness, height and width. nw 3 matches the three bolt
            // rows, lbd 100 matches 200 - 2 × 50, and w6_size matches the web weld of 5.
            Assert.Equal(new[] { Attr(c, "tpl1"), Attr(c, "hpl1"), Attr(c, "bpl1") }, new[] { Attr(c, "tpl2"), Attr(c, "hpl2"), Attr(c, "bpl2") });
            Assert.Equal(new object[] { 2, 3, 100.0, "80", 30.0, 5.0 },
                         new[] { Attr(c, "nb"), Attr(c, "nw"), Attr(c, "lbd"), Attr(c, "lwd"), Attr(c, "lba"), Attr(c, "w6_size") });
        }

        [Fact]
        public void ModelViewReset_OpensViewsAndZoomsToShiftedBox()
        {
            Start("200 0 0", 1000);
            Defs.t_Vector vMin = V(0, 0, 0), vMax = V(5000, 1000, 3000);

            // Worked example: origin X 200 minus reference 1000 shifts X by -800, so 0 and 5000
            // become -800 and 4200. Y and Z stay unchanged.
            ModelView.Reset(ref vMin, ref vMax);

            ModelViewEnumerator views = ViewHandler.GetVisibleViews();
            views.MoveNext();
            // The first visible view's depths and work area are expected at these large fixed
            // values.
            Assert.Equal(new[] { 1e+18, 1e+17, 1e+18, -1e+18 },
                         new[] { views.Current.ViewDepthUp, views.Current.ViewDepthDown, views.Current.WorkArea.MaxPoint.X, views.Current.WorkArea.MinPoint.Z });
            Assert.Equal(new[] { -800.0, 0, 0, 4200, 1000, 3000 },
                         new[] { ViewHandler.ZoomedBox.MinPoint.X, ViewHandler.ZoomedBox.MinPoint.Y, ViewHandler.ZoomedBox.MinPoint.Z,
                                 ViewHandler.ZoomedBox.MaxPoint.X, ViewHandler.ZoomedBox.MaxPoint.Y, ViewHandler.ZoomedBox.MaxPoint.Z });
            // The progress dialog is expected to be disposed once the reset has finished.
            Assert.True(ModelView.ProgBarDlg.IsDisposed);
        }
    }
}
