/*
 * Runs xUnit tests of the TeklaAPI builders (B2BMoment, BeamSplice, ColumnPlate, ColumnRigidPlate,
 * RigidPlateCon, SimplePlate, TrussT, TrussTS), of Model's coordinate handling and of the Global
 * converters. Each test opens a new model through Start, or through Frame or Plate, which call
 * Start and add two members. It then fills a Defs structure, passes it by ref to an Add method and
 * reads the result back from the model: components by their number, their primary and secondary
 * IDs, named attributes, and member points and offsets. Start must run before members are added,
 * because the origin and reference point it sets shift every point passed in afterwards.
 */
using System;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Model;
using Xunit;
using static TeklaAPI.Tests.TestModel;
using TBeam = Tekla.Structures.Model.Beam;
using TContourPlate = Tekla.Structures.Model.ContourPlate;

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

        /// <summary>
        /// Turns a point into an array so that one Assert.Equal compares all three coordinates.
        /// </summary>
        static double[] XYZ(Tekla.Structures.Geometry3d.Point p)
        {
            return new[] { p.X, p.Y, p.Z };
        }

        [Fact]
        public void SetOrigoSetCSRefPointAndCheckModelOpen()
        {
            // CheckModelOpen is traced through three states: 0 after Open(""), 1 after Start, and
            // 2 once a beam exists.
            Open("");
            Assert.Equal(0, Model.CheckModelOpen());
            // Cleared first so that the next assert proves Start's SetOrigo sets the flag.
            Model.m_bTeklaOrigo = false;
            Start("100 200 300", 1000);
            Assert.True(Model.m_bTeklaOrigo);
            Assert.Equal(1, Model.CheckModelOpen());

            TBeam beam = Get<TBeam>(AddBeam(V(5000, 0, 0), V(5000, 0, 3000), "HEB300"));

            // 5000 + 100 - 1000 = 4100 in x, while y and z take the origin's 200 and 300.
            Assert.Equal(new[] { 4100.0, 200, 300 }, XYZ(beam.StartPoint));
            Assert.Equal(2, Model.CheckModelOpen());
            Open();
            // After a fresh Open, inserting a contour plate that has no points still leaves
            // CheckModelOpen at 2.
            new TContourPlate().Insert();
            Assert.Equal(2, Model.CheckModelOpen());
        }

        // H 400, Sz 150, HS 400, HE 600 and Z eccentricity 10
        [Fact]
        public void BeamAdd_PlacesTaperedMember()
        {
            Start("100 0 0", 1000);
            TBeam beam = Get<TBeam>(AddBeam(V(5000, 0, 0), V(9000, 0, 0), "IPE400", 1, 10));

            Assert.Equal(new[] { 4100.0, 0, 0 }, XYZ(beam.StartPoint));
            Assert.Equal(new object[] { "IPE400", "S235JR", "7", Position.RotationEnum.TOP, 60.0, 100.0 },
                         new object[] { beam.Profile.ProfileString, beam.Material.MaterialString, beam.Class, beam.Position.Rotation,
                                        beam.Position.DepthOffset, beam.StartPointOffset.Dz });
        }

        [Fact]
        public void B2BMomentAdd_JoinsBeamToDeeperParent()
        {
            Start();
            int nParent = AddBeam(V(0, 0, 0), V(0, 6000, 0), "IPE400");
            int nBeam = AddBeam(V(0, 3000, 0), V(5000, 3000, 0), "IPE300");
            Defs.t_B2BMoment B2BM = new Defs.t_B2BMoment
            {
                nParent_ID = nParent, nBeam_ID = nBeam, fEndPlatetp = 20, fEndPlatehp = 400, fEndPlatea1 = 20,
                fASM_EndPlateH = 250, fASM_EndPlateA = 50, fBoltDiameter = 20, nBoltRowNumber = 4, eASM_WebPlateShapeType = 3
            };

            Assert.True(B2BMoment.Add(ref B2BM, "S235", "70 70", "8.8", "S355"));

            Connection c = (Connection)Components(27).Single();
            Assert.Equal(50, Get<TBeam>(nBeam).Position.DepthOffset);
            // The parent beam is the connection's primary object and the joined beam its first
            // secondary.
            Assert.Equal(new[] { nParent, nBeam }, new[] { PrimaryID(c), SecondaryIDs(c)[0] });
            Assert.Equal(new object[] { -120.0, 100.0, 286.5, 3, "S235JRG2", "S355J2G3" },
                         new[] { Attr(c, "e2"), Attr(c, "epr2"), Attr(c, "hpl3"), Attr(c, "weld"), Attr(c, "mat"), Attr(c, "mat4") });
        }

        /// <summary>
        /// Builds a column-to-rafter frame shared by the splice and rigid plate tests. The tests
        /// then change its haunch types or swap the parent and beam IDs.
        /// </summary>
        static Defs.t_PlateCon Frame(out int nColumn, out int nRafter)
        {
            Start();
            nColumn = AddBeam(V(0, 0, 0), V(0, 0, 4000), "HEB300");
            // Rise 6000 over a gross length of 10000: sin 0.6, cos 0.8
            nRafter = AddBeam(V(0, 0, 4000), V(8000, 0, 10000), "IPE400");
            return new Defs.t_PlateCon
            {
                nParent_ID = nColumn, nBeam_ID = nRafter, nUpperHaunchType = 1, nLowerHaunchType = 2, fEndPlatetp = 20, fEndPlatea1 = 30,
                fEndPlatebp = 200, fEndPlatew1 = 50, fe1 = 40, nBoltRowNumber = 4, fLowerHaunchLw = 500, fLowerHaunchhw = 300,
                fLowerHaunchtf = 15, fLowerHaunchtw = 10, fLowerHaunchbf = 150, bUpperStiff = true, fUpperts = 12,
                bLowerStiff = true, fLowerts = 14, nShearStiffType = 5
            };
        }

        [Fact]
        public void BeamSpliceAdd_InlineGivesApexHaunchFromParentSlope()
        {
            int nColumn, nRafter;
            Defs.t_PlateCon RP = Frame(out nColumn, out nRafter);
            // Swapping the IDs makes the rafter the parent, so the inline splice takes its slope
            // from the rafter.
            RP.nParent_ID = nRafter;
            RP.nBeam_ID = nColumn;
            RP.nLowerHaunchType = 1;

            Assert.True(BeamSplice.Add(ref RP, "S235", "80", "8.8", true));

            BaseComponent c = Components(106).Single();
            Assert.Equal(nRafter, PrimaryID(c));
            Assert.Equal(new object[] { -30.0, 10.0, 0, 0 }, new[] { Attr(c, "e1"), Attr(c, "tpl2"), Attr(c, "tpl3"), Attr(c, "bpl3") });
            // (Lw + tp) cos; h/2/cos + tp tan + hw + tf + tp tan(half) + tp/cos(half)
            Assert.Equal(416, (double)Attr(c, "bdist2"), 6);
            // With IPE400, h/2/cos = 200/0.8 = 250 and tp tan = 20 × 0.75 = 15, then hw 300 and tf
            // 15. For the half angle, tan = 0.6/1.8 = 1/3 gives 20/3, and cos = √((1 + 0.8)/2) =
            // √0.9 gives 20/√0.9.
            Assert.Equal(250 + 15 + 300 + 15 + 20 / 3.0 + 20 / Math.Sqrt(0.9), (double)Attr(c, "bdist1"), 6);
        }

        [Fact]
        public void BeamSpliceAdd_NotInlineGivesTwoRigidPlates()
        {
            int nColumn, nRafter;
            Defs.t_PlateCon RP = Frame(out nColumn, out nRafter);

            Assert.True(BeamSplice.Add(ref RP, "S235", "80", "8.8", false));

            var plates = Components(40).Cast<Connection>().ToList();
            // The two plates mirror each other: the first joins the column to the rafter, the
            // second the rafter to the column.
            Assert.Equal(new[] { nColumn, nRafter, nRafter, nColumn },
                         new[] { PrimaryID(plates[0]), SecondaryIDs(plates[0])[0], PrimaryID(plates[1]), SecondaryIDs(plates[1])[0] });
            // Add writes back through ref: after the call, RP holds the rafter as parent and the
            // column as beam.
            Assert.Equal(new[] { nRafter, nColumn }, new[] { RP.nParent_ID, RP.nBeam_ID });
        }

        [Fact]
        public void ColumnPlateAdd_PutsBasePlateAtColumnStart()
        {
            Start();
            // The column is drawn downward from z 3000, so its start point is the upper end.
            int nColumn = AddBeam(V(100, 200, 3000), V(100, 200, 0), "HEB300");
            Defs.t_PlateCon RP = new Defs.t_PlateCon { nBeam_ID = nColumn, fEndPlatebp = 400, fEndPlatew1 = 60, nBoltRowNumber = 2 };

            Assert.True(ColumnPlate.Add(ref RP, "S 235 EN 10025-2", "200", "4.6"));

            Detail d = (Detail)Components(1042).Single();
            Assert.Equal(nColumn, PrimaryID(d));
            // The reference point is the column's start point at z 3000, even though that is the
            // top.
            Assert.Equal(new[] { 100.0, 200, 3000 }, XYZ(d.GetReferencePoint()));
            Assert.Equal(new object[] { "280", "S235JR", "7990-4.6", 60.0, 2 },
                         new[] { Attr(d, "lwd"), Attr(d, "mat"), Attr(d, "screwdin"), Attr(d, "rw1"), Attr(d, "nb") });
        }

        [Fact]
        public void ContourPlate_ShiftsPointsOnlyAfterSetOrigo()
        {
            Open();
            Model.m_bTeklaOrigo = false;
            Defs.t_Vector vRef = V(200, 0, 0);
            Model.SetCSRefPoint(ref vRef);
            Defs.t_Vector[] corners = { V(1000, 0, 0), V(2000, 0, 0), V(2000, 1000, 0) };
            // The first pass runs with m_bTeklaOrigo false and reference x 200. The second pass
            // calls SetOrigo first, so the same corners show whether the shift applies.
            for (int i = 0; i < 2; i++)
            {
                if (i == 1)
                {
                    Type("50 0 0");
                    Model.SetOrigo();
                }
                Assert.True(ContourPlate.CreateNewPlate());
                for (int j = 0; j < corners.Length; j++)
                {
                    ContourPlate.AddPoint(ref corners[j]);
                }
                Assert.True(ContourPlate.AddPlate("S235JR", 12));
            }

            var plates = All().Cast<TContourPlate>().ToList();
            // Before SetOrigo the points go in unchanged, even though the reference point was set.
            Assert.Equal(new[] { 1000.0, 0, 0 }, XYZ(plates[0].Contour.ContourPoints[0]));
            // After SetOrigo with origin 50 and reference 200, 1000 + 50 - 200 = 850, and likewise
            // 2000 becomes 1850.
            Assert.Equal(new[] { 850.0, 0, 0 }, XYZ(plates[1].Contour.ContourPoints[0]));
            Assert.Equal(new[] { 1850.0, 1000, 0 }, XYZ(plates[1].Contour.ContourPoints[2]));
            // The profile string is built from the thickness passed to AddPlate (12 gives "BL12").
            Assert.Equal(new[] { "BL12", "S235JR" }, new[] { plates[1].Profile.ProfileString, plates[1].Material.MaterialString });
        }

        [Fact]
        public void ColumnRigidPlateAdd_PutsBasePlateAtLowerEnd()
        {
            Start();
            int nColumn = AddBeam(V(100, 200, 3000), V(100, 200, 0), "HEB300");
            Defs.t_PlateCon RP = new Defs.t_PlateCon
            {
                nBeam_ID = nColumn, fEndPlatebp = 400, fEndPlatew1 = 50, fEndPlatew2 = 120, fEndPlatehp = 600, bRibNeedStiff = true
            };

            Assert.True(ColumnRigidPlate.Add(ref RP, "S235", "80 80", "8.8"));

            Detail d = (Detail)Components(1014).Single();
            // Unlike ColumnPlate, this reference point is the lower end (z 0), whichever way the
            // column was drawn.
            Assert.Equal(new[] { 100.0, 200, 0 }, XYZ(d.GetReferencePoint()));
            Assert.Equal(new object[] { "70 160 70", "7991-8.8", 2, 1, 150.0 },
                         new[] { Attr(d, "lwd"), Attr(d, "screwdin"), Attr(d, "atab1"), Attr(d, "atab2"), Attr(d, "bpl1") });
        }

        [Theory]
        [InlineData(1, 2, null)]
        [InlineData(2, 1, 15.0)]
        [InlineData(3, 1, 0)]
        public void RigidPlateConAdd_HaunchedEndPlate(int nLowerHaunchType, int atab4, object tpl4)
        {
            int nColumn, nRafter;
            Defs.t_PlateCon RP = Frame(out nColumn, out nRafter);
            RP.nLowerHaunchType = nLowerHaunchType;

            Assert.True(RigidPlateCon.Add(ref RP, "S235", "80", "8.8", false));

            BaseComponent c = Components(40).Single();
            Assert.Equal(nColumn, PrimaryID(c));
            // The cases show: lower haunch type 1 leaves tpl4 unset, type 2 sets it to 15 (Frame's
            // fLowerHaunchtf), and type 3 sets it to 0.
            Assert.Equal(new object[] { atab4, tpl4, 2 }, new[] { Attr(c, "atab4"), Attr(c, "tpl4"), Attr(c, "DblHaunch") });
            // Stiffeners: upper tpl5, lower tpl2 welded on both sides; shear stiffener 300 - 2 (19 + 27)
            Assert.Equal(new object[] { 1, 12.0, 14.0, 0, 208.0, -30.0 },
                         new[] { Attr(c, "atab3"), Attr(c, "tpl5"), Attr(c, "tpl2"), Attr(c, "dtab5"), Attr(c, "bpl9"), Attr(c, "e1") });
            // With the last Add argument false, the column top stays at 4000. Compare the
            // no-haunch test, where it is true.
            Assert.Equal(4000, Get<TBeam>(nColumn).EndPoint.Z);
        }

        [Fact]
        public void RigidPlateConAdd_NoHaunchGivesEndPlateAndMoveLiftsParent()
        {
            int nColumn, nRafter;
            Defs.t_PlateCon RP = Frame(out nColumn, out nRafter);
            RP.nUpperHaunchType = 0;
            RP.nLowerHaunchType = 0;

            Assert.True(RigidPlateCon.Add(ref RP, "S235", "80", "8.8", true));

            BaseComponent c = Components(144).Single();
            // Without haunches the component is number 144, and no number 40 is inserted.
            Assert.Empty(Components(40));
            Assert.Equal(new object[] { 30.0, 70.0, "100", 12.0, 14.0 },
                         new[] { Attr(c, "e1"), Attr(c, "lba"), Attr(c, "lwd"), Attr(c, "l1"), Attr(c, "es1") });
            // With the last Add argument true, the column's top rises from 4000 to 4200 while its
            // base stays at 0.
            Assert.Equal(new[] { 0.0, 4200 }, new[] { Get<TBeam>(nColumn).StartPoint.Z, Get<TBeam>(nColumn).EndPoint.Z });
        }

        /// <summary>
        /// Builds a column with a beam framing into it at z 3000, shared by the simple plate and
        /// truss splice tests.
        /// </summary>
        static Defs.t_SimplePlate Plate(out int nParent, out int nBeam)
        {
            Start();
            nParent = AddBeam(V(0, 0, 0), V(0, 0, 4000), "HEB300");
            nBeam = AddBeam(V(0, 0, 3000), V(5000, 0, 3000), "IPE300");
            return new Defs.t_SimplePlate
            {
                nParent_ID = nParent, nBeam_ID = nBeam, fEndPlatetp = 12, fEndPlatehp = 250, fEndPlatebp = 200, fEndPlatew1 = 40,
                fEndPlatew2 = 70, fEndPlatea1 = 50, fe1 = 40, nBoltRowNumber = 3, fWeldAww = 5, bLowerNotchUse = true, fLowerNotchB = 80
            };
        }

        [Theory]
        [InlineData(Defs.e_JointType.eJBeamToColumn, 144, PositionTypeEnum.GUSSET_PLANE, null)]
        [InlineData(Defs.e_JointType.eJBeamSplice, 14, PositionTypeEnum.MIDDLE_PLANE, 250.0)]
        [InlineData(Defs.e_JointType.eJBeamToBeam, 144, PositionTypeEnum.GUSSET_PLANE, null)]
        public void SimplePlateAdd_ComponentByJointType(Defs.e_JointType eJointType, int number, PositionTypeEnum positionType, object hpl2)
        {
            int nParent, nBeam;
            Defs.t_SimplePlate SP = Plate(out nParent, out nBeam);

            Assert.True(SimplePlate.Add(ref SP, "S235", "70 70", "8.8", eJointType));

            // The joint type picks the component: a splice gives number 14 on the middle plane
            // with hpl2 equal to fEndPlatehp (250). Beam-to-column and beam-to-beam both give 144
            // on the gusset plane with hpl2 unset.
            Connection c = (Connection)Components(number).Single();
            Assert.Equal(new[] { nParent, nBeam }, new[] { PrimaryID(c), SecondaryIDs(c)[0] });
            Assert.Equal(positionType, c.PositionType);
            Assert.Equal(hpl2, Attr(c, "hpl2"));
            // Only the lower notch is on, so the top cope length stays unset and the bottom one
            // takes fLowerNotchB (80).
            Assert.Equal(new object[] { null, 80.0, "120", 90.0 },
                         new[] { Attr(c, "t_cope_length"), Attr(c, "b_cope_length"), Attr(c, "lwd"), Attr(c, "lba") });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TrussTAdd_OffsetsBraceEndAtChord(bool bReversed)
        {
            Start();
            int nChord = AddBeam(V(0, 0, 0), V(6000, 0, 0), "HEA300");
            Defs.t_Vector vAtChord = V(1000, 0, 0), vAway = V(2000, 0, 1500);
            // The brace is drawn in either direction, so the end at the chord is its start in one
            // case and its end in the other.
            int nBrace = bReversed ? AddBeam(vAway, vAtChord, "IPE200") : AddBeam(vAtChord, vAway, "IPE200");
            Defs.t_Truss TR = new Defs.t_Truss { nChord_ID = nChord, nBrace_ID = nBrace, fEcc = 50, fWeldAww = 4 };

            Assert.True(TrussT.Add(ref TR));

            TBeam brace = Get<TBeam>(nBrace);
            // Whichever brace end lies at the chord gets a Dz of -fEcc (-50), and the other end
            // stays at 0.
            Assert.Equal(bReversed ? new[] { 0.0, -50 } : new[] { -50.0, 0 }, new[] { brace.StartPointOffset.Dz, brace.EndPointOffset.Dz });
            BaseComponent c = Components(13).Single();
            Assert.Equal(nChord, PrimaryID(c));
            Assert.Equal(new object[] { 1, 4.0 }, new[] { Attr(c, "weld"), Attr(c, "w3_size") });
        }

        [Fact]
        public void TrussTSAdd_GivesTensionSpliceWithEqualPlates()
        {
            int nParent, nBeam;
            Defs.t_SimplePlate RP = Plate(out nParent, out nBeam);

            Assert.True(TrussTS.Add(ref RP, "S235", "80", "8.8"));

            BaseComponent c = Components(14).Single();
            // Compares the first plate's size attributes with the second's, so both plates must
            // have the same thickness, height and width.
            Assert.Equal(new[] { Attr(c, "tpl1"), Attr(c, "hpl1"), Attr(c, "bpl1") }, new[] { Attr(c, "tpl2"), Attr(c, "hpl2"), Attr(c, "bpl2") });
            Assert.Equal(new object[] { 2, 3, 120.0, "80", -10.0, 5.0 },
                         new[] { Attr(c, "nb"), Attr(c, "nw"), Attr(c, "lbd"), Attr(c, "lwd"), Attr(c, "lba"), Attr(c, "w6_size") });
        }

        [Theory]
        [InlineData("S355", "S355J2G3")]
        [InlineData("S 355 N/NL EN 10025-3", "S355JR")]
        [InlineData("S235JRG2", "Steel_Undefined")]
        public void GlobalConvertMaterial(string name, string converted)
        {
            Global.ConvertMaterial(ref name);
            Assert.Equal(converted, name);
        }

        [Fact]
        public void GlobalConvertBoltType()
        {
            Assert.Equal("6914-6917-6916-10.9", Global.ConvertBoltType("10.9"));
            // Gives "7990" with no grade suffix, unlike the "7990-4.6" form seen in the
            // ColumnPlate test.
            Assert.Equal("7990", Global.ConvertBoltType("12.9"));
        }
    }
}
