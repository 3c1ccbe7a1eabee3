/*
 * Wraps a native video-manager response that reports capture capabilities, exposing its status and
 * its capability data through the C wrapper calls. CallDispose releases the native object through
 * the matching dispose call.
 */
namespace GooglePlayGames.Native.PInvoke
{
    using System;
    using System.Runtime.InteropServices;
    using C = GooglePlayGames.Native.Cwrapper.VideoManager;
    using Status = GooglePlayGames.Native.Cwrapper.CommonErrorStatus;

    internal class GetCaptureCapabilitiesResponse : BaseReferenceHolder
    {
        internal GetCaptureCapabilitiesResponse(IntPtr selfPointer)
            : base(selfPointer)
        {
        }

        protected override void CallDispose(HandleRef selfPointer)
        {
            C.VideoManager_GetCaptureCapabilitiesResponse_Dispose(SelfPtr());
        }

        internal Status.ResponseStatus GetStatus()
        {
            return C.VideoManager_GetCaptureCapabilitiesResponse_GetStatus(SelfPtr());
        }

        internal bool RequestSucceeded()
        {
            // Any status above zero counts as success, so zero and all negative statuses are
            // treated as failure.
            return GetStatus() > 0;
        }

        internal NativeVideoCapabilities GetData()
        {
            // Builds the capabilities wrapper from the pointer that the native getter returns.
            return NativeVideoCapabilities.FromPointer(
                C.VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(SelfPtr()));
        }

        /// <summary>
        /// A zero pointer yields null rather than a wrapper, so callers must check for null.
        /// </summary>
        internal static GetCaptureCapabilitiesResponse FromPointer(IntPtr pointer)
        {
            if (pointer.Equals(IntPtr.Zero))
            {
                return null;
            }

            return new GetCaptureCapabilitiesResponse(pointer);
        }
    }
}
