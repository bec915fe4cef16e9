// Stand-in for the Tekla Structures Open API (Tekla.Structures.Model components), so that the
// library runs without Tekla Structures. Components keep their attributes by name; there are no
// attribute files, so loading one puts every attribute back to its default (unset).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class BaseComponent : ModelObject
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();
        private ModelObject primaryObject;

        public int Number;
        public string Name = "";
        public AutoDirectionTypeEnum AutoDirectionType;
        public Vector UpVector;
        public PositionTypeEnum PositionType;

        public bool SetPrimaryObject(ModelObject modelObject)
        {
            primaryObject = modelObject;
            return true;
        }

        public ModelObject GetPrimaryObject()
        {
            return primaryObject;
        }

        /// <summary>
        /// The file gives every attribute its value, so those set before it are lost. The stand-in
        /// has no attribute files: every attribute goes back to its default (unset).
        /// </summary>
        public bool LoadAttributesFromFile(string fileName)
        {
            attributes.Clear();
            return true;
        }

        public void SetAttribute(string name, double value)
        {
            attributes[name] = value;
        }

        public void SetAttribute(string name, int value)
        {
            attributes[name] = value;
        }

        public void SetAttribute(string name, string value)
        {
            attributes[name] = value;
        }

        public bool GetAttribute(string name, ref double value)
        {
            return GetAttribute<double>(name, ref value);
        }

        public bool GetAttribute(string name, ref int value)
        {
            return GetAttribute<int>(name, ref value);
        }

        public bool GetAttribute(string name, ref string value)
        {
            return GetAttribute<string>(name, ref value);
        }

        private bool GetAttribute<T>(string name, ref T value)
        {
            object kept;
            if (!attributes.TryGetValue(name, out kept) || !(kept is T))
            {
                return false;
            }
            value = (T)kept;
            return true;
        }

        internal override bool CanInsert()
        {
            return base.CanInsert() && IsInModel(primaryObject);
        }

        /// <summary>
        /// Lists the number, the name and every attribute set, with strings quoted, in invariant
        /// culture; the Tekla Structures BaseComponent has no such text form.
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder(Number + " \"" + Name + "\":");
            foreach (KeyValuePair<string, object> attribute in attributes)
            {
                text.AppendFormat(CultureInfo.InvariantCulture, attribute.Value is string ? " {0}=\"{1}\"" : " {0}={1}", attribute.Key, attribute.Value);
            }
            return text.ToString();
        }
    }

    public class Connection : BaseComponent
    {
        private readonly ArrayList secondaryObjects = new ArrayList();

        public bool SetSecondaryObject(ModelObject modelObject)
        {
            secondaryObjects.Clear();
            secondaryObjects.Add(modelObject);
            return true;
        }

        public bool SetSecondaryObjects(ArrayList modelObjects)
        {
            secondaryObjects.Clear();
            secondaryObjects.AddRange(modelObjects);
            return true;
        }

        public ArrayList GetSecondaryObjects()
        {
            return secondaryObjects;
        }

        internal override bool CanInsert()
        {
            if (!base.CanInsert() || secondaryObjects.Count == 0)
            {
                return false;
            }
            foreach (object secondaryObject in secondaryObjects)
            {
                if (!IsInModel(secondaryObject as ModelObject))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Detail : BaseComponent
    {
        private Point referencePoint;

        public DetailTypeEnum DetailType;

        public bool SetReferencePoint(Point point)
        {
            referencePoint = point;
            return true;
        }

        public Point GetReferencePoint()
        {
            return referencePoint;
        }
    }
}
