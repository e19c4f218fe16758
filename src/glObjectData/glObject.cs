using OpenGL;
using PABCSystem;


namespace glObjectData
{
    /// <summary>
    /// Отображаемый Объект
    /// </summary>
    public interface glObject
    {
        /// <summary> Отображает объект </summary>
        void Draw();
    }
}
