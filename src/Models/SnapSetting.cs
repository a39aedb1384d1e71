using BravaZa.GeoCAD.Interfaces;
using System;

namespace BravaZa.GeoCAD.Models
{
    /// <summary>
    /// Wraps a native snap-setting object and exposes each snap mode as a bool that is read and
    /// written through Module1 calls. Every setter writes the native value first and then calls
    /// Owner.SnapChanged, so listeners see the new value. Save, Reset and Restore treat the first
    /// 32-bit int of the native object as an opaque state token. A caller can take it with Save or
    /// Reset and later hand it back to Restore. Empty has only a getter, so it never triggers a
    /// notification.
    /// </summary>
    internal class SnapSetting : ISnapSetting
    {
        internal readonly IProject Owner;
        /// <summary>
        /// This class neither allocates nor frees the native object it points at.
        /// </summary>
        internal unsafe BravaZa.GeoCAD.SnapSetting* nativeWrapper;

        internal unsafe SnapSetting(BravaZa.GeoCAD.SnapSetting* wrapper, IProject owner)
        {
            nativeWrapper = wrapper;
            Owner = owner;
        }

        /// <summary>
        /// Returns the token without changing anything.
        /// </summary>
        public virtual unsafe int Save() => *(int*)nativeWrapper;

        public virtual unsafe int Reset()
        {
            // Captures the value before zeroing it. For example, if the int holds 5, Reset returns
            // 5, leaves 0 and notifies the owner, and Restore(5) puts 5 back.
            var state = *(int*)nativeWrapper;
            *(int*)nativeWrapper = 0;
            Owner.SnapChanged();
            return state;
        }

        /// <summary>
        /// Writes the token straight back without calling SnapChanged.
        /// </summary>
        public virtual unsafe void Restore(int state) => *(int*)nativeWrapper = state;

        public unsafe bool Empty
        {
            get
            {
                // KeepAlive keeps this wrapper reachable until the native read has returned.
                var result = Module1.gta(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe bool Object
        {
            get
            {
                var result = Module1.gtb(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // The write comes before SnapChanged, so any handler that reads Object sees the
                // value just set.
                Module1.gtn(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }

        public unsafe bool Point
        {
            get
            {
                var result = Module1.gtc(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.gti(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// VertexPoint and the properties after it repeat the same pattern with their own pair of
        /// native calls.
        /// </summary>
        public unsafe bool VertexPoint
        {
            get
            {
                var result = Module1.gtd(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.gtj(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }

        public unsafe bool Intersect
        {
            get
            {
                var result = Module1.gte(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.gtk(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }

        public unsafe bool MiddlePoint
        {
            get
            {
                var result = Module1.gtf(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.gtl(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }

        public unsafe bool Reference
        {
            get
            {
                var result = Module1.gtg(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.gtm(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }

        public unsafe bool ApplicationPoint
        {
            get
            {
                var result = Module1.gsz(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.gtp(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Auto also notifies the owner on every set, even when the value does not change.
        /// </summary>
        public unsafe bool Auto
        {
            get
            {
                var result = Module1.gth(nativeWrapper);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.gto(nativeWrapper, value);
                Owner.SnapChanged();
                GC.KeepAlive(this);
            }
        }
    }
}
