/*
 * Sets out what every dungeon segment must offer: a name, floor lookup for a camera, hit boxes,
 * drawing at an offset, map drawing and two tick hooks.
 */
using OpenGL;
using PABCSystem;
using System.Collections.Generic;
using OpenGL;
using REData;
using OpenGL;
using PABCSystem;

namespace REData
{
    /// <summary>
    /// Описывает функционал сегмента Dangeon
    /// </summary>
    public interface ISegment
    {
        string ClassName();
        FloorData GetFloor(CameraT nCamera);
        List<CFData.HitBoxT> GetAllHB();
        void Draw(float dx, float dy);
        bool DrawForMap(float dx, float dy, float dz);
        void PlayerTick();
        void DangeonTick();
    }
}
