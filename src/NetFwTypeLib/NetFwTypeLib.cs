/*
 * COM interop declarations for the Windows Firewall authorized-applications interfaces.
 * TypeIdentifier marks them as embedded, type-equivalent definitions, so only the members used
 * here are declared. Calls are bound by dispatch ID, and strings cross as BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    [Guid("B5E64FFA-C2C5-444E-A301-FB5E00018050"), ComImport, TypeIdentifier]
    public interface INetFwAuthorizedApplication
    {
        [DispId(1)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            set;
        }

        /// <summary>
        /// Dispatch ID 2 here is a different member from Add's ID 2 on the collection interface,
        /// because each interface numbers its own members.
        /// </summary>
        [DispId(2)]
        string ProcessImageFileName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            set;
        }

        [DispId(6)]
        bool Enabled
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            set;
        }
    }

    /// <summary>
    /// Enumerable over the authorized entries; Add hands a populated entry object to the
    /// collection.
    /// </summary>
    [Guid("644EFD52-CCF9-486C-97A2-39F352570B30"), ComImport, TypeIdentifier]
    public interface INetFwAuthorizedApplications : System.Collections.IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] INetFwAuthorizedApplication app);
    }
}
