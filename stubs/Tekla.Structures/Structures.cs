// Stand-in for the Tekla Structures Open API (Tekla.Structures), so that the library runs
// without Tekla Structures.
using System.Collections.Generic;

namespace Tekla.Structures
{
    /// <summary>
    /// Steps through the objects or views that were there when the enumerator was made.
    /// </summary>
    public abstract class ListEnumerator<T>
    {
        private readonly List<T> items;
        private int index = -1;

        internal ListEnumerator(List<T> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T Current
        {
            get { return items[index]; }
        }

        public bool MoveNext()
        {
            return ++index < items.Count;
        }
    }

    public class Identifier
    {
        public int ID;

        public Identifier(int id)
        {
            ID = id;
        }
    }

    public enum AutoDirectionTypeEnum
    {
        AUTODIR_BASIC,
        AUTODIR_PRIMARY_X,
        AUTODIR_DETAIL,
        AUTODIR_SPLICE,
        AUTO_DIRECTION_UP_AND_TO_LEFT_OR_DOWN_AND_TO_RIGHT
    }

    public enum PositionTypeEnum
    {
        GUSSET_PLANE,
        MIDDLE_PLANE,
        SKEWED_LEFT
    }

    public enum DetailTypeEnum
    {
        END
    }
}
