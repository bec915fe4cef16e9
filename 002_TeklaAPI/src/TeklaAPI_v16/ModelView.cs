/*
 * Resets the visible model views and zooms to a given box while a progress dialog is shown. Each
 * visible view's depth and work area are widened to very large values and saved. The min and max
 * points are then translated with the same input - csRefPoint + TeklaOrigo rule as Beam.Add, but
 * with no version check, so Model.SetCSRefPoint and Model.SetOrigo must have run first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;

namespace TeklaAPI_v16
{
    public class ModelView
    {
        public static Tekla.Structures.Model.Model Model;
        public static ProgressBarDlg ProgBarDlg;

        public static void Reset(ref TeklaAPI.Defs.t_Vector vMinPoint, ref TeklaAPI.Defs.t_Vector vMaxPoint)
        {            
	        ProgBarDlg = new ProgressBarDlg();  
            ProgBarDlg.Show();

            Model = new Tekla.Structures.Model.Model();

            ModelViewEnumerator ModelViews = ViewHandler.GetVisibleViews();
            // The maximum is the number of visible views, and SetProgressBar(1) is called once for
            // each view.
            ProgBarDlg.SetProgressBarMax(ModelViews.Count);
            Tekla.Structures.Model.UI.View CurrentView;
            while (ModelViews.MoveNext())
            {
                CurrentView = ModelViews.Current;
                CurrentView.ViewDepthUp = 1e+18;
                CurrentView.ViewDepthDown = 1e+17;
                CurrentView.WorkArea.MaxPoint = new Point(1e+18, 1e+18, 1e+18);
                CurrentView.WorkArea.MinPoint = new Point(-1e+18, -1e+18, -1e+18);
                // Modify applies the new depth and work area to the view.
                CurrentView.Modify();

                ProgBarDlg.SetProgressBar(1);
            }

            Tekla.Structures.Geometry3d.AABB _aabb = new Tekla.Structures.Geometry3d.AABB();
            _aabb.MaxPoint.X = vMaxPoint.x - (float)TeklaAPI.Model.csRefPoint.X + (float)TeklaAPI.Model.TeklaOrigo.X;
            _aabb.MaxPoint.Y = vMaxPoint.y - (float)TeklaAPI.Model.csRefPoint.Y + (float)TeklaAPI.Model.TeklaOrigo.Y;
            _aabb.MaxPoint.Z = vMaxPoint.z - (float)TeklaAPI.Model.csRefPoint.Z + (float)TeklaAPI.Model.TeklaOrigo.Z;
            _aabb.MinPoint.X = vMinPoint.x - (float)TeklaAPI.Model.csRefPoint.X + (float)TeklaAPI.Model.TeklaOrigo.X;
            _aabb.MinPoint.Y = vMinPoint.y - (float)TeklaAPI.Model.csRefPoint.Y + (float)TeklaAPI.Model.TeklaOrigo.Y;
            _aabb.MinPoint.Z = vMinPoint.z - (float)TeklaAPI.Model.csRefPoint.Z + (float)TeklaAPI.Model.TeklaOrigo.Z;
            // Both corners are translated by the same offset, so the box keeps its size and lands
            // in model coordinates.
            ViewHandler.ZoomToBoundingBox(_aabb);

            Model.CommitChanges();
	        
	        ProgBarDlg.Close();
        }
    }
}
