// Stand-in for the OS window hook (a native plug-in, not here): it only turns full screen off.
using UnityEngine;

public static class OSHookBridge {
	public static void DisableFullScreen() {
		Screen.fullScreen = false;
	}
}
