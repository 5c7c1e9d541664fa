using System;

namespace WISEStudio
{
    /// <summary>
    /// The monitor map: objects in GObjects from slot 0 on, without gaps, and the look-ups the
    /// edit and view pages make on it (by name or MAC, by position, link ends).
    /// </summary>
    public class GScenario
    {
        /// <summary>The slot after the object AddGObject put last.</summary>
        public static int CurrObjIndx = 0;

        public GObject[] GObjects;

        /// <summary>Makes room for total objects (an empty map) and keeps the view origin in Obj.</summary>
        public void SetTotalObj(int total, int showX, int showY)
        {
            GObjects = new GObject[total];
            Obj.ShowX = showX;
            Obj.ShowY = showY;
        }

        /// <summary>
        /// Forgets what the last scan found about each object (signal, loss time), before a new
        /// scan; the objects, their places and links stay.
        /// </summary>
        public void Clear()
        {
            if (GObjects == null)
                return;
            for (int i = 0; i < GetTotalExistNode(); i++)
            {
                GObjects[i].Signal = -1;
                GObjects[i].LostTime = string.Empty;
            }
        }

        /// <summary>Puts obj in the first free slot and counts it in Obj.Total; a full map takes nothing.</summary>
        public void AddGObject(ref GObject obj)
        {
            CurrObjIndx = GetTotalExistNode();
            if (CurrObjIndx >= GObjects.Length)
                return;
            GObjects[CurrObjIndx++] = obj;
            Obj.Total++;
        }

        /// <summary>The number of objects, i.e. the first free slot.</summary>
        public int GetTotalExistNode()
        {
            int count = 0;
            while (count < GObjects.Length && GObjects[count] != null)
                count++;
            return count;
        }

        /// <summary>Whether an object has this MAC (type 0) or this name (type 1).</summary>
        public bool FindGObjectExistByMacOrName(string value, int type)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            for (int i = 0; i < GetTotalExistNode(); i++)
            {
                if ((type == 0 ? GObjects[i].MAC : GObjects[i].Name) == value)
                    return true;
            }
            return false;
        }

        public bool FindGObjectByName(string name, ref GObject obj)
        {
            for (int i = 0; i < GetTotalExistNode(); i++)
            {
                if (GObjects[i].Name == name)
                {
                    obj = GObjects[i];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The slot of the topmost (last drawn) object whose box holds (x, y), with the object in
        /// obj, or -1. NodesOnly passes over lines: a line's end is dropped on the object it joins.
        /// </summary>
        public int FindContainerObject(int x, int y, ref GObject obj, bool NodesOnly)
        {
            for (int i = GetTotalExistNode() - 1; i >= 0; i--)
            {
                GObject o = GObjects[i];
                if (NodesOnly && o.Model == "Line")
                    continue;
                if (x >= Math.Min(o.x1, o.x2) && x <= Math.Max(o.x1, o.x2) && y >= Math.Min(o.y1, o.y2) && y <= Math.Max(o.y1, o.y2))
                {
                    obj = o;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>X of the point where a line from obj to other leaves obj's box: the middle of the side facing other.</summary>
        public int FindGObjectPosX(GObject obj, GObject other)
        {
            int dx = (other.x1 + other.x2) / 2 - (obj.x1 + obj.x2) / 2;
            int dy = (other.y1 + other.y2) / 2 - (obj.y1 + obj.y2) / 2;
            if (Math.Abs(dx) > Math.Abs(dy))
                return dx > 0 ? obj.x2 : obj.x1;
            return (obj.x1 + obj.x2) / 2;
        }

        /// <summary>Y of the same point as FindGObjectPosX.</summary>
        public int FindGObjectPosY(GObject obj, GObject other)
        {
            int dx = (other.x1 + other.x2) / 2 - (obj.x1 + obj.x2) / 2;
            int dy = (other.y1 + other.y2) / 2 - (obj.y1 + obj.y2) / 2;
            if (Math.Abs(dx) > Math.Abs(dy))
                return (obj.y1 + obj.y2) / 2;
            return dy > 0 ? obj.y2 : obj.y1;
        }

        /// <summary>After the object called name moved: the ends of lines joined to it follow to its middle.</summary>
        public void AdjustLinkedTo(string name)
        {
            GObject target = null;
            if (!FindGObjectByName(name, ref target))
                return;
            for (int i = 0; i < GetTotalExistNode(); i++)
            {
                GObject line = GObjects[i];
                if (line.Model != "Line")
                    continue;
                if (line.Lnk1 == name)
                {
                    line.x1 = (target.x1 + target.x2) / 2;
                    line.y1 = (target.y1 + target.y2) / 2;
                }
                if (line.Lnk2 == name)
                {
                    line.x2 = (target.x1 + target.x2) / 2;
                    line.y2 = (target.y1 + target.y2) / 2;
                }
            }
        }

        /// <summary>Puts obj in the slot of the object with its name; false when there is none.</summary>
        public bool ChangeNodeData(GObject obj)
        {
            for (int i = 0; i < GetTotalExistNode(); i++)
            {
                if (GObjects[i].Name == obj.Name)
                {
                    GObjects[i] = obj;
                    return true;
                }
            }
            return false;
        }

        public static double distance(int x1, int y1, int x2, int y2)
        {
            return Math.Sqrt((double)(x2 - x1) * (x2 - x1) + (double)(y2 - y1) * (y2 - y1));
        }
    }
}
