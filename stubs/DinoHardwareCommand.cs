// Stand-in for the robot's USB link (a device, not here): a simulated 2 MiB flash that the host plugs in
// and out. Plugging a robot of a colour makes it the connected robot type.
using System;
using System.IO;

public static class DinoHardwareCommand {
	public static bool isConnect;
	static byte[] flash = NewFlash();

	static byte[] NewFlash() {
		byte[] b = new byte[2 * 1024 * 1024];
		Array.Fill(b, (byte)0xFF);
		return b;
	}

	// The host's calls: the user plugs a robot in, or unplugs it.
	public static void Plug(FileIO.RobotType robot) {
		FileIO.robotType = robot;
		isConnect = true;
	}

	public static void Unplug() {
		isConnect = false;
	}

	public static int selectFlash() {
		return isConnect ? 0 : -1;
	}

	public static int eraseFlash(int size, int address) {
		Array.Fill(flash, (byte)0xFF, address, size);
		return 0;
	}

	public static int write(string path, int address) {
		byte[] content = File.ReadAllBytes(path);
		content.CopyTo(flash, address);
		return content.Length;
	}

	// True when the flash holds the file's first size bytes at address.
	public static bool verify(string path, int size, int address) {
		byte[] content = File.ReadAllBytes(path);
		return content.Length >= size && content.AsSpan(0, size).SequenceEqual(flash.AsSpan(address, size));
	}
}
