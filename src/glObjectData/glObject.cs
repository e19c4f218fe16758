using OpenGL;
using PABCSystem;
using PAWork;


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
