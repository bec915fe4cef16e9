/*
 * Keeps process-wide reference points and reports the state of the open Tekla model. SetOrigo asks
 * the user to pick a point and flags that it has been set. SetCSRefPoint stores a point supplied
 * by the caller. CheckModelOpen returns a number telling whether a model is open and whether it
 * already holds beams or contour plates.
 */
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace TeklaAPI
{
    public class Model
    {   
        /// <summary>
        /// These fields are static, so every caller shares the same values, and they stay null
        /// until set.
        /// </summary>
        public static Point csRefPoint = null;
        public static Point TeklaOrigo = null;

        /// <summary>
        /// Only SetOrigo sets this flag, and nothing here sets it back to false.
        /// </summary>
        public static bool m_bTeklaOrigo = false;



        public static void SetOrigo()
        {
            
            Tekla.Structures.Model.Model oModel = new Tekla.Structures.Model.Model();
            Picker oPicker = new Picker();
            
            TeklaOrigo = oPicker.PickPoint("Kérem adja meg a referencia pontot");
            m_bTeklaOrigo = true;

        }

        public static void SetCSRefPoint(ref Defs.t_Vector Vector)
        {
        
           // The fields are copied into a new Point, so later changes to the caller's struct do
           // not reach csRefPoint.
           csRefPoint = new Point(Vector.x, Vector.y, Vector.z);
        }

        /// <summary>
        /// Returns 0 when the model name is empty and 2 as soon as any Beam or ContourPlate is
        /// found. It returns 1 for a named model holding neither.
        /// </summary>
        public static int CheckModelOpen()
        {
            Tekla.Structures.Model.Model oModel = new Tekla.Structures.Model.Model();
            

            int nResult = 1;

            if ( oModel != null )
            {
                if (oModel.GetInfo().ModelName == "")
                {
                    nResult = 0;
                    return nResult;
                }
                else
                {
                    nResult = 1;
                    ModelObjectSelector oMSelector = oModel.GetModelObjectSelector();
                    ModelObjectEnumerator oMEnumerator = oMSelector.GetAllObjects();
                    // The loop stops at the first matching object, so only a model without beams
                    // or contour plates is walked to the end.
                    while (oMEnumerator.MoveNext())
                    {
                        Tekla.Structures.Model.Beam oBeam = oMEnumerator.Current as Tekla.Structures.Model.Beam;
                        if (oBeam != null)
                        {
                            nResult = 2;
                            return nResult;
                        }
                        else
                        {
                            Tekla.Structures.Model.ContourPlate oCPlate = oMEnumerator.Current as Tekla.Structures.Model.ContourPlate;
                            if (oCPlate != null)
                            {
                                nResult = 2;
                                return nResult;
                                
                            }

                        }
                    }
                }
            }

            return nResult;
        }
    } 
}
