using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using PABCSystem;

namespace OpenGL
{
    /// <summary>
    /// Sequential layout keeps this field order and these sizes, which native pixel-format calls
    /// read by offset. The twenty byte fields end at offset 28, so the three DWORDs need no padding
    /// and the struct is 40 bytes; nSize is expected to hold that size. Reordering or resizing any
    /// field shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PIXELFORMATDESCRIPTOR
    {
        //WORD  nSize; 
        public UInt16 nSize;

        //WORD  nVersion; 
        public UInt16 nVersion;

        //DWORD dwFlags; 
        public UInt32 dwFlags;

        //BYTE  iPixelType; 
        public byte iPixelType;

        //BYTE  cColorBits; 
        public byte cColorBits;

        //BYTE  cRedBits; 
        public byte cRedBits;

        //BYTE  cRedShift; 
        public byte cRedShift;

        //BYTE  cGreenBits; 
        public byte cGreenBits;

        //BYTE  cGreenShift; 
        public byte cGreenShift;

        //BYTE  cBlueBits; 
        public byte cBlueBits;

        //BYTE  cBlueShift; 
        public byte cBlueShift;

        //BYTE  cAlphaBits; 
        public byte cAlphaBits;

        //BYTE  cAlphaShift; 
        public byte cAlphaShift;

        //BYTE  cAccumBits; 
        public byte cAccumBits;

        //BYTE  cAccumRedBits; 
        public byte cAccumRedBits;

        //BYTE  cAccumGreenBits; 
        public byte cAccumGreenBits;

        //BYTE  cAccumBlueBits; 
        public byte cAccumBlueBits;

        //BYTE  cAccumAlphaBits; 
        public byte cAccumAlphaBits;

        //BYTE  cDepthBits; 
        public byte cDepthBits;

        //BYTE  cStencilBits; 
        public byte cStencilBits;

        //BYTE  cAuxBuffers; 
        public byte cAuxBuffers;

        //BYTE  iLayerType; 
        public byte iLayerType;

        //BYTE  bReserved; 
        public byte bReserved;

        //DWORD dwLayerMask; 
        public UInt32 dwLayerMask;

        //DWORD dwVisibleMask; 
        public UInt32 dwVisibleMask;

        //DWORD dwDamageMask; 
        public UInt32 dwDamageMask;
    }
}


namespace OpenGL_implementation______
{
    /// <summary>
    /// Cодержит всю инфу для конкретного окна со всеми GL (здесь хранится инфа только о том чего нет в конетксте)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HandleInfo
    {
        /// <summary>
        /// хэндл конкретного окна для отрисовки
        /// </summary>
        public UInt32 _hdc;

        /// <summary>
        /// хэндл списка примитивов
        /// </summary>
        public UInt32 _hgrlc;
    }



}
