using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeklaAPI.Tests
{
    /// <summary>
    /// Shared by the three parts' tests: opens a stand-in model, places members through the part's
    /// own Beam.Add, and reads back what the library put into the model.
    /// </summary>
    static class TestModel
    {
        public static void Open(string name = "Test")
        {
            ModelSession.Open(name);
        }

        /// What the user types at the pick prompt
        public static void Type(string line)
        {
            Console.SetIn(new StringReader(line + "\n"));
        }

        public static Defs.t_Vector V(double x, double y, double z)
        {
            return new Defs.t_Vector { x = x, y = y, z = z };
        }

        /// A member through the part's Beam.Add: section height 400, Sz 150, tapered from 400 to 600.
        public static int AddBeam(Defs.t_Vector start, Defs.t_Vector end, string profile, int nTaperedFormat = 0, float fEccZ = 0)
        {
            float fEccY = 0, fRotate = 0, fHS = 400, fHE = 600, fSecH = 400, fSecSz = 150;
            return TeklaAPI.Beam.Add(ref start, ref end, ref fEccY, ref fEccZ, ref fRotate, profile, "S235JR", "B1", 7,
                                     nTaperedFormat, ref fHS, ref fHE, ref fSecH, ref fSecSz);
        }

        public static T Get<T>(int id) where T : ModelObject
        {
            return new Tekla.Structures.Model.Model().SelectModelObject(new Identifier(id)) as T;
        }

        public static List<ModelObject> All()
        {
            List<ModelObject> objects = new List<ModelObject>();
            ModelObjectEnumerator all = new Tekla.Structures.Model.Model().GetModelObjectSelector().GetAllObjects();
            while (all.MoveNext())
            {
                objects.Add(all.Current);
            }
            return objects;
        }

        /// The components in the model with this number, in the order they were inserted
        public static List<BaseComponent> Components(int number)
        {
            return All().OfType<BaseComponent>().Where(c => c.Number == number).ToList();
        }

        /// An attribute's value, boxed as it was set (int, double or string), or null
        public static object Attr(BaseComponent component, string name)
        {
            int i = 0;
            double d = 0;
            string s = null;
            if (component.GetAttribute(name, ref i)) return i;
            if (component.GetAttribute(name, ref d)) return d;
            if (component.GetAttribute(name, ref s)) return s;
            return null;
        }

        public static int PrimaryID(BaseComponent component)
        {
            return component.GetPrimaryObject().Identifier.ID;
        }

        public static int[] SecondaryIDs(Connection connection)
        {
            return connection.GetSecondaryObjects().Cast<ModelObject>().Select(o => o.Identifier.ID).ToArray();
        }
    }
}
