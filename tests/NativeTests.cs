/*
 * Checks the capture-capabilities response wrapper: a zero pointer gives null, a VALID status
 * reads as success with camera support, a timeout reads as failure, and disposing twice still
 * leaves the native object freed.
 */
using System;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using Xunit;
using Status = GooglePlayGames.Native.Cwrapper.CommonErrorStatus.ResponseStatus;

public class NativeTests
{
    /// <summary>
    /// Allocates a native response with the given status and an optional capabilities pointer, zero
    /// by default.
    /// </summary>
    static IntPtr Native(Status status, IntPtr capabilities = default(IntPtr))
    {
        return VideoManager.Allocate(new VideoManager.CaptureCapabilitiesResponse { Status = status, Capabilities = capabilities });
    }

    [Fact]
    public void TheCaptureCapabilitiesResponseReadsAndFreesTheNativeObjectOnce()
    {
        Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));

        IntPtr capabilities = VideoManager.Allocate(new VideoManager.VideoCapabilities { CameraSupported = true });
        IntPtr pointer = Native(Status.VALID, capabilities);
        GetCaptureCapabilitiesResponse response = GetCaptureCapabilitiesResponse.FromPointer(pointer);
        Assert.True(response.RequestSucceeded());
        Assert.True(response.GetData().IsCameraSupported());
        Assert.False(GetCaptureCapabilitiesResponse.FromPointer(Native(Status.ERROR_TIMEOUT)).RequestSucceeded());

        response.Dispose();
        response.Dispose();
        Assert.False(VideoManager.Exists(pointer));
    }
}
