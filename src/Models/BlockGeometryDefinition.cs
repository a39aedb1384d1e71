/*
 * Wraps a native block definition, which the base Geometries collection also treats as a list of
 * geometries built through ObjectFactory.Default. On top of that list, this class adds the
 * definition's name, cloning, and replacement of all its geometries at once.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using static Module1;

namespace BravaZa.GeoCAD.Models
{
    [DefaultMember("Item")]
    public class BlockGeometryDefinition : Geometries<IGeometry>, IBlockGeometryDefinition
    {
        internal unsafe GeoCAD.BlockGeometryDef* wrapper;

        internal unsafe BlockGeometryDefinition(GeoCAD.BlockGeometryDef* nativeWrapper) 
            : base((Geometries*)nativeWrapper, ObjectFactory.Default)
        {
            // If storing the pointer throws, the finally disposes the partly built object;
            // otherwise the success flag skips that step.
            var success = false;
            try
            {
                wrapper = nativeWrapper;
                success = true;
            }
            finally
            {
                if (!success) Dispose(true);
            }
        }

        public unsafe string Name
        {
            get
            {
                var ret = Marshal.PtrToStringAnsi(new IntPtr(((BravaZa.String*)((IntPtr)wrapper + 20))->GetChars()));
                GC.KeepAlive(this);
                return ret;
            }
            set
            {
                // StringAssign writes the value into the native string at offset 20, the same
                // string the getter reads.
                StringAssign((BravaZa.String*)((IntPtr)wrapper + 20), value);
                GC.KeepAlive(this);
            }
        }

        public unsafe IBlockGeometryDefinition Clone()
        {
            var native = wrapper;
            // The int stored at offset 16 of the definition is passed to the native clone along
            // with the pointer, and the result is wrapped in a new definition.
            var ret = new BlockGeometryDefinition(CallMethod_BlockGeometryDef_Clone(native, *(int*)((IntPtr)native + 16)));
            GC.KeepAlive(this);
            return (ret);
        }

        /// <summary>
        /// The definition's geometries become copies of the given ones.
        /// </summary>
        public unsafe void ReplaceGeometries(INativeList<IGeometry> geometries)
        {
            BlockGeometryDefReplace(wrapper, (GeoCAD.Geometries*)geometries.Handle.ToPointer());
            GC.KeepAlive(this);
        }
    }
}
