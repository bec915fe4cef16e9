/*
 * Holds the static coordinate state shared by Beam.Add and ModelView.Reset, and checks whether a
 * Tekla model is open. SetOrigo lets the user pick TeklaOrigo in the model, and SetCSRefPoint
 * records the caller's reference point. Both must be set before any point is translated by input -
 * csRefPoint + TeklaOrigo.
 */
using System;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model.UI;

namespace TeklaAPI
{
    public class Model
    {
        public static Point csRefPoint = null;
        public static Point TeklaOrigo = null;
        public static Boolean m_bTeklaOrigo = false;

        /// Set Tekla Origo point
        public static void SetOrigo()
        {
            Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();

            Picker picker = new Picker();

            // Waits for the user to pick a point in the model; the quoted text is the prompt shown
            // during the pick.
            TeklaOrigo = picker.PickPoint("Kérem adja meg a referencia pontot");
            
        }
        
        /// Set Currect ReferencePoint to TeklaOrigo
        public static void SetCSRefPoint(ref Defs.t_Vector Vector)
        {
            // Stores a new Point built from the vector's three values, replacing any earlier one.
            csRefPoint = new Point(Vector.x, Vector.y, Vector.z);
        }

        /// Check the model is open in TS?
        /// return 0: no model open
        ///        1: model open
        ///        2: model and prefab open
        public static int CheckModelOpen()
        {
            Tekla.Structures.Model.Model Model = new Tekla.Structures.Model.Model();

            int nResult = 1;
            if (Model != null)
            {
                // An empty model name counts as no open model and returns 0 at once.
                if (Model.GetInfo().ModelName == "")
                {
                    nResult = 0;
                    return nResult;
                }

                nResult = 1;
                Tekla.Structures.Model.ModelObjectSelector Selector = Model.GetModelObjectSelector();
                Tekla.Structures.Model.ModelObjectEnumerator ModelObjectEnumerator = Selector.GetAllObjects();
                // Stops at the first Beam or ContourPlate found and returns 2. If every object is
                // scanned without finding one, the result stays 1. Beam.Add tests only for 0.
                while (ModelObjectEnumerator.MoveNext())
                {
                    Tekla.Structures.Model.Beam beamPrim = ModelObjectEnumerator.Current as Tekla.Structures.Model.Beam;
                    if (beamPrim != null)
                    {
                        nResult = 2;
                        return nResult;
                    }

                    ContourPlate plate = ModelObjectEnumerator.Current as ContourPlate;
                    if (plate != null)
                    {
                        nResult = 2;
                        return nResult;
                    }                    
                }
            }

            return nResult;
        }
    }
}
