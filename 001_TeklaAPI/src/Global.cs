using Tekla.Structures.Model;

namespace TeklaAPI
{
    public partial class Global
    {
        /// <summary>
        /// Gives the part's orientation: its axis direction, end point minus start point. A
        /// vertical column gives x 0 and a horizontal one y 0.
        /// </summary>
        public static void GetOp(ModelObject part, ref double x, ref double y, ref double z)
        {
            double dStartX = 0, dStartY = 0, dStartZ = 0;
            double dEndX = 0, dEndY = 0, dEndZ = 0;

            part.GetReportProperty("START_X", ref dStartX);
            part.GetReportProperty("START_Y", ref dStartY);
            part.GetReportProperty("START_Z", ref dStartZ);
            part.GetReportProperty("END_X", ref dEndX);
            part.GetReportProperty("END_Y", ref dEndY);
            part.GetReportProperty("END_Z", ref dEndZ);

            x = dEndX - dStartX;
            y = dEndY - dStartY;
            z = dEndZ - dStartZ;
        }
    }
}
