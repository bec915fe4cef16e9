// Stand-in for the Tekla Structures Open API (Tekla.Structures.Model), so that the library runs
// without Tekla Structures: one in-memory model at a time, opened and closed through ModelSession.
using System;
using System.Collections.Generic;
using System.IO;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    /// <summary>
    /// Stand-in only: opens a new, empty model by name (with one visible view) and closes it.
    /// </summary>
    public static class ModelSession
    {
        internal static string Name;
        internal static int LastID;
        internal static readonly SortedDictionary<int, ModelObject> Objects = new SortedDictionary<int, ModelObject>();
        internal static readonly List<UI.View> Views = new List<UI.View>();

        public static void Open(string name)
        {
            Close();
            Name = name;
            Views.Add(new UI.View());
        }

        public static void Close()
        {
            Name = null;
            LastID = 0;
            Objects.Clear();
            Views.Clear();
        }

        internal static bool IsOpen
        {
            get { return Name != null; }
        }

        /// <summary>
        /// Stand-in only: writes every object in the model with its ID and type, a part's profile
        /// and points, and a component's number, name and attributes.
        /// </summary>
        public static void Print(TextWriter writer)
        {
            writer.WriteLine("Model \"{0}\" holds:", Name);
            foreach (ModelObject modelObject in Objects.Values)
            {
                writer.WriteLine("  {0} {1} {2}", modelObject.Identifier.ID, modelObject.GetType().Name, modelObject);
            }
        }
    }

    /// <summary>
    /// A handle on the open model; every instance sees the same model.
    /// </summary>
    public class Model
    {
        public Model()
        {
        }

        public Model(bool connect)
        {
        }

        public bool GetConnectionStatus()
        {
            return ModelSession.IsOpen;
        }

        public ModelInfo GetInfo()
        {
            return new ModelInfo { ModelName = ModelSession.Name ?? "" };
        }

        public bool CommitChanges()
        {
            return ModelSession.IsOpen;
        }

        public ModelObject SelectModelObject(Identifier id)
        {
            ModelObject modelObject;
            ModelSession.Objects.TryGetValue(id.ID, out modelObject);
            return modelObject;
        }

        public ModelObjectSelector GetModelObjectSelector()
        {
            return new ModelObjectSelector();
        }
    }

    public class ModelInfo
    {
        public string ModelName;
    }

    public class ModelObjectSelector
    {
        public ModelObjectEnumerator GetAllObjects()
        {
            return new ModelObjectEnumerator(new List<ModelObject>(ModelSession.Objects.Values));
        }
    }

    public class ModelObjectEnumerator : ListEnumerator<ModelObject>
    {
        internal ModelObjectEnumerator(List<ModelObject> objects) : base(objects)
        {
        }
    }

    public abstract class ModelObject
    {
        public Identifier Identifier = new Identifier(0);

        /// <summary>
        /// Gives the object the model's next ID; false when no model is open.
        /// </summary>
        public bool Insert()
        {
            if (!CanInsert())
            {
                return false;
            }
            Identifier = new Identifier(++ModelSession.LastID);
            ModelSession.Objects[Identifier.ID] = this;
            return true;
        }

        /// <summary>
        /// The model holds the object itself, so its changes are kept; false when it is not in the
        /// model.
        /// </summary>
        public bool Modify()
        {
            return IsInModel(this);
        }

        public virtual bool GetReportProperty(string name, ref double value)
        {
            return false;
        }

        internal virtual bool CanInsert()
        {
            return ModelSession.IsOpen;
        }

        internal static bool IsInModel(ModelObject modelObject)
        {
            ModelObject kept;
            return modelObject != null && ModelSession.Objects.TryGetValue(modelObject.Identifier.ID, out kept) && kept == modelObject;
        }
    }

    public class Profile
    {
        public string ProfileString = "";
    }

    public class Material
    {
        public string MaterialString = "";
    }

    public class Offset
    {
        public double Dz;
    }

    public class Position
    {
        public enum RotationEnum
        {
            TOP,
            BELOW
        }

        public enum PlaneEnum
        {
            MIDDLE
        }

        public enum DepthEnum
        {
            MIDDLE
        }

        public RotationEnum Rotation;
        public double RotationOffset;
        public PlaneEnum Plane;
        public double PlaneOffset;
        public DepthEnum Depth;
        public double DepthOffset;
    }

    public abstract class Part : ModelObject
    {
        public Profile Profile = new Profile();
        public Material Material = new Material();
        public Position Position = new Position();
        public string Name = "";
        public string Class = "";
    }

    public class Beam : Part
    {
        // Height, flange thickness, first rounding radius and Y eccentricity of each profile.
        private static readonly string[] ProfileProperties = { "PROFILE.HEIGHT", "PROFILE.FLANGE_THICKNESS", "PROFILE.ROUNDING_RADIUS_1", "PROFILE.ECCENTRICITY_Y" };
        private static readonly Dictionary<string, double[]> Catalogue = new Dictionary<string, double[]>
        {
            { "IPE200", new[] { 200, 8.5, 12, 0 } },
            { "IPE300", new[] { 300, 10.7, 15, 0 } },
            { "IPE400", new[] { 400, 13.5, 21, 0 } },
            { "HEA300", new[] { 290, 14.0, 27, 0 } },
            { "HEB300", new[] { 300, 19.0, 27, 0 } },
        };

        public Point StartPoint;
        public Point EndPoint;
        public Offset StartPointOffset = new Offset();
        public Offset EndPointOffset = new Offset();

        public Beam(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public override string ToString()
        {
            return Profile.ProfileString + " " + StartPoint + " - " + EndPoint;
        }

        /// <summary>
        /// The end points, the gross length between them, and the profile's dimensions from the
        /// catalogue; false, with value unchanged, for anything else.
        /// </summary>
        public override bool GetReportProperty(string name, ref double value)
        {
            double[] dimensions;
            int index = Array.IndexOf(ProfileProperties, name);
            switch (name)
            {
                case "START_X": value = StartPoint.X; return true;
                case "START_Y": value = StartPoint.Y; return true;
                case "START_Z": value = StartPoint.Z; return true;
                case "END_X": value = EndPoint.X; return true;
                case "END_Y": value = EndPoint.Y; return true;
                case "END_Z": value = EndPoint.Z; return true;
                case "LENGTH_GROSS":
                    double dx = EndPoint.X - StartPoint.X, dy = EndPoint.Y - StartPoint.Y, dz = EndPoint.Z - StartPoint.Z;
                    value = Math.Sqrt(dx * dx + dy * dy + dz * dz);
                    return true;
            }
            if (index < 0 || !Catalogue.TryGetValue(Profile.ProfileString, out dimensions))
            {
                return false;
            }
            value = dimensions[index];
            return true;
        }
    }

    public class Chamfer
    {
    }

    public class ContourPoint : Point
    {
        public ContourPoint(Point point, Chamfer chamfer) : base(point)
        {
        }
    }

    public class Contour
    {
        public List<ContourPoint> ContourPoints = new List<ContourPoint>();
    }

    public class ContourPlate : Part
    {
        public Contour Contour = new Contour();

        public bool AddContourPoint(ContourPoint contourPoint)
        {
            Contour.ContourPoints.Add(contourPoint);
            return true;
        }

        public override string ToString()
        {
            return Profile.ProfileString + " " + Material.MaterialString + " " + string.Join(" ", Contour.ContourPoints);
        }
    }
}
