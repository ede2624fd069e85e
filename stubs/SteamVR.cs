// Stand-ins for SteamVR's hand controller and level loader, and for the two OpenVR types that
// src/Valve/VR/openvr_api.cs names. The host holds the controllers' buttons; no level is loaded.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hand controller whose buttons the host holds down by setting these fields.
/// </summary>
public class SteamVR_TrackedController : MonoBehaviour
{
	public bool triggerPressed;
	public bool menuPressed;
	public bool gripped;
	public bool padPressed;
}

/// <summary>
/// Trigger records that loading levelName was asked for, in loadRequests, where the host reads it.
/// </summary>
public class SteamVR_LoadLevel : MonoBehaviour
{
	public static readonly List<string> loadRequests = new List<string>();
	public string levelName;

	public void Trigger()
	{
		loadRequests.Add(levelName);
	}
}

namespace Valve.VR
{
	public struct TrackedDevicePose_t
	{
	}

	public enum EVRTrackedCameraFrameType
	{
	}
}
