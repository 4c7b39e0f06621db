using System.IO;
using System.Linq;

// Recordings are pairs NAME.wav (played) and NAME.a18 (packed for the robot) in the recordings folder.
public static class MicrophoneRecord {
	public static string[] redSound = FileIO.getDefaultSoundFile(FileIO.RobotType.RED);
	public static string[] greenSound = FileIO.getDefaultSoundFile(FileIO.RobotType.GREEN);
	public static string[] blueSound = FileIO.getDefaultSoundFile(FileIO.RobotType.BLUE);
	public static string[] defaultSound = redSound.Concat(greenSound).Concat(blueSound).ToArray();

	public static string _AudioFileLocation = "." + Path.DirectorySeparatorChar + "Micronoids" + Path.DirectorySeparatorChar + "Recordings" + Path.DirectorySeparatorChar;

	public static string getAudioRecordFileLocation() {
		return _AudioFileLocation;
	}

	public static bool isDefaultSound(string name) {
		return defaultSound.Contains(name);
	}

	// The sound palette in pages of pageSize: the connected robot's default sounds, then the recordings.
	public static string[][] getAudioRecordFile(int pageSize) {
		string[] sounds = FileIO.getDefaultSoundFile(FileIO.robotType);
		string[] records = Directory.GetFiles(_AudioFileLocation, "*.wav").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, System.StringComparer.Ordinal).ToArray();
		sounds = sounds.Concat(records).ToArray();

		string[][] pages = new string[sounds.Length / pageSize + 1][];
		for (int i = 0; i < pages.Length; i++) {
			pages[i] = sounds.Skip(i * pageSize).Take(pageSize).ToArray();
		}
		return pages;
	}
}
