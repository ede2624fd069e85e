/*
 * Plain structs matching OpenVR's native data layouts. Native handles and strings are held as
 * IntPtr, and nothing here allocates or frees them. The context struct holds one pointer for each
 * OpenVR interface, the camera frame header carries frame type, size, bytes per pixel, sequence
 * number and a device pose, and the D3D12 struct groups a resource, a command queue and a node
 * mask.
 */
using System;

namespace Valve.VR
{
	public struct AppOverrideKeys_t
	{
		public System.IntPtr pchKey;
		public System.IntPtr pchValue;
	}

	public struct COpenVRContext
	{
		public System.IntPtr m_pVRSystem;
		public System.IntPtr m_pVRChaperone;
		public System.IntPtr m_pVRChaperoneSetup;
		public System.IntPtr m_pVRCompositor;
		public System.IntPtr m_pVROverlay;
		public System.IntPtr m_pVRResources;
		public System.IntPtr m_pVRRenderModels;
		public System.IntPtr m_pVRExtendedDisplay;
		public System.IntPtr m_pVRSettings;
		public System.IntPtr m_pVRApplications;
		public System.IntPtr m_pVRTrackedCamera;
		public System.IntPtr m_pVRScreenshots;
		public System.IntPtr m_pVRDriverManager;
	}

	public struct CameraVideoStreamFrameHeader_t
	{
		public EVRTrackedCameraFrameType eFrameType;

		public uint nWidth;
		public uint nHeight;
		public uint nBytesPerPixel;
		public uint nFrameSequence;

		public TrackedDevicePose_t standingTrackedDevicePose;
	}

	// Different ways of passing D3D12 texture data
	public struct D3D12TextureData_t
	{
		public System.IntPtr m_pResource;
		public System.IntPtr m_pCommandQueue;
		public uint m_nNodeMask;
	}
}
