/*
 * Helpers for marshalling managed strings into native memory that some object owns and later
 * frees. WideStringContextNode copies a string into unmanaged global memory as UTF-16, writes the
 * address to the caller's pointer, and frees the memory when disposed. AnsiStringContextNode frees
 * its pointer through Module1.grn. marshal_context holds a list of objects and, when disposed
 * explicitly, disposes each IDisposable entry in list order and then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using msclr;
using msclr.interop;

namespace msclr.interop
{
    class context_node_base
    {
        public context_node_base() {}
        /// <summary>
        /// A static flag shared by every node type, set to true.
        /// </summary>
        public static Boolean _Needs_Context = true;
    }
    class AnsiStringContextNode: context_node_base, IDisposable
    {
        private unsafe SByte* _ptr;
        private unsafe void __dtor()
        {
            Module1.grn(_ptr);
            GC.KeepAlive(this);
        }
        private unsafe void __finally_dtor()
        {
            Module1.grn(_ptr);
            _ptr = null;
            GC.KeepAlive(this);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)]Boolean A_0)
        {
            // Both dispose paths free _ptr and clear it, so a second Dispose frees nothing.
            if(A_0) {
                Module1.grn(_ptr);
                _ptr = null;
                GC.KeepAlive(this);
            } else {
                __finally_dtor();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    class WideStringContextNode: context_node_base, IDisposable
    {
        private IntPtr _ip;
        /// <summary>
        /// _to_object must point at a writable Char* slot, which receives the address of the copy.
        /// The caller must not free that memory, because this node frees it on disposal. A null
        /// string gives IntPtr.Zero.
        /// </summary>
        public unsafe WideStringContextNode(Char** _to_object, String _from_object)
        {
            var _val_str_ptr = Marshal.StringToHGlobalUni(_from_object);
            _ip = _val_str_ptr;
            *_to_object = (Char*)_ip.ToPointer();
        }
        private void __dtor()
        {
            __finally_dtor();
        }
        private void __finally_dtor()
        {
            // Skips freeing when nothing was allocated; _ip is cleared, so a second Dispose does nothing.
            if(_ip != IntPtr.Zero) {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean A_0)
        {
            if(A_0) {
                __finally_dtor();
            } else {
                __finally_dtor();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    class marshal_context: IDisposable
    {
        /// <summary>
        /// A node is released only if it has been added to this list. Disposal follows insertion
        /// order.
        /// </summary>
        internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();
        public marshal_context() {}
        private void __dtor()
        {
            // Entries that are not IDisposable are skipped. The list is emptied after disposal.
            foreach(var _item in _clean_up_list)
            {
                var _d = _item as IDisposable;
                if(_d != null) {
                    _d.Dispose();
                }
            }
            _clean_up_list.Clear();
        }
        /// <summary>
        /// With false, nothing is disposed, so entries are only released by an explicit Dispose.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean A_0)
        {
            if(A_0) {
                __dtor();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
