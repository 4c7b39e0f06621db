/*
 * Checks FileIO and two of main's helpers directly, without typed commands. It covers command
 * codes, the bytes of the robot's device and audio files, saved programs and their pages, default
 * names, the step conflict rule and file-name filtering. Tests that need the scene start a second
 * Editor on the folder the constructor made.
 */
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: command codes, the robot's file formats, saved programs and names.
public class FileIOTests {
	static readonly string folder = FileIO._FileLocation + Path.DirectorySeparatorChar;

	public FileIOTests() {
		new Editor();
	}

	[Fact]
	public void CommandToByteGivesEachKindOfCommandItsCode() {
		// Moves have small codes, 1 and 5 here, and a sound is 16 plus its place in a robot's
		// list. The button and servo inputs sit at 0x60 and 0x66, and a comair name carries its
		// code after the last underscore, so comair_82 gives 0x52, which is 82.
		Assert.Equal(1, FileIO.CommandToByte("icn_output_moveforward"));
		Assert.Equal(5, FileIO.CommandToByte("icn_output_turn180l"));
		Assert.Equal(16 + 2, FileIO.CommandToByte("icn_sound_chomp"));
		Assert.Equal(16 + 1, FileIO.CommandToByte("icn_sound_buzz"));	// another robot's list
		Assert.Equal(0x60, FileIO.CommandToByte("icn_input_btn"));
		Assert.Equal(0x66, FileIO.CommandToByte("icn_input_servo"));
		// A timer's code is not its seconds: timer_300 maps to 240, while CommandToInt returns the
		// whole suffix, 300 for eyes_300.
		Assert.Equal(240, FileIO.CommandToByte("icn_output_timer_300"));
		Assert.Equal(300, FileIO.CommandToInt("icn_output_eyes_300"));
		Assert.Equal(0x52, FileIO.CommandToByte("icn_output_comair_82"));
		Assert.Equal(0x42, FileIO.CommandToByte("icn_input_comair_66"));
		Assert.Equal(0, FileIO.CommandToByte("icn_unknown"));
	}

	[Fact]
	public void DeviceFileFramesGroupsFromTheSecondAndNumbersRecordingsPerProgram() {
		// Five groups, the last one empty, including two commands joined by '#' and two
		// recordings; with arguments 5 and 11 the size is 6 + (6 + 5 * 4 + 11 * 2) * 2 = 102
		// bytes, zero-padded, and saving twice must give identical bytes.
		UserData program = new UserData { CommandStr = new[] {"icn_start", "icn_output_moveforward#icn_output_eyes_300", "icn_output_timer_12", "icn_sound_rec1#icn_sound_rec2", ""} };
		Assert.False(FileIO.SaveDeviceDataFile("p.dt", program, 5, 11));
		byte[] first = File.ReadAllBytes(folder + "p.dt");
		byte[] groups = {0xad, 0xde, 0x00, 0x90, 0x64, 0x90, 0x01, 0x90, 0x00, 0x92, 0x2c, 0x01, 0x65, 0x90, 0x64, 0x90, 0x0c, 0x91, 0x65, 0x90,
			0x64, 0x90, 0x80, 0x90, 0x81, 0x90, 0x65, 0x90, 0x64, 0x90, 0x00, 0x90, 0x65, 0x90};
		Assert.Equal(6 + (6 + 5 * 4 + 11 * 2) * 2, first.Length);
		Assert.Equal(groups, first.Take(groups.Length));
		Assert.All(first.Skip(groups.Length).Take(first.Length - groups.Length - 2), b => Assert.Equal(0, b));
		Assert.Equal(new byte[] {0x00, 0x80}, first.Skip(first.Length - 2));
		FileIO.SaveDeviceDataFile("p.dt", program, 5, 11);
		Assert.Equal(first, File.ReadAllBytes(folder + "p.dt"));
	}

	[Fact]
	public void AudioFilePacksRecordingsInListOrderAndRefusesOversizeOnTheRobot() {
		Editor.Record("a", Enumerable.Repeat((byte)1, 100).ToArray());
		Editor.Record("b", Enumerable.Repeat((byte)2, 200).ToArray());
		Assert.Equal(-1, FileIO.SaveAudioRecordDataFile("p.ad", new ArrayList {"b", "a"}));
		byte[] packed = File.ReadAllBytes(folder + "p.ad");
		// The header is three ints: the count 2, then 12 and 212, where b's 200 bytes and a's 100
		// bytes begin. List order, not name order, places them, giving 12 + 200 + 100 = 312 bytes.
		Assert.Equal(new[] {2, 12, 212}, Enumerable.Range(0, 3).Select(i => System.BitConverter.ToInt32(packed, i * 4)));
		Assert.Equal(312, packed.Length);
		Assert.Equal(2, packed[12]);
		Assert.Equal(1, packed[212]);

		Editor.Record("big", new byte[FileIO.FLASH_AUDIO_SIZE_MAX + 1]);
		// With a RED robot plugged in, a recording one byte over FLASH_AUDIO_SIZE_MAX gives -2,
		// and a null list gives 0.
		DinoHardwareCommand.Plug(FileIO.RobotType.RED);
		Assert.Equal(-2, FileIO.SaveAudioRecordDataFile("big.ad", new ArrayList {"big"}));
		Assert.Equal(0, FileIO.SaveAudioRecordDataFile("none.ad", null));
	}

	[Fact]
	public void SavedProgramLoadsBackAndListsInPagesOfEight() {
		Assert.Null(FileIO.getBehaviourFile());
		string[] groups = {"icn_start", "icn_output_moveforward#icn_input_btn", ""};
		FileIO.SaveFile("P0.bh", new UserData { CommandStr = groups });
		Assert.Equal(groups, FileIO.LoadFile("P0"));
		// Nine programs fill one page of eight and start a second; names come back without .bh in
		// an order the test doesn't fix, hence the sort.
		for (int i = 1; i < 9; i++) FileIO.SaveFile("P" + i + ".bh", new UserData { CommandStr = groups });
		string[][] pages = FileIO.getBehaviourFile();
		Assert.Equal(new[] {8, 1}, pages.Select(p => p.Length));
		Assert.Equal(Enumerable.Range(0, 9).Select(i => "P" + i), pages.SelectMany(p => p).OrderBy(n => n));
	}

	[Fact]
	public void NewNamePassesOverShortAndOtherNamesAndTheTickOffersIt() {
		// An empty folder gives MY PROGRAM 01; later A and NOTES are passed over and MY PROGRAM 07
		// makes the next name 08, which the scene's name panel also offers.
		Assert.Equal("MY PROGRAM 01", FileIO.NewFileName());
		File.WriteAllText(folder + "A.bh", "");
		File.WriteAllText(folder + "NOTES.bh", "");
		File.WriteAllText(folder + "MY PROGRAM 07.bh", "");
		Assert.Equal("MY PROGRAM 08", FileIO.NewFileName());
		Editor e = new Editor(false);
		e.Start();
		Assert.Contains("FileName=[MY PROGRAM 08]", e.Run("click Button3DTick"));
	}

	[Fact]
	public void ConflictTableLetsTwoDifferentCommandsShareAStep() {
		Editor e = new Editor(false);
		e.Start();
		// After a move is dropped at 1.0, child 1 holds it. Another move or a sound there
		// conflicts, a turn doesn't, and step 2 is still free.
		e.Run("drag 1.0 icn_output_moveforward");
		main m = Camera.main.GetComponent<main>();
		Assert.False(m.CheckConflict(m.palletteDrops.GetChild(2), "icn_output_moveforward"));
		Assert.False(m.CheckConflict(m.palletteDrops.GetChild(1), "icn_output_turn90r"));
		Assert.True(m.CheckConflict(m.palletteDrops.GetChild(1), "icn_output_moveforward"));
		Assert.True(m.CheckConflict(m.palletteDrops.GetChild(1), "icn_sound_roar"));
	}

	[Fact]
	public void FileNameKeepsLettersDigitsAndSingleSpaces() {
		Editor e = new Editor(false);
		e.Start();
		// The caret starts after all 14 raw characters and must come back as 9; spaces at the
		// ends, dashes and '!' go, and the double space shrinks to one.
		int caret = 14;
		Assert.Equal("MyProg 7", Camera.main.GetComponent<main>().fileNameValidation("  My--Prog!  7", ref caret));
		Assert.Equal(9, caret);
	}
}
