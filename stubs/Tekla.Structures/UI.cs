// Stand-in for the Tekla Structures Open API (Tekla.Structures.Model.UI), so that the library runs
// without Tekla Structures: points are picked on the console, and views only keep their settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
    public class Picker
    {
        /// <summary>
        /// Writes the prompt and reads one line "x y z" from standard input. At the end of input
        /// the pick is interrupted.
        /// </summary>
        public Point PickPoint(string prompt)
        {
            Console.WriteLine(prompt);
            string line = Console.ReadLine();
            if (line == null)
            {
                throw new ApplicationException("The pick was interrupted.");
            }
            string[] values = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return new Point(double.Parse(values[0], CultureInfo.InvariantCulture),
                             double.Parse(values[1], CultureInfo.InvariantCulture),
                             double.Parse(values[2], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// GetVisibleViews hands out copies of the model's views; Modify writes a copy's settings back.
    /// </summary>
    public class View
    {
        private View modelView;

        public double ViewDepthUp;
        public double ViewDepthDown;
        public AABB WorkArea = new AABB();

        public bool Modify()
        {
            CopySettings(this, modelView);
            return true;
        }

        internal View Copy()
        {
            View copy = new View { modelView = this };
            CopySettings(this, copy);
            return copy;
        }

        private static void CopySettings(View from, View to)
        {
            to.ViewDepthUp = from.ViewDepthUp;
            to.ViewDepthDown = from.ViewDepthDown;
            to.WorkArea = new AABB { MinPoint = new Point(from.WorkArea.MinPoint), MaxPoint = new Point(from.WorkArea.MaxPoint) };
        }
    }

    public class ModelViewEnumerator : ListEnumerator<View>
    {
        internal ModelViewEnumerator(List<View> views) : base(views)
        {
        }
    }

    public static class ViewHandler
    {
        /// <summary>
        /// Stand-in only: the box that the views were last zoomed to.
        /// </summary>
        public static AABB ZoomedBox;

        public static ModelViewEnumerator GetVisibleViews()
        {
            return new ModelViewEnumerator(ModelSession.Views.ConvertAll(view => view.Copy()));
        }

        public static bool ZoomToBoundingBox(AABB box)
        {
            ZoomedBox = box;
            return true;
        }
    }
}
