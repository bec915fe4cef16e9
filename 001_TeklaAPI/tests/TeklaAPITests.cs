/*
 * Checks the TeklaAPI wrapper against a live model session. Each test opens a fresh model, places
 * members with AddBeam and calls one wrapper method. It then reads the inserted component back by
 * its number and compares its attributes and the members it joins. Start puts the origin at 0 0 0
 * and the reference point at the origin, so points stay unshifted unless a test sets other values.
 * Attr results are compared as objects, so the expected type matters as well as the value: int,
 * double, string, or null where no value is expected.
 */
using System;
using System.Linq;
using Tekla.Structures.Model;
using Xunit;
using static TeklaAPI.Tests.TestModel;
using TBeam = Tekla.Structures.Model.Beam;

namespace TeklaAPI.Tests
{
    public class TeklaAPITests
    {
        /// A new model with the origin picked at "0 0 0" and the reference point at the origin
        static void Start()
        {
            Open();
            // The origin text is given before SetOrigo, which takes the origin from the prompt.
            Type("0 0 0");
            TModel.SetOrigo();
            Defs.t_Vector vRef = V(0, 0, 0);
            TModel.SetCSRefPoint(ref vRef);
        }

        [Fact]
        public void SetOrigoAndSetCSRefPoint_ShiftBeamPoints()
        {
            Open();
            // m_bTeklaOrigo is cleared first, so the assertion below shows that SetOrigo sets it.
            TModel.m_bTeklaOrigo = false;
            Type("100 200 300");
            TModel.SetOrigo();
            Defs.t_Vector vRef = V(1000, 0, 0);
            TModel.SetCSRefPoint(ref vRef);

            TBeam beam = Get<TBeam>(AddBeam(V(5000, 0, 0), V(5000, 0, 3000), "HEB300"));

            Assert.True(TModel.m_bTeklaOrigo);
            // Worked example: X 5000 minus reference 1000 plus origin 100 gives 4100. Y and Z add
            // the origin's 200 and 300, so the end Z of 3000 becomes 3300.
            Assert.Equal(new[] { 4100.0, 200, 300 }, new[] { beam.StartPoint.X, beam.StartPoint.Y, beam.StartPoint.Z });
            Assert.Equal(new[] { 4100.0, 200, 3300 }, new[] { beam.EndPoint.X, beam.EndPoint.Y, beam.EndPoint.Z });
        }

        [Fact]
        public void CheckModelOpen_TellsNoConnectionInvalidEmptyAndValid()
        {
            // Expected codes: 3 with no open session, 0 for a model opened with an empty name, 1
            // for a fresh model with no objects, and 2 once it holds an object.
            ModelSession.Close();
            Assert.Equal(3, TModel.CheckModelOpen());
            Open("");
            Assert.Equal(0, TModel.CheckModelOpen());
            Start();
            Assert.Equal(1, TModel.CheckModelOpen());
            AddBeam(V(0, 0, 0), V(0, 0, 3000), "HEB300");
            Assert.Equal(2, TModel.CheckModelOpen());
            // A fresh model holding only a contour plate also gives 2, so a contour plate counts
            // as content, not only a beam.
            Open();
            new Tekla.Structures.Model.ContourPlate().Insert();
            Assert.Equal(2, TModel.CheckModelOpen());
        }

        [Fact]
        public void BeamAdd_PlacesMemberOrReturnsZeroWithoutModel()
        {
            Start();
            int id = AddBeam(V(0, 0, 0), V(6000, 0, 0), "IPE400");
            TBeam beam = Get<TBeam>(id);
            Assert.Equal(new[] { "IPE400", "S235JR", "B1", "7" },
                         new[] { beam.Profile.ProfileString, beam.Material.MaterialString, beam.Name, beam.Class });

            // Beam.Add gives 0 instead of an ID both for a model opened with an empty name and
            // after the session is closed.
            Open("");
            Assert.Equal(0, AddBeam(V(0, 0, 0), V(6000, 0, 0), "IPE400"));
            ModelSession.Close();
            Assert.Equal(0, AddBeam(V(0, 0, 0), V(6000, 0, 0), "IPE400"));
        }

        // H 400, Sz 150, HS 400, HE 600 and Z eccentricity 10
        [Theory]
        [InlineData((int)Defs.tRigidPlateTypes.eRPT_Bottom, Position.RotationEnum.TOP, 60, 100)]
        [InlineData((int)Defs.tRigidPlateTypes.eRPT_Top, Position.RotationEnum.BELOW, -40, 0)]
        [InlineData((int)Defs.tRigidPlateTypes.eRPT_Side, Position.RotationEnum.TOP, 160, 0)]
        [InlineData(0, Position.RotationEnum.TOP, 10, 0)]
        public void BeamAdd_TaperedFormatSetsRotationAndOffsets(int nFormat, Position.RotationEnum rotation, double depthOffset, double startDz)
        {
            Start();
            // Format 0 leaves the depth offset equal to the Z eccentricity 10 and adds no start
            // offset. The tapered formats change the rotation and the depth offset, and only
            // eRPT_Bottom also moves the start Dz.
            TBeam beam = Get<TBeam>(AddBeam(V(0, 0, 0), V(6000, 0, 0), "IPE400", nFormat, 10));
            Assert.Equal(rotation, beam.Position.Rotation);
            Assert.Equal(depthOffset, beam.Position.DepthOffset);
            Assert.Equal(startDz, beam.StartPointOffset.Dz);
        }

        /// <summary>
        /// All the plate, bolt and web-plate values are fixed here, so the attribute expectations
        /// of both B2BMoment tests follow from them; only the member IDs vary.
        /// </summary>
        static Defs.t_B2BMoment B2BMomentData(int nParent, int nBeam)
        {
            return new Defs.t_B2BMoment
            {
                nParent_ID = nParent, nBeam_ID = nBeam, fEndPlatetp = 20, fEndPlatehp = 400, fEndPlatea1 = 20,
                fASM_EndPlateH = 250, fASM_EndPlateA = 50, fBoltDiameter = 20, nBoltRowNumber = 4, eASM_WebPlateShapeType = 1
            };
        }

        [Fact]
        public void B2BMomentAdd_JoinsBeamToDeeperParent()
        {
            Start();
            int nParent = AddBeam(V(0, 0, 0), V(0, 6000, 0), "IPE400");
            int nBeam = AddBeam(V(0, 3000, 0), V(5000, 3000, 0), "IPE300");
            Defs.t_B2BMoment B2BM = B2BMomentData(nParent, nBeam);

            Assert.True(B2BMoment.Add(ref B2BM, "S235", "70 70", "8.8", "S355"));

            // Single throws if the call inserts no component 27 or more than one.
            BaseComponent c = Components(27).Single();
            // 50 is half the difference between the 400 and 300 profile heights of parent and
            // beam.
            Assert.Equal(50, Get<TBeam>(nBeam).Position.DepthOffset);
            Assert.Equal(nParent, PrimaryID(c));
            Assert.Equal(new[] { nBeam }, SecondaryIDs((Connection)c));
            Assert.Equal(-120.0, Attr(c, "e2"));
            Assert.Equal(100.0, Attr(c, "epr2"));
            Assert.Equal(286.5, Attr(c, "hpl3"));
            Assert.Equal(2, Attr(c, "weld"));
            // The grades are converted: S235 becomes S235JRG2, S355 becomes S355J2G3, and bolt
            // grade 8.8 becomes the screwdin text 7991-8.8.
            Assert.Equal("S235JRG2", Attr(c, "mat"));
            Assert.Equal("S355J2G3", Attr(c, "mat4"));
            Assert.Equal("7991-8.8", Attr(c, "screwdin"));
        }

        [Fact]
        public void B2BMomentAdd_ShallowerParentAndFullHeightWebPlateKeepDefaults()
        {
            Start();
            int nParent = AddBeam(V(0, 0, 0), V(0, 6000, 0), "IPE300");
            int nBeam = AddBeam(V(0, 3000, 0), V(5000, 3000, 0), "IPE400", 0, 10);
            Defs.t_B2BMoment B2BM = B2BMomentData(nParent, nBeam);
            B2BM.bASM_WebPlateFullHeight = true;
            B2BM.eASM_WebPlateShapeType = 9;

            Assert.True(B2BMoment.Add(ref B2BM, "S235", "70 70", "8.8", "S355"));

            BaseComponent c = Components(27).Single();
            // With a shallower parent, the beam's depth offset stays at its own eccentricity 10
            // and hpl3 is not set. A full-height web plate of shape type 9 gives weld 1 instead of
            // 2.
            Assert.Equal(10, Get<TBeam>(nBeam).Position.DepthOffset);
            Assert.Null(Attr(c, "hpl3"));
            Assert.Equal(1, Attr(c, "weld"));
        }

        static Defs.t_PlateCon SlopedSplice(int nLowerHaunchType, out int nParent, out int nBeam)
        {
            Start();
            // Rise 6000 over a gross length of 10000: sin 0.6, cos 0.8
            nParent = AddBeam(V(0, 0, 0), V(8000, 0, 6000), "IPE400");
            // The beam runs back down from the apex, so parent and beam meet at (8000, 0, 6000)
            // with mirrored slopes.
            nBeam = AddBeam(V(8000, 0, 6000), V(16000, 0, 0), "IPE400");
            return new Defs.t_PlateCon
            {
                nParent_ID = nParent, nBeam_ID = nBeam, nLowerHaunchType = nLowerHaunchType, fEndPlatetp = 20, fEndPlatea1 = 30,
                fLowerHaunchLw = 500, fLowerHaunchhw = 300, fLowerHaunchtf = 15, fLowerHaunchtw = 10, fLowerHaunchbf = 150,
                fEndPlatebp = 200, fEndPlatew1 = 50, nBoltRowNumber = 4
            };
        }

        [Theory]
        [InlineData((int)Defs.tLowerHaunchTypes.eLHT_Sym, 0, 0, false)]
        [InlineData((int)Defs.tLowerHaunchTypes.eLHT_Asym, 10.0, 0, true)]
        [InlineData(2, 10.0, 15.0, true)]
        public void BeamSpliceAddRigidPlate_InlineGivesApexHaunch(int nType, object tpl2, object tpl3, bool bDist)
        {
            int nParent, nBeam;
            Defs.t_PlateCon RP = SlopedSplice(nType, out nParent, out nBeam);

            // The last argument true gives the inline form: one component 106, with the parent as
            // its primary.
            Assert.True(BeamSplice.AddRigidPlate(ref RP, "S235", "80", "8.8", true));

            BaseComponent c = Components(106).Single();
            Assert.Equal(nParent, PrimaryID(c));
            // e1 is the negated fEndPlatea1 of 30.
            Assert.Equal(-30.0, Attr(c, "e1"));
            // A symmetric haunch leaves tpl2 and tpl3 at int 0. An asymmetric one sets tpl2 to the
            // web thickness 10. Type 2 also sets tpl3 to the flange thickness 15.
            Assert.Equal(tpl2, Attr(c, "tpl2"));
            Assert.Equal(tpl3, Attr(c, "tpl3"));
            if (bDist)
            {
                // (Lw + tp) cos; h/2/cos + tp tan + hw + tf + tp tan(half) + tp/cos(half)
                Assert.Equal(416, (double)Attr(c, "bdist2"), 6);
                // Worked terms: 200 / 0.8 = 250 for half the 400 height, 20 × 0.75 = 15, hw 300
                // and tf 15. The half-angle terms use tan 1/3 and cos √0.9, which follow from sin
                // 0.6 and cos 0.8.
                Assert.Equal(250 + 15 + 300 + 15 + 20 / 3.0 + 20 / Math.Sqrt(0.9), (double)Attr(c, "bdist1"), 6);
            }
            else
            {
                // With a symmetric haunch, no bdist value is expected at all.
                Assert.Null(Attr(c, "bdist1"));
            }
        }

        [Fact]
        public void BeamSpliceAddRigidPlate_NotInlineGivesTwoRigidPlatesAndSwapsIDs()
        {
            int nParent, nBeam;
            Defs.t_PlateCon RP = SlopedSplice(2, out nParent, out nBeam);
            RP.nUpperHaunchType = 1;

            // The argument false inserts two component-40 plates, one for each way round. RP,
            // passed by ref, comes back with its parent and beam IDs swapped.
            Assert.True(BeamSplice.AddRigidPlate(ref RP, "S235", "80", "8.8", false));

            var plates = Components(40);
            Assert.Equal(2, plates.Count);
            Assert.Equal(new[] { nParent, nBeam }, new[] { PrimaryID(plates[0]), SecondaryIDs((Connection)plates[0])[0] });
            Assert.Equal(new[] { nBeam, nParent }, new[] { PrimaryID(plates[1]), SecondaryIDs((Connection)plates[1])[0] });
            Assert.Equal(new[] { nBeam, nParent }, new[] { RP.nParent_ID, RP.nBeam_ID });
        }

        // b 300, e2 40 and p2 100: more than two columns leave 300 - 2 (40 + (4/2 - 1) 100) = 20
        [Theory]
        [InlineData(4, 20.0)]
        [InlineData(2, 100.0)]
        public void BeamSpliceAddSpicePlate_HalvesRowsAndSetsDy(int nFlangeCols, double dy)
        {
            Start();
            int nParent = AddBeam(V(0, 0, 0), V(6000, 0, 0), "IPE400");
            int nBeam = AddBeam(V(6000, 0, 0), V(12000, 0, 0), "IPE400");
            Defs.t_SPCon SP_Web = new Defs.t_SPCon { nBoltRowNumber = 6, nBoltColNumber = 2, fBoltp1 = 70 };
            Defs.t_SPCon SP_Flange = new Defs.t_SPCon { nBoltRowNumber = 5, nBoltColNumber = nFlangeCols, fSplicePlateb = 300, fBolte2 = 40, fBoltp2 = 100 };

            // The beam ID is passed before the parent ID, yet the parent still becomes the
            // primary.
            Assert.True(BeamSplice.AddSpicePlate(ref SP_Web, ref SP_Flange, nBeam, nParent, "S235", "70", "8.8", "S355", "70", "10.9"));

            BaseComponent c = Components(77).Single();
            Assert.Equal(nParent, PrimaryID(c));
            // Web rows 6 halve to nb 3. Flange rows 5 halve by integer division to nb2 2, and the
            // flange columns halve to nw2. Flange bolt grade 10.9 becomes 6914-6917-6916-10.9.
            Assert.Equal(new object[] { 3, 2, "70", 2, nFlangeCols / 2, "6914-6917-6916-10.9" },
                         new[] { Attr(c, "nb"), Attr(c, "nw"), Attr(c, "lbd"), Attr(c, "nb2"), Attr(c, "nw2"), Attr(c, "screwdin2") });
            // With two columns, dy equals p2, 100. With four columns it is the 20 worked out above
            // the theory.
            Assert.Equal(dy, Attr(c, "dy"));
        }

        [Theory]
        [InlineData(true, (int)Defs.teWSPStiffenTypes.eWSPST_Top)]
        [InlineData(false, (int)Defs.teWSPStiffenTypes.eWSPST_NoStiff)]
        public void ColumnRigidPlateAdd_PutsBasePlateAtLowerEnd(bool bRibNeedStiff, int atab2)
        {
            Start();
            // The column is drawn downward, from Z 3000 to 0, so the base plate must follow the
            // lower end rather than the start point.
            int nColumn = AddBeam(V(100, 200, 3000), V(100, 200, 0), "HEB300");
            Defs.t_PlateCon RP = new Defs.t_PlateCon
            {
                nBeam_ID = nColumn, fEndPlatebp = 400, fEndPlatew1 = 50, fEndPlatew2 = 120, fEndPlatehp = 600, bRibNeedStiff = bRibNeedStiff
            };

            Assert.True(ColumnRigidPlate.Add(ref RP, "S235", "80 80", "8.8"));

            // ColumnRigidPlate inserts a Detail, component 1014, which is cast here so its
            // reference point can be read.
            Detail d = (Detail)Components(1014).Single();
            Assert.Equal(nColumn, PrimaryID(d));
            Assert.Equal(new[] { 100.0, 200, 0 }, new[] { d.GetReferencePoint().X, d.GetReferencePoint().Y, d.GetReferencePoint().Z });
            // The 70 160 70 spacing sums to 300, which is fEndPlatebp 400 minus twice fEndPlatew1
            // 50.
            Assert.Equal("70 160 70", Attr(d, "lwd"));
            Assert.Equal("7991-8.8", Attr(d, "screwdin"));
            Assert.Equal(2, Attr(d, "atab1"));
            // bRibNeedStiff picks atab2: eWSPST_Top when set, eWSPST_NoStiff otherwise.
            Assert.Equal(atab2, Attr(d, "atab2"));
            Assert.Equal(150.0, Attr(d, "bpl1"));
        }

        [Theory]
        [InlineData(1, 0, 4.0, 0.0, false)]
        [InlineData(3, 3, 2.0, 140.0, true)]
        public void GussetPlateAdd_Type20_SplicePlateBracing(int nPlateType, int atab1, double nb, double inner, bool bMiddle)
        {
            Start();
            int nColumn = AddBeam(V(0, 0, 0), V(0, 0, 4000), "HEB300");
            int nUpper = AddBeam(V(0, 0, 3000), V(3000, 0, 4000), "IPE200");
            int nMiddle = AddBeam(V(0, 0, 2000), V(3000, 0, 2000), "IPE200");
            int nLower = AddBeam(V(0, 0, 1000), V(3000, 0, 0), "IPE200");
            // The upper and lower braces meet the column at a slope and the middle one is level.
            // The middle brace takes part only with type 20; -1 leaves it out.
            Defs.t_GussetPlate GP = new Defs.t_GussetPlate
            {
                nParent_ID = nColumn, nBeamUpper_ID = nUpper, nBeamMiddle_ID = nMiddle, nBeamLower_ID = nLower,
                nUpperConnType = 20, nMiddleConnType = bMiddle ? 20 : -1, nLowerConnType = 20
            };
            // hp 300, E1 40, P1 70 and gap 10
            Defs.t_GP_Conn UP = new Defs.t_GP_Conn { nSP_PlateType = nPlateType, fSP_Platehp = 300, fE1 = 40, nBoltRowNumber = 4, fP1 = 70, fGap = 10 };
            Defs.t_GP_Conn MI = new Defs.t_GP_Conn { fBoltDiameter = 12, nBoltRowNumber = 4 };
            Defs.t_GP_Conn LO = new Defs.t_GP_Conn { fBoltDiameter = 16, nBoltRowNumber = 6 };

            Assert.True(GussetPlate.Add(ref GP, ref UP, ref MI, ref LO, "S235", "S235", "S235", "S235", "8.8", "8.8", "8.8", "S355", "S275", "S235"));

            BaseComponent c = Components(20).Single();
            Assert.Equal(nColumn, PrimaryID(c));
            Assert.Equal(bMiddle ? new[] { nUpper, nMiddle, nLower } : new[] { nUpper, nLower }, SecondaryIDs((Connection)c));
            // Plate type 3 sets atab1 3, halves the upper bolt rows from 4 to 2 and gives in 140.
            // Type 1 keeps 4 rows and gives in 0.
            Assert.Equal(new object[] { atab1, nb, inner, "S355J2G3" }, new[] { Attr(c, "atab1"), Attr(c, "nb"), Attr(c, "in"), Attr(c, "mat2") });
            // The lower member takes group 4 after a middle one, else group 3
            string lower = bMiddle ? "4" : "3";
            Assert.Equal(16.0, Attr(c, "diameter" + lower));
            // 6 / (4 / nb) gives 6 for nb 4 and 3 for nb 2, so the lower rows are expected to
            // halve whenever the upper ones do.
            Assert.Equal(6 / (4 / nb), Attr(c, "nb" + lower));
            Assert.Equal(bMiddle ? 12.0 : (object)null, Attr(c, bMiddle ? "diameter3" : "diameter4"));

            // With types 20 and 28 in one call, both components carry the gusset grade converted once
            GP.nLowerConnType = 28;
            Assert.True(GussetPlate.Add(ref GP, ref UP, ref MI, ref LO, "S235", "S235", "S235", "S235", "8.8", "8.8", "8.8", "S355", "S275", "S235"));
            // Components(20).Last() is the type-20 gusset from this second call; component 11 is
            // the type-28 one.
            Assert.Equal(new[] { "S235JRG2", "S235JRG2" }, new[] { Attr(Components(20).Last(), "mat"), Attr(Components(11).Single(), "mat") });
        }

        [Theory]
        [InlineData(0, 0, 3000, 4)]
        [InlineData(3000, 0, 0, 6)]
        [InlineData(3000, 3000, 0, null)]
        public void GussetPlateAdd_Type28_OrientsByColumnMember(double dx, double dy, double dz, object zsuunta)
        {
            Start();
            int nColumn = AddBeam(V(0, 0, 0), V(0, 0, 4000), "HEB300");
            // Only the upper member is set. Its direction gives zsuunta 4 when vertical, 6 when it
            // runs along X, and no value when it is diagonal in plan.
            int nUpper = AddBeam(V(0, 0, 1000), V(dx, dy, 1000 + dz), "HEB300");
            Defs.t_GussetPlate GP = new Defs.t_GussetPlate
            {
                nParent_ID = nColumn, nBeamUpper_ID = nUpper, nIsColumn = 1, fGPlateCuu = 55,
                nUpperConnType = 28, nMiddleConnType = -1, nLowerConnType = -1
            };
            Defs.t_GP_Conn UP = new Defs.t_GP_Conn { nBoltRowNumber = 4, fPlatew1 = 60 };
            Defs.t_GP_Conn MI = new Defs.t_GP_Conn(), LO = new Defs.t_GP_Conn();

            Assert.True(GussetPlate.Add(ref GP, ref UP, ref MI, ref LO, "S235", "S235", "S235", "S235", "8.8", "8.8", "8.8", "S355", "S275", "S235"));

            BaseComponent c = Components(11).Single();
            Assert.Equal(zsuunta, Attr(c, "zsuunta"));
            // er and adist1 are set after the standard file, so they are kept
            Assert.Equal(new object[] { 4, 60.0, 55.0, 20, 20 }, new[] { Attr(c, "nb"), Attr(c, "lwd"), Attr(c, "cdist3"), Attr(c, "er"), Attr(c, "adist1") });
        }

        [Fact]
        public void GussetPlateAdd_NoMemberInsertsNothing()
        {
            Start();
            int nColumn = AddBeam(V(0, 0, 0), V(0, 0, 4000), "HEB300");
            Defs.t_GussetPlate GP = new Defs.t_GussetPlate { nParent_ID = nColumn, nUpperConnType = -1, nMiddleConnType = -1, nLowerConnType = -1 };
            Defs.t_GP_Conn UP = new Defs.t_GP_Conn(), MI = new Defs.t_GP_Conn(), LO = new Defs.t_GP_Conn();

            // With every connection type at -1, Add returns false and the model still holds only
            // the column.
            Assert.False(GussetPlate.Add(ref GP, ref UP, ref MI, ref LO, "S235", "S235", "S235", "S235", "8.8", "8.8", "8.8", "S355", "S275", "S235"));
            Assert.Single(All());
        }
    }
}
