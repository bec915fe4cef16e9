/*
 * Keeps static reference points for model placement and reports whether the connected model is
 * usable. SetOrigo has the user pick a point interactively and sets a flag, and SetCSRefPoint
 * stores a beam-group origin taken from a vector. CheckModelOpen classifies the model connection
 * into a numeric status code.
 */
using System;
using Tekla;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model.UI;
using static TeklaAPI.Defs;

namespace TeklaAPI
{
    public class TModel
    {
        /// <summary>
        /// Shared by all callers; it stays null until SetCSRefPoint runs.
        /// </summary>
        public static Point csRefPoint = null;
        /// <summary>
        /// Stays null until SetOrigo is called; m_bTeklaOrigo becomes true at the same time.
        /// </summary>
        public static Point TeklaOrigo = null;
        public static bool m_bTeklaOrigo;

        public static void SetOrigo()
        {
            Model TeklaModel = new Model();

            Picker TPicker = new Picker();
            // Blocks until the user picks a point in the model view; the flag is set only after
            // the pick returns.
            TeklaOrigo = TPicker.PickPoint("Kérem adja meg a referencia pontot");
            m_bTeklaOrigo = true;
        }
        public static void SetCSRefPoint(ref Defs.t_Vector Vector)
        {
            /**
            * Set Origin of Beam Group coordinate System 
           **/
            csRefPoint = new Point(Vector.x, Vector.y, Vector.z);
        }
        //Use this function to check if model is open
        //Return Value ( 0 : INVALID ), ( 1 : EMPTY_MODEL ), ( 2 : VALID_MODEL_OPEN ), ( 3 : NOT_CONNECTED )
        public static int CheckModelOpen()
        {
            Model tModel = new Model();

            int iRetValue = 0; //INVALID
            if (tModel != null)
            {
                // A false connection status is reported as 3, the same code used when GetInfo
                // fails.
                bool bIsModelAvailable = tModel.GetConnectionStatus();
                if (bIsModelAvailable == false) //TSDTDs not started or TSD model is closed
                {
                    return 3;
                }

                ModelInfo tModelInfo = null;
                // GetInfo failures raised as AggregateException are reported as 3 rather than
                // propagated.
                try
                {
                    tModelInfo = tModel.GetInfo();
                }
                catch (AggregateException)
                {
                    return 3;
                }
                if (tModelInfo != null)
                {
                    //Check if model is empty
                    if (tModelInfo.ModelName == String.Empty)
                    {
                        // An empty model name is treated as no model loaded.
                        iRetValue = 0; //INVALID
                        return iRetValue;
                    }
                    else
                    {
                        //Check if Model has some objects
                        iRetValue = 1; //EMPTY_MODEL

                        // Scans all model objects and returns 2 at the first Beam or ContourPlate
                        // found; if there is none, the status stays 1.
                        ModelObjectSelector tModelObjSelector = tModel.GetModelObjectSelector();
                        ModelObjectEnumerator tModelObjects = tModelObjSelector.GetAllObjects();
                        while (tModelObjects.MoveNext())
                        {
                            Tekla.Structures.Model.Beam B = tModelObjects.Current as Tekla.Structures.Model.Beam;
                            if (B != null)
                            {
                                iRetValue = 2; //VALID_MODEL_OPEN
                                return iRetValue;
                            }
                            ContourPlate CP = tModelObjects.Current as ContourPlate;
                            if (CP != null)
                            {
                                iRetValue = 2; //VALID_MODEL_OPEN
                                return iRetValue;
                            }
                        }
                    }
                }
            }
            return iRetValue;
        }
    }
}
