/*
 * Defines one fixed-shape segment: a passage 1500 wide running from y = 750 to y = -6750 in local
 * units. It is flat at height 0 for its first 1500, then a ramp rises 1500 over the next 4500,
 * then it is flat at 1500. The static constructor builds the unrotated geometry once for the type:
 * edge hitboxes, wall polygons and three floor quads. The public constructor picks a random
 * rotation, rotates the hitboxes by it, registers two connections and the draw objects, and builds
 * the surface matrices. GetFloor undoes that rotation on the camera position to find which part
 * the camera stands on.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using glObjectData;
using GData;
using PABCSystem;
using CFData;
using REData;
using TCData;
using static PABCSystem.PABCSystem;
using static CFData_implementation______.CFData_implementation______;

namespace RData
{
  public sealed class EntranceT1 : Segment
  {
    /// <summary>
    /// Outline edges in local units: the side walls at x = -750 and x = 750, and the end edges at y
    /// = 750 and y = -6750, which the public constructor turns into connections.
    /// </summary>
    static HitBoxT W_Lhb;
    static HitBoxT W_Rhb;
    static HitBoxT E_Uhb;
    static HitBoxT E_Dhb;
    
    /// <summary>
    /// OutlineHB holds the four edges in the order left, right, up, down; StMapHB wraps it, and
    /// each instance takes its own list from it with ToList.
    /// </summary>
    static HitBoxT[] OutlineHB;
    static List<HitBoxT> StMapHB;
    
    /// <summary>
    /// Six-vertex side wall outlines, one at each x; the bottom runs 750 below the floor and the
    /// top stays at 1500.
    /// </summary>
    static Tvec3d[] W_Lpts;
    static Tvec3d[] W_Rpts;
    
    /// <summary>
    /// Floor pieces: F_1 is flat at z = 0, F_2 is the ramp from z = 0 to z = 1500, and F_3 is flat
    /// at z = 1500.
    /// </summary>
    static Tvec3d[] F_1pts;
    static Tvec3d[] F_2pts;
    static Tvec3d[] F_3pts;
    
    glCObject MapDrawObj1;
    /// <summary>
    /// Surface matrices returned by GetFloor: Fmtx1 for the flat parts and Fmtx2 for the ramp,
    /// assigned only in the public constructor.
    /// </summary>
    mtx3x3f Fmtx1;
    mtx3x3f Fmtx2;
    /// <summary>
    /// Builds the map outline, which both constructors need, and resets the two matrices.
    /// </summary>
    public void init()
    {
      MapDrawObj1.Finalizer();
      
      {
        {
          int res_nb__=8;
          vec3d[]res_boards__ = new vec3d[res_nb__];
          for (var res_i=0;res_i<res_nb__;res_i++)
          {
            res_boards__[res_i].Finalizer();
          }
          
          {
            {
              // Points 0-3 span the lower flat square and points 4-7 the upper one, so the quad
              // strip pairs (0,1), (2,3), (4,5), (6,7) cover the whole footprint in three quads,
              // the middle one being the ramp.
              res_boards__[0] = new vec3d( 750.0,  750.0, 0.0);
            }
            {
              res_boards__[1] = new vec3d(-750.0,  750.0, 0.0);
            }
            {
              res_boards__[2] = new vec3d( 750.0, -750.0, 0.0);
            }
            {
              res_boards__[3] = new vec3d(-750.0, -750.0, 0.0);
            }
            {
              res_boards__[4] = new vec3d( 750.0, -5250.0, 1500.0);
            }
            {
              res_boards__[5] = new vec3d(-750.0, -5250.0, 1500.0);
            }
            {
              res_boards__[6] = new vec3d( 750.0, -6750.0, 1500.0);
            }
            {
              res_boards__[7] = new vec3d(-750.0, -6750.0, 1500.0);
            }
          }
          
          MapDrawObj1 = new glCObject(OpenGL.OpenGL.GL_QUAD_STRIP,
          0.5f,1.0f,0.5f,1.0f,
          res_boards__);
        }
      }
      
      Fmtx1.Finalizer();
      Fmtx2.Finalizer();
    }
    internal static void Init()
    {
    }
    /// <summary>
    /// Runs once for the type, so every instance shares these unrotated arrays and applies its own
    /// rotation when it uses them.
    /// </summary>
    static EntranceT1()
    {
      {
        W_Lhb.Finalizer();
        W_Lhb = new HitBoxT(new vec2f(-750.0f,  750.0f), new vec2f(-750.0f, -6750.0f));
      }
      {
        W_Rhb.Finalizer();
        W_Rhb = new HitBoxT(new vec2f( 750.0f, -6750.0f), new vec2f(750.0f,  750.0f));
      }
      {
        E_Uhb.Finalizer();
        E_Uhb = new HitBoxT(new vec2f( 750.0f,   750.0f), new vec2f(-750.0f,  750.0f));
      }
      {
        E_Dhb.Finalizer();
        E_Dhb = new HitBoxT(new vec2f( -750.0f, -6750.0f), new vec2f( 750.0f, -6750.0f));
      }
      {
        {int i=0;if (OutlineHB != null) i = OutlineHB.Length;
        // i starts at the old length, which is 0 here because OutlineHB is still null, so
        // Finalizer runs only on newly added slots.
        Array.Resize(ref OutlineHB ,4);
        for (;i<4;i++)
        {
          OutlineHB[i].Finalizer();
        }
        
        {
          
          {
            OutlineHB[0] = W_Lhb;
          }
          {
            OutlineHB[1] = W_Rhb;
          }
          {
            OutlineHB[2] = E_Uhb;
          }
          {
            OutlineHB[3] = E_Dhb;
          }
        }}
        StMapHB = new List<HitBoxT>(Arr(OutlineHB));
      }
      {
        {
          int res_nb__=6;
          Tvec3d[]res_boards__ = new Tvec3d[res_nb__];
          for (var res_i=0;res_i<res_nb__;res_i++)
          {
            res_boards__[res_i].Finalizer();
          }
          {
            {
              // Texture coordinates follow the geometry: u = (750 - y) / 7500, so y = -750 gives
              // 0.2, and v = 0.5 + z / 3000, so z = -750 gives 0.25 and z = 1500 gives 1.0.
              res_boards__[0] = new Tvec3d(-750.0,  750.0, 1500.0, 0.0f, 1.0f);
            }
            {
              res_boards__[1] = new Tvec3d(-750.0,  750.0, -750.0, 0.0f, 0.25f);
            }
            {
              res_boards__[2] = new Tvec3d(-750.0, -750.0, -750.0, 0.2f, 0.25f);
            }
            {
              res_boards__[3] = new Tvec3d(-750.0, -5250.0,  750.0, 0.8f, 0.75f);
            }
            {
              res_boards__[4] = new Tvec3d(-750.0, -6750.0,  750.0, 1.0f, 0.75f);
            }
            {
              res_boards__[5] = new Tvec3d(-750.0, -6750.0, 1500.0, 1.0f, 1.0f);
            }
          }
          W_Lpts = res_boards__;
        }
      }
      
      {
        {
          int res_nb__=6;
          Tvec3d[]res_boards__ = new Tvec3d[res_nb__];
          for (var res_i=0;res_i<res_nb__;res_i++)
          {
            res_boards__[res_i].Finalizer();
          }
          {
            {
              res_boards__[0] = new Tvec3d( 750.0,  750.0, 1500.0, 0.0f, 1.0f);
            }
            {
              res_boards__[1] = new Tvec3d( 750.0,  750.0, -750.0, 0.0f, 0.25f);
            }
            {
              res_boards__[2] = new Tvec3d( 750.0, -750.0, -750.0, 0.2f, 0.25f);
            }
            {
              res_boards__[3] = new Tvec3d( 750.0, -5250.0,  750.0, 0.8f, 0.75f);
            }
            {
              res_boards__[4] = new Tvec3d( 750.0, -6750.0,  750.0, 1.0f, 0.75f);
            }
            {
              res_boards__[5] = new Tvec3d( 750.0, -6750.0, 1500.0, 1.0f, 1.0f);
            }
          }
          W_Rpts = res_boards__;
        }
      }
      
      {//верхний пол, основной
        {
          int res_nb__=4;
          Tvec3d[]res_boards__ = new Tvec3d[res_nb__];
          for (var res_i=0;res_i<res_nb__;res_i++)
          {
            res_boards__[res_i].Finalizer();
          }
          {
            {
              // The floor v coordinate is (y + 6750) / 7500 across all three pieces, for example y
              // = -750 gives 0.8, so one texture stretches seamlessly over the floor.
              res_boards__[0] = new Tvec3d( 750.0,  750.0, 0.0, 1.0f, 1.0f);
            }
            {
              res_boards__[1] = new Tvec3d( 750.0, -750.0, 0.0, 1.0f, 0.8f);
            }
            {
              res_boards__[2] = new Tvec3d(-750.0, -750.0, 0.0, 0.0f, 0.8f);
            }
            {
              res_boards__[3] = new Tvec3d(-750.0,  750.0, 0.0, 0.0f, 1.0f);
            }
          }
          F_1pts = res_boards__;
        }
      }
      
      {//пол между полами
        {
          int res_nb__=4;
          Tvec3d[]res_boards__ = new Tvec3d[res_nb__];
          for (var res_i=0;res_i<res_nb__;res_i++)
          {
            res_boards__[res_i].Finalizer();
          }
          {
            {
              res_boards__[0] = new Tvec3d( 750.0, -750.0, 0.0, 1.0f, 0.8f);
            }
            {
              res_boards__[1] = new Tvec3d( 750.0, -5250.0, 1500.0, 1.0f, 0.2f);
            }
            {
              res_boards__[2] = new Tvec3d(-750.0, -5250.0, 1500.0, 0.0f, 0.2f);
            }
            {
              res_boards__[3] = new Tvec3d(-750.0, -750.0, 0.0, 0.0f, 0.8f);
            }
          }
          F_2pts = res_boards__;
        }
      }
      
      {
        {
          int res_nb__=4;
          Tvec3d[]res_boards__ = new Tvec3d[res_nb__];
          for (var res_i=0;res_i<res_nb__;res_i++)
          {
            res_boards__[res_i].Finalizer();
          }
          {
            {
              res_boards__[0] = new Tvec3d( 750.0, -5250.0, 1500.0, 1.0f, 0.2f);
            }
            {
              res_boards__[1] = new Tvec3d( 750.0, -6750.0, 1500.0, 1.0f,   0);
            }
            {
              res_boards__[2] = new Tvec3d(-750.0, -6750.0, 1500.0,   0,   0);
            }
            {
              res_boards__[3] = new Tvec3d(-750.0, -5250.0, 1500.0,   0, 0.2f);
            }
          }
          F_3pts = res_boards__;
        }
      }
    }
    
    public override FloorData GetFloor(CameraT nCamera)
    {
      var result = new FloorData();
      
      // Rotating by -rot brings the camera into the same local frame as the static geometry.
      var _x_ = new vec2f((float)nCamera.X, (float)nCamera.Y);
    	_x_ = _x_.Rotate(-rot);
    	
      // h counts 1500-unit steps from the entrance: y = 750 gives 0, y = -750 gives 1 (ramp
      // start), y = -5250 gives 4 (ramp end) and y = -6750 gives 5.
      var h = - (_x_.Y / 1500.0f - 0.5);
      if (h>4)
      {
        // Past the ramp, the floor is flat at height 1500.
        result = new FloorData(0.0,1.0,new SLine(false,0.0f,1500.0f));
      }
      else
      if (h>=1)
      {
        // On the ramp the height is (h - 1) / 3 * 1500, for example h = 2.5 gives 750; the slope
        // of 1/3 matches the rise of 1500 over 4500. h = 4 exactly lands here and gets height
        // 1500.
        result = new FloorData(rot, 1.0, new SLine(false,1.0f/3.0f,(float)((h-1)/3.0*1500)));
      }
      
      // The range check matches the branches above, so the ramp matrix is used exactly when the
      // ramp height line is.
      result.SurfMtx = ((h>=1 && h<=4) ? Fmtx2 : Fmtx1);
      
      return result;
    }
    
    public EntranceT1(Dangeon D)
    {
      init();
      {
        // rot is a random angle in radians, taken from a full turn.
        rot = (float)(Random()*Pi*2);
        MapHitBox = StMapHB.ToList();
        Init(D, 0.0, 0.0, 0, 0, 1, 5, 2, 1);
        
        {int i=0;
        // Only the two side walls become wall hitboxes; the end edges stay open as connections.
        var res_boards__ = new HitBoxT[2];
        Array.Resize(ref res_boards__ ,2);
        for (;i<2;i++)
        {
          res_boards__[i].Finalizer();
        }
        
        {
          {
            res_boards__[0] = W_Lhb;
          }
          {
            res_boards__[1] = W_Rhb;
          }
        } WallHitBox = Arr(res_boards__).ToList().Rotate(rot); }
        
        {
          // Connection 0 is the low end at y = 750, and CloseWay is called on it as soon as it is
          // added.
          Connections.Add(new ConnectionT(0, E_Uhb.Rotate(rot), this, null));
          CloseWay(Connections[0]);
        }
        {
          Connections.Add(new ConnectionT(1, E_Dhb.Rotate(rot), this, null));
        }
        
        {
          // All three floor pieces share one texture, so the continuous v mapping above lines up
          // across them.
          var tex = RTG.NextFloor(32,128);
          
          {
            DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_QUADS, tex,F_1pts));
          }
          
          {
            DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_QUADS, tex,F_2pts));
          }
          
          {
            DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_QUADS, tex,F_3pts));
          }
        }
        
        {
          // The side walls, one texture across each whole wall.
          var tex = RTG.NextWall(128,128);
          DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_POLYGON, tex,W_Lpts));
          DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_POLYGON, tex,W_Rpts));
        }
        
        // The shared outline built in init is the only map draw object.
        MapDrawObj.Add(MapDrawObj1);
        
        // Each connection is queued only after both have been added and the geometry is in place.
        foreach (var i in Connections)
        {
          i.AddToWait();
        }
        
        {
          Fmtx1 = new mtx3x3f(new vec3f(1,0,0),
          new vec3f(0,1,0),
          new vec3f(0,0,1));
        }
        
        {
          // f is the unit ramp normal, because d²c² + e²c² + 9c² = 10c² = 1. The x row (e, -d, 0)
          // runs across the ramp, and the y row (3dc, 3ec, -c) runs up it. Each row has unit
          // length and is orthogonal to the others; for example, the dot product of the x and y
          // rows is 3dce - 3ecd = 0.
          var c = 1/Sqrt(10.0);
          var d = Sin(-rot);
          var e = Cos(-rot);
          var f = new vec3f((float)(d*c),(float)(e*c),(float)(c*3.0));
          Fmtx2 = new mtx3x3f(new vec3f((float)e, (float)-d, 0.0f), //x
          new vec3f(f.X*3.0f,f.Y*3.0f,(float)-(f.X*d+f.Y*e)),       //y
          f);                                //z
        }
      }
    }
    /// <summary>
    /// Runs init only, so rot, the hitboxes, the connections, the floor and wall draw objects and
    /// Fmtx1/Fmtx2 are not built here.
    /// </summary>
    protected internal EntranceT1()
    {
      init();
    }
    /// <summary>
    /// Returns a fixed string name for this segment type.
    /// </summary>
    public override string ClassName()//virtual
    {
      return "GA.EntranceT1";
    }
  }
}
