/*
 * Describes a way between dungeon segments and the common base of placed entities. A ConnectionT
 * holds a hit box, the segment it belongs to and the one it leads to. Entity keeps a position, a
 * turn and GL objects, which Draw renders once Init has tied the entity to a room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using static OpenGL.OpenGL;
using PABCSystem;
using static PABCSystem.PABCSystem;

using GData;

namespace REData
{
    public class ConnectionT
    {
        public short Z;
        public CFData.HitBoxT HB;
        public ushort w;
        public ConnectionT Next;
        public Segment Whose, ConTo;
        public object lbl;

        public double rot() { return HB.rot(); }
        /// <summary>
        /// A way counts as open while ConTo is null. AddToWait queues such a way on the owner's
        /// dungeon, so Whose must be set first.
        /// </summary>
        public bool Empty() { return !(ConTo is Segment); }
        public vec2f Senter() { return HB.Senter(); }
        public void AddToWait() { Whose.DangeonIn.RoomWait.Add(this); }

        public ConnectionT(short Z, vec2f p1, vec2f p2, Segment Whose, Segment ConTo)
        {
            this.Z = Z;
            HB = new CFData.HitBoxT(p1, p2);
            this.Whose = Whose;
            this.ConTo = ConTo;
            // Width is the hit box's width, rounded: 749.6 becomes 750.
            w = (ushort)Round(HB.w());
        }
        public ConnectionT(short Z, CFData.HitBoxT HB, Segment Whose = null, Segment ConTo = null)
        {
            this.Z = Z;
            this.HB = HB;
            this.Whose = Whose;
            this.ConTo = ConTo;
            w = (ushort)Round(HB.w());
        }
    }
    public abstract class Entity
    {
        public float X, Y, Z, dX, dY, dZ, rot;
        public Segment RoomIn;
        public Dangeon DangeonIn;

        public List<glObjectData.glObject> DrawObj;

        public abstract string ClassName();
        public abstract void Tick();

        public virtual void Draw()
        {
            glPushMatrix();
            glTranslatef(X, Y, Z);
            // rot is in radians around Z, so π/2 turns 90 degrees.
            glRotatef((float)(rot / Math.PI * 180.0), 0, 0, 1);
            // Iterates a copy, so a draw call may change DrawObj without breaking the loop.
            // DrawObj exists only after Init or a subclass sets it.
            foreach (var t in DrawObj.ToArray())
                t.Draw();
            glPopMatrix();
        }
        protected internal virtual void Init(Segment Room, float X, float Y, float Z, int DrawObjMinCount, double rot)
        {
            RoomIn = Room;
            DangeonIn = Room.DangeonIn;
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            this.DrawObj = new List<glObjectData.glObject>(DrawObjMinCount);
            this.rot = (float)rot;
        }
    }
}
