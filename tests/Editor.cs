using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The editor as a user starts it: a fresh working folder, no robot plugged in, the example's scene.
public class Editor {
	public readonly Host host = new Host();
	public string screen;

	public Editor(bool freshFolder = true) {
		if (freshFolder) {
			string dir = Path.Combine(Path.GetTempPath(), "robot-editor-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "Micronoids", "Behaviour"));
			Directory.CreateDirectory(Path.Combine(dir, "Micronoids", "Recordings"));
			Directory.SetCurrentDirectory(dir);
		}
		DinoHardwareCommand.Unplug();
		FileIO.robotType = FileIO.RobotType.RED;
	}

	public string Start() {
		return screen = host.Start();
	}

	public string Run(params string[] commands) {
		foreach (string c in commands) screen = host.Command(c);
		return screen;
	}

	// A recording: NAME.wav (played) and NAME.a18 (packed for the robot).
	public static void Record(string name, byte[] packed) {
		File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "Sounds", "red", "roar.wav"), MicrophoneRecord._AudioFileLocation + name + ".wav");
		File.WriteAllBytes(MicrophoneRecord._AudioFileLocation + name + ".a18", packed);
	}
}
