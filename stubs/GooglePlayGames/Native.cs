// Device stand-in for the Google Play Games native library (GooglePlayGames.Native and its
// Cwrapper): native objects live as managed handles, which the Cwrapper functions read and free.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames.Native.Cwrapper
{
    internal static class CommonErrorStatus
    {
        internal enum ResponseStatus
        {
            VALID = 1,
            VALID_BUT_STALE = 2,
            ERROR_LICENSE_CHECK_FAILED = -1,
            ERROR_INTERNAL = -2,
            ERROR_NOT_AUTHORIZED = -3,
            ERROR_VERSION_UPDATE_REQUIRED = -4,
            ERROR_TIMEOUT = -5,
        }
    }

    internal static class VideoManager
    {
        internal class CaptureCapabilitiesResponse
        {
            internal CommonErrorStatus.ResponseStatus Status;
            internal IntPtr Capabilities;
        }

        internal class VideoCapabilities
        {
            internal bool CameraSupported;
        }

        static Dictionary<IntPtr, object> heap = new Dictionary<IntPtr, object>();
        static long next = 1;

        /// <summary>The device makes a native object and hands out its pointer.</summary>
        internal static IntPtr Allocate(object native)
        {
            IntPtr pointer = new IntPtr(next++);
            heap[pointer] = native;
            return pointer;
        }

        internal static bool Exists(IntPtr pointer) { return heap.ContainsKey(pointer); }

        // Like native memory, an object freed or never made cannot be read or freed.
        static T Read<T>(HandleRef self) { return (T)heap[self.Handle]; }

        internal static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self)
        {
            if (!heap.Remove(self.Handle)) throw new InvalidOperationException("double free of " + self.Handle);
        }

        internal static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self)
        {
            return Read<CaptureCapabilitiesResponse>(self).Status;
        }

        internal static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self)
        {
            return Read<CaptureCapabilitiesResponse>(self).Capabilities;
        }

        internal static bool VideoCapabilities_IsCameraSupported(HandleRef self) { return Read<VideoCapabilities>(self).CameraSupported; }
    }
}

namespace GooglePlayGames.Native
{
    /// <summary>Holds a native pointer and frees it once, through CallDispose.</summary>
    internal abstract class BaseReferenceHolder : IDisposable
    {
        readonly HandleRef self;
        bool disposed;

        internal BaseReferenceHolder(IntPtr pointer) { self = new HandleRef(this, pointer); }

        protected abstract void CallDispose(HandleRef selfPointer);

        protected HandleRef SelfPtr()
        {
            if (disposed) throw new InvalidOperationException("the native object was disposed");
            return self;
        }

        /// <summary>
        /// Only this call frees the pointer here; the plugin's holder also disposes itself from a
        /// finalizer.
        /// </summary>
        public void Dispose()
        {
            if (disposed) return;
            CallDispose(self);
            disposed = true;
        }
    }

    internal class NativeVideoCapabilities : BaseReferenceHolder
    {
        NativeVideoCapabilities(IntPtr pointer) : base(pointer) { }

        /// <summary>
        /// This frees nothing, unlike the plugin, which frees the native capabilities object here.
        /// </summary>
        protected override void CallDispose(HandleRef selfPointer) { }

        internal bool IsCameraSupported() { return VideoManager.VideoCapabilities_IsCameraSupported(SelfPtr()); }

        internal static NativeVideoCapabilities FromPointer(IntPtr pointer)
        {
            return pointer.Equals(IntPtr.Zero) ? null : new NativeVideoCapabilities(pointer);
        }
    }
}
