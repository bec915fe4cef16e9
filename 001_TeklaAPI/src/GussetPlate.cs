/*
 * Builds a gusset-plate bracing joint in the open model. Up to three bracing members (upper,
 * middle, lower) are attached to one parent part through a component connection, with attributes
 * taken from the GP record and the per-member connection records. Add first collects the members
 * that are present and picks one of them as the main splice member; its record and material drive
 * the base attributes, and the others fill bolt groups 3 and 4. Connection type 20 inserts
 * component 20 and type 28 inserts component 11. If both types occur, both are inserted against
 * the same parts. Changes are committed once at the end.
 */
using Tekla;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model.UI;
using static TeklaAPI.Defs;

namespace TeklaAPI
{
    /// <summary>
    /// Holds only the static Add routine; each call opens its own Model handle.
    /// </summary>
    public class GussetPlate
    {
        /// <summary>
        /// A connection type of -1 marks a member as absent. Returns the Insert result of the last
        /// connection built. If no member has type 20 or 28, it returns false and inserts nothing,
        /// but CommitChanges still runs.
        /// </summary>
        public static bool Add(ref t_GussetPlate GP, ref t_GP_Conn UP, ref t_GP_Conn MI, ref t_GP_Conn LO, string strMaterialGP, string strMatUpper, string strMatMiddle, string strMatLower, string strMatBoltUpper, string strMatBoltMiddle, string strMatBoltLower, string strSP_MatUpper, string strSP_MatMiddle, string strSP_MatLower)
        {
            bool bSuccess = false;

            Model tmodel = new Model();
            // Set to 1 when the upper member is the main splice member. nNrMIDSP does the same for
            // the middle member, and together they decide which later members are demoted to bolt
            // groups 3 and 4.
            int nNrSP = 0;
            int nNrMIDSP = 0;

            // Record of the main splice member; it starts as UP and is replaced below by the first
            // present member in upper, middle, lower order.
            t_GP_Conn tGP_Conn = UP;

            // Fallback splice material, kept only when no member is present.
            string strSP_Material = "S235JRG2";

            // Secondary parts of the connection, in upper, middle, lower order; every present
            // member is added, not only the main one.
            System.Collections.ArrayList oParts = new System.Collections.ArrayList();
            // Incremented only when a member is chosen as main, so it is 1 when at least one
            // member is present and 0 otherwise; the column branch of type 28 reads it.
            int nSecondaryObjsNr = 0;

            // Primary object: UP if exists other: MI or LO

            if (GP.nUpperConnType != -1)
            {
                oParts.Add(tmodel.SelectModelObject(new Identifier(GP.nBeamUpper_ID)));

                tGP_Conn = UP;

                // ConvertMaterial rewrites the material name in place before it becomes the splice
                // material.
                Global.ConvertMaterial(ref strSP_MatUpper);
                strSP_Material = strSP_MatUpper;
                nNrSP = 1;
                nSecondaryObjsNr++;
            }

            if (GP.nMiddleConnType != -1)
            {
                oParts.Add(tmodel.SelectModelObject(new Identifier(GP.nBeamMiddle_ID)));

                // The middle member becomes main only when the upper one is absent; otherwise it
                // is only added as a secondary part.
                if (nNrSP != 1)
                {
                    tGP_Conn = MI;

                    Global.ConvertMaterial(ref strSP_MatMiddle);
                    strSP_Material = strSP_MatMiddle;

                    nNrMIDSP = 1;
                    nSecondaryObjsNr++;
                }
            }

            if (GP.nLowerConnType != -1)
            {
                oParts.Add(tmodel.SelectModelObject(new Identifier(GP.nBeamLower_ID)));

                // The lower member becomes main only when neither the upper nor the middle one was
                // chosen.
                if (nNrSP != 1 && nNrMIDSP != 1)
                {
                    tGP_Conn = LO;
                    Global.ConvertMaterial(ref strSP_MatLower);
                    strSP_Material = strSP_MatLower;

                    nSecondaryObjsNr++;
                }
            }

            Global.ConvertMaterial(ref strMaterialGP);

            // Any member with type 20 triggers one shared connection for all collected members,
            // not one connection per member.
            if ((20 == GP.nUpperConnType) || (20 == GP.nMiddleConnType) || (20 == GP.nLowerConnType))
            {
                // The parent part identified by nParent_ID is the primary object, and the bracing
                // members are the secondaries.
                ModelObject oPrimary = tmodel.SelectModelObject(new Identifier(GP.nParent_ID));
                Connection oConnection = new Connection();

                oConnection.SetPrimaryObject(oPrimary);
                oConnection.SetSecondaryObjects(oParts);
                oConnection.PositionType = PositionTypeEnum.SKEWED_LEFT;
                oConnection.AutoDirectionType = AutoDirectionTypeEnum.AUTO_DIRECTION_UP_AND_TO_LEFT_OR_DOWN_AND_TO_RIGHT;

                oConnection.Number = 20;
                oConnection.Name = "Splice plate bracing";
                // Standard attributes are loaded first, so the SetAttribute calls below override
                // only the listed values.
                oConnection.LoadAttributesFromFile("standard");

                // cdist1 to cdist3 take the corner distances in upper-to-lower order; the type 28
                // branch maps them in reverse.
                oConnection.SetAttribute("cdist1", GP.fGPlateCuu);
                oConnection.SetAttribute("cdist2", GP.fGPlateCul);
                oConnection.SetAttribute("cdist3", GP.fGPlateCll);
                oConnection.SetAttribute("mat", strMaterialGP);
                oConnection.SetAttribute("er", 20.0);
                oConnection.SetAttribute("adist1", 20.0);
                oConnection.SetAttribute("tpl1", GP.fGPlateTgp);
                // Divides the bolt row count. Plate types 3 and 4 set it to 2 (closed), and types
                // 1 and 2 keep 1 (open). Any other type keeps 1 and sets no atab1.
                float fRowDivisor = 1f;
                if (tGP_Conn.nSP_PlateType == 1 || tGP_Conn.nSP_PlateType == 2)
                {
                    oConnection.SetAttribute("atab1", 0); //OPEN
                    fRowDivisor = 1f;
                }
                if (tGP_Conn.nSP_PlateType == 3 || tGP_Conn.nSP_PlateType == 4)
                {
                    oConnection.SetAttribute("atab1", 3); //CLOSE
                    fRowDivisor = 2f;
                }

                oConnection.SetAttribute("tpl2", tGP_Conn.fSP_Platetp);
                oConnection.SetAttribute("hpl2", tGP_Conn.fSP_Platehp);
                oConnection.SetAttribute("bpl2", tGP_Conn.fSP_Platebp);
                oConnection.SetAttribute("mat2", strSP_Material);

                oConnection.SetAttribute("tpl5", tGP_Conn.fPlatetp);
                oConnection.SetAttribute("bpl10", tGP_Conn.fPlatebp);
                // Inner distance left on the splice plate after both end distances, the bolt pitch
                // span and the gap. For example, hp 200, E1 40, 4 rows with divisor 2, P1 70 and
                // gap 10 give 200 - 80 - 1*70 - 10 = 40.
                double dInnerDist = (tGP_Conn.fSP_Platehp - 2 * tGP_Conn.fE1 - (tGP_Conn.nBoltRowNumber / fRowDivisor - 1) * tGP_Conn.fP1 - tGP_Conn.fGap);
                oConnection.SetAttribute("in", dInnerDist);
                oConnection.SetAttribute("mat4", strSP_Material);
                oConnection.SetAttribute("tpl3", 0);
                // Plate types 1 and 4 set cut1 to 0 and types 2 and 3 set it to 1; other types
                // leave the loaded value.
                if (tGP_Conn.nSP_PlateType == 1 || tGP_Conn.nSP_PlateType == 4)
                {
                    oConnection.SetAttribute("cut1", 0);
                }
                if (tGP_Conn.nSP_PlateType == 2 || tGP_Conn.nSP_PlateType == 3)
                {
                    oConnection.SetAttribute("cut1", 1);
                }

                oConnection.SetAttribute("diameter", tGP_Conn.fBoltDiameter);
                oConnection.SetAttribute("nw", tGP_Conn.nBoltColNumber);
                oConnection.SetAttribute("lwd", tGP_Conn.fPlatew2);
                // This is division by a float, so an odd row count with divisor 2 passes a
                // fractional value; for example, 5 rows gives 2.5.
                oConnection.SetAttribute("nb", tGP_Conn.nBoltRowNumber / fRowDivisor);
                oConnection.SetAttribute("rb1", tGP_Conn.fE1);
                oConnection.SetAttribute("lba", tGP_Conn.fE1);
                oConnection.SetAttribute("adist2", tGP_Conn.fGap);

                oConnection.SetAttribute("w1_size", GP.fGPlateAw);
                oConnection.SetAttribute("w1_around", 1);
                oConnection.SetAttribute("w1_type", 10);

                oConnection.SetAttribute("w2_size", tGP_Conn.fWeldAww);
                oConnection.SetAttribute("w2_type", 10);

                // The middle member fills bolt group 3 only when the upper member is main. When
                // the middle member is itself main, its data is already in the base attributes.
                if (GP.nMiddleConnType == 20 && nNrSP == 1)
                {
                    oConnection.SetAttribute("diameter3", MI.fBoltDiameter);
                    oConnection.SetAttribute("nw3", MI.nBoltColNumber);
                    oConnection.SetAttribute("lwd3", MI.fPlatew2);
                    oConnection.SetAttribute("nb3", MI.nBoltRowNumber / fRowDivisor);
                    oConnection.SetAttribute("rb3", MI.fE1);
                    oConnection.SetAttribute("lba3", MI.fE1);
                }
                // The lower member goes into group 3 when there is no middle member and into group
                // 4 when there is one. It is skipped here when it is itself the main member.
                if (GP.nLowerConnType == 20)
                {
                    if (nNrSP == 1 || nNrMIDSP == 1)
                    {
                        if (GP.nMiddleConnType == -1)
                        {
                            oConnection.SetAttribute("diameter3", LO.fBoltDiameter);
                            oConnection.SetAttribute("nw3", LO.nBoltColNumber);
                            oConnection.SetAttribute("lwd3", LO.fPlatew2);
                            oConnection.SetAttribute("nb3", LO.nBoltRowNumber / fRowDivisor);
                            oConnection.SetAttribute("rb3", LO.fE1);
                            oConnection.SetAttribute("lba3", LO.fE1);
                        }
                        else
                        {
                            oConnection.SetAttribute("diameter4", LO.fBoltDiameter);
                            oConnection.SetAttribute("nw4", LO.nBoltColNumber);
                            oConnection.SetAttribute("lwd4", LO.fPlatew2);
                            oConnection.SetAttribute("nb4", LO.nBoltRowNumber / fRowDivisor);
                            oConnection.SetAttribute("rb4", LO.fE1);
                            oConnection.SetAttribute("lba4", LO.fE1);
                        }
                    }
                }
                // Insert places the component in the model; its result is returned unless the type
                // 28 branch overwrites it.
                bSuccess = oConnection.Insert();
            }
            // Uses the same parts and main member as the type 20 branch, but component 11 with its
            // own attribute names. No plate type or row divisor applies here.
            if ((28 == GP.nUpperConnType) || (28 == GP.nMiddleConnType) || (28 == GP.nLowerConnType))
            {
                ModelObject oPrimary = tmodel.SelectModelObject(new Identifier(GP.nParent_ID));
                Connection oConnection = new Connection();

                oConnection.SetPrimaryObject(oPrimary);
                oConnection.SetSecondaryObjects(oParts);
                oConnection.PositionType = PositionTypeEnum.SKEWED_LEFT;
                oConnection.AutoDirectionType = AutoDirectionTypeEnum.AUTO_DIRECTION_UP_AND_TO_LEFT_OR_DOWN_AND_TO_RIGHT;

                oConnection.Number = 11; //For GP
                oConnection.Name = "Splice plate angle bracing";
                oConnection.LoadAttributesFromFile("standard");
                oConnection.SetAttribute("er", 20);
                oConnection.SetAttribute("adist1", 20);



                // Column orientation is set only when GP.nIsColumn is 1 and a main member exists.
                // Global.GetOp fills the direction components from the first collected part.
                if (GP.nIsColumn == 1 && nSecondaryObjsNr == 1)
                {
                    double dDirX = 0, dDirY = 0, dDirZ = 0;
                    ModelObject moPart = oParts[0] as ModelObject;
                    // Its a column connection
                    // Get part orientation value
                    Global.GetOp(moPart, ref dDirX, ref dDirY, ref dDirZ);

                    // An exact zero X component picks value 4; otherwise an exact zero Y component
                    // picks 6. If neither is zero, zsuunta keeps its loaded value.
                    if (dDirX == 0) // Column vertical?
                    {
                        oConnection.SetAttribute("zsuunta", 4); // WebDown
                    }
                    else
                        if (dDirY == 0) //Column horizontal?
                        {
                            oConnection.SetAttribute("zsuunta", 6); // NegativeX
                        }
                }

                // The mapping is reversed from the type 20 branch: the upper-upper value goes to
                // cdist3 and the lower-lower value goes to cdist1.
                oConnection.SetAttribute("cdist3", GP.fGPlateCuu);
                oConnection.SetAttribute("cdist2", GP.fGPlateCul);
                oConnection.SetAttribute("cdist1", GP.fGPlateCll);
                oConnection.SetAttribute("mat", strMaterialGP);

                oConnection.SetAttribute("tpl2", GP.fGPlateTgp);

                // Main member bolt group. Unlike type 20, it uses fPlatew1 and the full row count,
                // and passes pitch P1 directly as lbd.
                oConnection.SetAttribute("diameter", tGP_Conn.fBoltDiameter);
                oConnection.SetAttribute("nw", tGP_Conn.nBoltColNumber);
                oConnection.SetAttribute("lwd", tGP_Conn.fPlatew1);
                oConnection.SetAttribute("nb", tGP_Conn.nBoltRowNumber);
                oConnection.SetAttribute("rb1", tGP_Conn.fE1);
                oConnection.SetAttribute("bj2", tGP_Conn.fE1);
                oConnection.SetAttribute("lbd", tGP_Conn.fP1);

                oConnection.SetAttribute("w1_size", GP.fGPlateAw);
                oConnection.SetAttribute("w1_around", 1);
                oConnection.SetAttribute("w1_type", 10);

                if (GP.nMiddleConnType == 28 && nNrSP == 1)
                {
                    oConnection.SetAttribute("diameter3", MI.fBoltDiameter);
                    oConnection.SetAttribute("nw3", MI.nBoltColNumber);
                    oConnection.SetAttribute("lwd3", MI.fPlatew2);
                    oConnection.SetAttribute("nb3", MI.nBoltRowNumber);
                    oConnection.SetAttribute("rb31", MI.fE1);
                    // Extra groups get the total bolt span instead of the pitch; for example, P1
                    // 60 with 3 rows gives 60 * 2 = 120.
                    oConnection.SetAttribute("lbd3", MI.fP1 * (MI.nBoltRowNumber - 1));
                    oConnection.SetAttribute("lba3", MI.fE1);
                }
                // Routing of the lower member mirrors the type 20 branch: group 3 without a middle
                // member, group 4 with one.
                if (GP.nLowerConnType == 28)
                {
                    if (nNrSP == 1 || nNrMIDSP == 1)
                    {
                        if (GP.nMiddleConnType == -1)
                        {
                            oConnection.SetAttribute("diameter3", LO.fBoltDiameter);
                            oConnection.SetAttribute("nw3", LO.nBoltColNumber);
                            oConnection.SetAttribute("lwd3", LO.fPlatew2);
                            oConnection.SetAttribute("nb3", LO.nBoltRowNumber);
                            oConnection.SetAttribute("rb31", LO.fE1);
                            oConnection.SetAttribute("lbd3", LO.fP1 * (LO.nBoltRowNumber - 1));
                            oConnection.SetAttribute("lba3", LO.fE1);
                        }
                        else
                        {
                            oConnection.SetAttribute("diameter4", LO.fBoltDiameter);
                            oConnection.SetAttribute("nw4", LO.nBoltColNumber);
                            oConnection.SetAttribute("lwd4", LO.fPlatew2);
                            oConnection.SetAttribute("nb4", LO.nBoltRowNumber);
                            oConnection.SetAttribute("rb41", LO.fE1);
                            oConnection.SetAttribute("lbd4", LO.fP1 * (LO.nBoltRowNumber - 1));
                            oConnection.SetAttribute("lba4", LO.fE1);
                        }
                    }
                }
                bSuccess = oConnection.Insert();
            }
            // Commits all inserted connections to the model in one step; it runs even when nothing
            // was inserted.
            tmodel.CommitChanges();

            return bSuccess;
        }
    }
}
