/*
 * Window-owning progress sink for file writes, offering BeginWrite with a maximum, Progress
 * positions, OnError and EndWrite.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BravaZa.GeoCAD.Interfaces;

public interface ISaveFileAction : IWin32Window
{
    void BeginWrite(int max);
    void Progress(int pos);
    /// <summary>
    /// The bool is returned as one byte, and hideMessageUntilRestart comes back through out.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] bool OnError(string error, out bool hideMessageUntilRestart);
    void EndWrite();
}
