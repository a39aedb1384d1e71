/*
 * Managed owner of a native text filter object. The constructor allocates raw memory through
 * Module1 and builds the filter from an ANSI copy of the rewritten pattern, keeping the resulting
 * pointer. Each QueryValue overload gives the native filter one string and returns its verdict.
 * The string is either an ANSI copy of a managed string or a string field inside a native text,
 * polygon or point object. Dispose destroys and frees the native object at most once.
 */
namespace BravaZa.GeoCAD.Utils
{
  using System;
  using System.Runtime.InteropServices;
  using BravaZa.GeoCAD;
  using BravaZa.GeoCAD.Interfaces;

  public class TextFilter : IDisposable
  {
    /// <summary>
    /// Null when allocation failed or after disposal.
    /// </summary>
    private unsafe BravaZa.GeoCAD.TextFilter* nativeWrapper;

    public unsafe TextFilter(string filter)
    {
      // filter must be non-null; surrounding whitespace is trimmed before rewriting.
      string trFilter=filter.Trim();
      var wrapper = (BravaZa.GeoCAD.TextFilter*)Module1.@new((uint)sizeof(BravaZa.GeoCAD.TextFilter));
      try
      {
        if (wrapper != null)
        {
          // ".." is replaced before "-", so the inserted "~" is left alone; for example "1..5"
          // becomes "1~5" and "-abc" becomes "+!abc".
          var mfilter = trFilter.Replace("..", "~").Replace("-", "+!");
          var mptr = Marshal.StringToHGlobalAnsi(mfilter);         
          nativeWrapper = Module1.TextFilterConstruct(wrapper, (sbyte*)mptr.ToPointer());
          // The ANSI buffer is freed right after construction, so the native filter must not keep
          // that pointer.
          Marshal.FreeHGlobal(mptr);
        }
        else
          nativeWrapper = null;
      }
      catch
      {
        // If construction throws, the raw block is released with the size it was allocated with,
        // and the exception is rethrown unchanged.
        Module1.delete(wrapper, (uint)sizeof(BravaZa.GeoCAD.TextFilter));
        throw;
      }
      // KeepAlive keeps this instance reachable until the native calls above have finished.
      System.GC.KeepAlive(this);
    }

    public unsafe bool QueryValue(IText3D text)
    {
      // The string is read at byte offset 212 inside the native text object. The offsets in the
      // three object overloads (212, 80, 92) differ per type and must match the native layouts.
      var retVal = Module1.TextFilterQuery(nativeWrapper, (BravaZa.String*)((byte*)text.Handle.ToPointer() + 212));
      System.GC.KeepAlive(this);
      return (bool)retVal;
    }

    public unsafe bool QueryValue(IPolygon3D poly)
    {
      var retVal = Module1.TextFilterQuery(nativeWrapper, (BravaZa.String*)((byte*)poly.Handle.ToPointer() + 80));
      System.GC.KeepAlive(this);
      return (bool)retVal;
    }

    public unsafe bool QueryValue(IPoint3D point)
    {
      var retVal = Module1.TextFilterQuery(nativeWrapper, (BravaZa.String*)((byte*)point.Handle.ToPointer() + 92));
      System.GC.KeepAlive(this);
      return (bool)retVal;
    }

    public unsafe bool QueryValue(string value)
    {
      // The ANSI copy lives only for this call and is freed before the result is returned.
      var mptr = Marshal.StringToHGlobalAnsi(value);
      var retVal = Module1.TextFilterQuery(nativeWrapper, (sbyte*)mptr.ToPointer());
      Marshal.FreeHGlobal(mptr);
      System.GC.KeepAlive(this);
      return (bool)retVal;
    }

    private unsafe void SafeNativeDispose()
    {
      // The null check and the reset below make repeated calls do nothing after the first.
      if (nativeWrapper != null)
      {
        // Destruct runs first; then the block is freed with the same size used to allocate it.
        Module1.TextFilterDestruct(nativeWrapper);
        Module1.delete(nativeWrapper, (uint)sizeof(BravaZa.GeoCAD.TextFilter));
        nativeWrapper = null;
      }
      System.GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // Native cleanup happens only on explicit disposal; the false path does nothing.
      if (disposing)
      {
        this.SafeNativeDispose();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
