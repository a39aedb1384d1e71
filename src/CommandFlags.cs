/*
 * Bit flags for how a command is registered and which input it handles; the composite members
 * below are sums of single bits.
 */
using System;

namespace BravaZa.GeoCAD
{
    [Flags]
    public enum CommandFlags
    {
        None = 0,
        AddToCommandList = 1,
        SetToLastCommand = 2,
        ShowHelperArticle = 4,
        ForceDraw = 8,
        SelectCommand = 16,
        EscapeToDispose = 32,
        DontCatchMouseEvents = 512,
        DontCatchKeyboardEvents = 1024,
        /// <summary>
        /// 512 + 1024 sets both the mouse and the keyboard bits at once.
        /// </summary>
        DontCatchEvents = 1536,
        /// <summary>
        /// 35 = AddToCommandList (1) + SetToLastCommand (2) + EscapeToDispose (32).
        /// </summary>
        Default = 35,
        /// <summary>
        /// 47 = 1 + 2 + 4 + 8 + 32, so All leaves out SelectCommand (16) and the event bits 512 and
        /// 1024.
        /// </summary>
        All = 47
    }
}
