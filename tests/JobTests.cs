/*
 * Drives the editor end to end: each test instance gets a fresh Editor, started in the
 * constructor, sends typed commands and checks the text screen returned. In those commands S.C
 * names column C of step S, and step 0 holds icn_start. Pressing a command first crosses it and a
 * second press removes it. Tests that record sounds call Start again so the new recordings reach
 * the palettes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// One short test a job, driven through the example's scene and typed commands.
public class JobTests {
	readonly Editor e = new Editor();
	static readonly string folder = FileIO._FileLocation + Path.DirectorySeparatorChar;

	public JobTests() {
		e.Start();
	}

	[Fact]
	public void BuildByDragging() {
		// Only one stop is listed, the one dropped below step 2, so the drop above step 0 places
		// nothing; the drop above step 1 pushes the first move down to step 2.
		e.Run("drag 1.0 icn_output_moveforward", "drag 1.0 above icn_output_turn90l", "drag 0.0 above icn_output_stop", "drag 2.0 below icn_output_stop");
		Assert.Contains("step 1: icn_output_turn90l\nstep 2: icn_output_moveforward\nstep 3: icn_output_stop\nstep 4: (empty)\n", e.screen);
		e.Run("drag 2.0 icn_function_link", "drag 2.0 icn_function_link", "drag 2.0 icn_function_link");
		Assert.Contains("step 2: icn_output_moveforward | (empty) | (empty)\nstep 3: icn_output_stop\n", e.screen);
		// The second move is not put beside the first: column 1 of step 2 stays empty, the move
		// becomes a new step 3 and pushes stop to step 4, while the button input fills column 2.
		e.Run("drag 2.1 icn_output_moveforward", "drag 2.2 icn_input_btn");
		Assert.Contains("step 2: icn_output_moveforward | (empty) | icn_input_btn\nstep 3: icn_output_moveforward\nstep 4: icn_output_stop\nstep 5: (empty)\n", e.screen);
		// The top line lists every placed command in order, start first, reading each step's
		// columns left to right and skipping empty ones.
		Assert.Contains("top: -icn_start-icn_output_turn90l-icn_output_moveforward-icn_input_btn-icn_output_moveforward-icn_output_stop-\n", e.screen);
	}

	[Fact]
	public void Delay() {
		// 45 seconds is refused with a message and the timer panel stays open; after closing the
		// message, 0 minutes 12 seconds is accepted and the step's name carries the 12.
		e.Run("drag 1.0 icn_output_timer", "type TimerSec 45", "click TimerOK");
		Assert.Contains("message: Maximum timeout is 30 seconds", e.screen);
		Assert.Contains("panel TimerPanel", e.screen);
		e.Run("click MessageClose", "type TimerMin 00", "type TimerSec 12", "click TimerOK");
		Assert.Contains("step 1: icn_output_timer_12\n", e.screen);
		Assert.DoesNotContain("panel TimerPanel", e.screen);
		Assert.Contains("run: stopped", e.Run("click Button3DPlay", "wait 3", "click Button3DClose", "wait 2"));
	}

	[Fact]
	public void EyeColour() {
		e.Run("drag 1.0 icn_output_eyes", "pick 255 0 128", "click ColorOK");
		// Picking 255, 0, 128 must give the suffix 20 << 10 | 10, that is 20490.
		Assert.Contains("step 1: icn_output_eyes_" + (20 << 10 | 10) + "\n", e.screen);
	}

	[Fact]
	public void SoundChoiceAndPreview() {
		e.Run("drag 1.0 icn_output_sound");
		// Roar starts selected, marked with *, clicking a sound only previews it, and SoundOK sets
		// the choice.
		Assert.Contains("panel AudioSelectPanel: PLAY OR CREATE A SOUND FILE [roar*] [growl] [chomp] [SoundOK]", e.screen);
		Assert.Contains("sound: growl (playing)", e.Run("click growl"));
		e.Run("click SoundOK");
		Assert.Contains("step 1: icn_sound_growl\n", e.screen);
		Assert.Contains("sound: chomp (playing)", e.Run("click ButtonPalletteSound", "click icn_sound_chomp"));
		// Two presses remove the growl from step 1; a newly dropped sound command then preselects
		// roar again rather than the last choice, so OK gives roar.
		Assert.Contains("[roar*] [growl] [chomp] [SoundOK]", e.Run("press 1.0", "press 1.0", "click ButtonPalletteCommand", "drag 1.0 icn_output_sound"));
		Assert.Contains("step 1: icn_sound_roar\n", e.Run("click SoundOK"));
	}

	[Fact]
	public void SendAndReceiveData() {
		e.Run("drag 1.0 icn_input_comair");
		// ANY starts selected; A1 then gives code 66 (0x42), and P2 on the output side, whose
		// panel starts on A0, gives 86.
		Assert.Contains("[ANY*] [A0] [A1] [A2] [P0] [P1] [P2] [ReceiveOK]", e.screen);
		e.Run("click A1", "click ReceiveOK", "drag 2.0 icn_output_comair");
		Assert.Contains("panel ComairOutputSelectPanel: [A0*] [A1]", e.screen);
		e.Run("click P2", "click SendOK");
		Assert.Contains("step 1: icn_input_comair_66\nstep 2: icn_output_comair_86\n", e.screen);
	}

	[Fact]
	public void RemoveOneCommand() {
		e.Run("drag 1.0 icn_output_moveforward", "drag 1.0 icn_function_link", "drag 1.1 icn_output_turn90r", "drag 2.0 icn_output_stop");
		Assert.Contains("step 1: icn_output_moveforward | icn_output_turn90r (crossed)\n", e.Run("press 1.1"));
		// Crossing stop clears the cross on turn90r, so one command at a time is crossed.
		Assert.Contains("step 1: icn_output_moveforward | icn_output_turn90r\nstep 2: icn_output_stop (crossed)\n", e.Run("press 2.0"));
		// A second press removes a crossed command: stop goes, then turn90r is crossed and
		// removed, and step 2 becomes the trailing empty step.
		e.Run("press 2.0", "press 1.1", "press 1.1");
		Assert.Contains("step 0: icn_start\nstep 1: icn_output_moveforward\nstep 2: (empty)\n", e.screen);
		Assert.Contains("top: -icn_start-icn_output_moveforward-\n", e.screen);
	}

	[Fact]
	public void DeleteAll() {
		// Pressing start at 0.0 asks first; DeleteNo keeps the program and DeleteYes leaves start
		// and one empty step.
		e.Run("drag 1.0 icn_output_moveforward", "drag 2.0 icn_output_stop", "press 0.0", "click DeleteNo");
		Assert.Contains("step 2: icn_output_stop\n", e.screen);
		Assert.Contains("panel DeleteAllPanel: ARE YOU SURE", e.Run("press 0.0"));
		e.Run("click DeleteYes");
		Assert.Contains("step 0: icn_start\nstep 1: (empty)\nrobot", e.screen);
	}

	[Fact]
	public void PlayInTheSimulator() {
		// A linked step with an empty column blocks the run: a message appears and the run stays
		// stopped.
		e.Run("drag 1.0 icn_output_moveforward", "drag 1.0 icn_function_link", "click Button3DPlay");
		Assert.Contains("message: There is empty commnad in row", e.screen);
		Assert.Contains("run: stopped", e.screen);
		// Step 1 is a move with a button input, step 2 a right turn, step 3 a move with a sound
		// input, step 4 red eyes with the default roar, and step 5 an 8-second timer.
		e.Run("click MessageClose", "drag 1.1 icn_input_btn", "drag 2.0 icn_output_turn90r", "drag 3.0 icn_output_moveforward", "drag 3.0 icn_function_link", "drag 3.1 icn_input_sound",
			"drag 4.0 icn_output_eyes", "pick 255 0 0", "click ColorOK", "drag 4.0 icn_function_link", "drag 4.1 icn_output_sound", "click SoundOK",
			"drag 5.0 icn_output_timer", "type TimerSec 8", "click TimerOK");
		Assert.Contains("panel IcnInputPanel: DOES MICRONOID RECEIVE BUTTON INPUT", e.Run("click Button3DPlay", "wait 3"));
		// After No, the run reaches the sound input question with the robot still idle at the
		// origin.
		e.Run("click InputNo", "wait 5");
		Assert.Contains("DOES MICRONOID RECEIVE SOUND DATA", e.screen);
		Assert.Contains("robot: RobotRed at (0, 0, 0) heading 0 animation Idle", e.screen);
		// Button3DPlay during a run pauses it, freezing the robot mid-walk at (1, 0, 0) with
		// heading 90.
		e.Run("click InputYes", "click Button3DPlay", "wait 6");
		Assert.Contains("robot: RobotRed at (1, 0, 0) heading 90 animation WalkForward\nrun: paused\n", e.screen);
		// A second click resumes, and within 0.2 seconds step 4 sets the red eyes and plays roar.
		e.Run("click Button3DPlay", "wait 0.2");
		Assert.Contains("eyes: 255,0,0\nsound: roar (playing)", e.screen);
		// Five seconds on, the 8-second timer still holds the run; seven more end it, resetting
		// the robot's place, heading and white eyes.
		Assert.Contains("run: playing", e.Run("wait 5"));
		Assert.Contains("robot: RobotRed at (0, 0, 0) heading 0 animation Reset\nrun: stopped\neyes: 255,255,255", e.Run("wait 7"));
		// Closing the simulator half a second into a new run stops it and leaves no input panel
		// open.
		e.Run("click Button3DPlay", "wait 0.5", "click Button3DClose", "wait 3");
		Assert.Contains("run: stopped", e.screen);
		Assert.DoesNotContain("panel IcnInputPanel", e.screen);
	}

	[Fact]
	public void SaveAndDownload() {
		Editor.Record("hi", new byte[] {1, 2, 3, 4, 5, 6, 7, 8, 9, 10});
		Editor.Record("yo", new byte[] {20, 21, 22, 23, 24, 25});
		// Restarting after the recordings lets the sound palette offer icn_sound_yo and
		// icn_sound_hi.
		e.Start();
		e.Run("drag 1.0 icn_output_moveforward", "click ButtonPalletteSound", "drag 2.0 icn_sound_yo", "drag 3.0 icn_sound_hi", "click Button3DTick");
		Assert.Contains("FileName=[MY PROGRAM 01]", e.screen);
		// An empty name is refused; a typed name is filtered to letters, digits and single spaces,
		// so My-Robot!!  1 becomes MyRobot 1.
		Assert.Contains("message: Filename is empty!", e.Run("type FileName", "click SaveTick"));
		Assert.Contains("FileName=[MyRobot 1]", e.Run("click MessageClose", "type FileName My-Robot!!  1"));
		Assert.Contains("message: PROGRAM SAVED IN COMPUTER. PLEASE CONNECT ROBOT TO DOWNLOAD", e.Run("click SaveTick"));
		Assert.True(File.Exists(folder + "MyRobot 1.bh"));
		Assert.False(File.Exists(folder + "MyRobot 1.dt"));
		e.Run("connect RED", "click MessageClose", "click ButtonPalletteCommand", "drag 4.0 icn_output_stop", "click Button3DTick", "type FileName MyRobot 1", "click SaveTick");
		Assert.Contains("MyRobot 1 already exists.\nDo you want to replace it?", e.screen);
		Assert.Contains("message: Program downloaded.", e.Run("click OverwriteYes"));
		byte[] packed = File.ReadAllBytes(folder + "MyRobot 1.ad");
		// Recordings are packed in program order, yo before hi: count 2, offsets 12 and 18, then
		// yo's six bytes and the start of hi's.
		Assert.Equal(new byte[] {2, 0, 0, 0, 12, 0, 0, 0, 18, 0, 0, 0, 20, 21, 22, 23, 24, 25, 1, 2}, packed.Take(20));
		Assert.True(DinoHardwareCommand.verify(folder + "MyRobot 1.ad", packed.Length, FileIO.FLASH_AUDIO_OFFSET));
		Assert.True(DinoHardwareCommand.verify(folder + "MyRobot 1.dt", (int)new FileInfo(folder + "MyRobot 1.dt").Length, (int)FileIO.DEVICE_TYPE.ROBOT));
		Assert.Contains("palette PalletteFile: MyRobot 1\n", e.Run("click ButtonPalletteFile"));
	}

	[Fact]
	public void DownloadAgainALoadedProgramOrNameAChangedOne() {
		Editor.Record("one", new byte[] {1, 1, 1});
		Editor.Record("two", new byte[] {2, 2, 2, 2});
		e.Start();
		e.Run("connect RED", "click ButtonPalletteSound", "drag 1.0 icn_sound_one", "click Button3DTick", "type FileName A", "click SaveTick", "click MessageClose");
		e.Run("press 0.0", "click DeleteYes", "drag 1.0 icn_sound_two", "click Button3DTick", "type FileName B", "click SaveTick", "click MessageClose");
		int size = (int)new FileInfo(folder + "A.ad").Length;
		// A was downloaded with recording one, then B replaced it on the robot with recording two,
		// so A's audio no longer verifies.
		Assert.False(DinoHardwareCommand.verify(folder + "A.ad", size, FileIO.FLASH_AUDIO_OFFSET));
		// A program reloaded from the file palette downloads straight away on the tick, with no
		// name panel, and its audio verifies again.
		e.Run("click ButtonPalletteFile", "click A", "click Button3DTick");
		Assert.Contains("message: Program downloaded.", e.screen);
		Assert.DoesNotContain("panel BehaviourPanel", e.screen);
		Assert.True(DinoHardwareCommand.verify(folder + "A.ad", size, FileIO.FLASH_AUDIO_OFFSET));
		// Once the loaded program changes, the tick asks for a name again, offering MY PROGRAM 01
		// although A and B exist.
		e.Run("click MessageClose", "click ButtonPalletteCommand", "drag 2.0 icn_output_stop", "click Button3DTick");
		Assert.Contains("panel BehaviourPanel: NAME YOUR BEHAVIOUR FileName=[MY PROGRAM 01]", e.screen);
	}

	[Fact]
	public void LoadASavedProgram() {
		e.Run("drag 1.0 icn_output_moveforward", "drag 1.0 icn_function_link", "drag 1.1 icn_output_turn90l", "drag 2.0 icn_output_timer", "type TimerSec 12", "click TimerOK");
		// The listing between step 0 and the robot line is kept to compare after reloading P; the
		// loaded timer can then be crossed like a dragged one.
		string program = e.Run("click Button3DTick", "type FileName P", "click SaveTick", "click MessageClose").Split("step 0")[1].Split("robot")[0];
		e.Run("press 0.0", "click DeleteYes", "click ButtonPalletteFile");
		Assert.Contains("palette PalletteFile: P\n", e.screen);
		Assert.Contains("step 0" + program + "robot", e.Run("click P"));
		Assert.Contains("step 2: icn_output_timer_12 (crossed)", e.Run("press 2.0"));
	}

	[Fact]
	public void PaletteTabsAndPages() {
		// Six recordings plus roar, growl and chomp make nine sounds: eight on the first page and
		// rec6 alone on the next.
		foreach (int i in Enumerable.Range(1, 6)) Editor.Record("rec" + i, new byte[] {1});
		e.Start();
		Assert.Contains("palette PalletteSound: icn_sound_roar icn_sound_growl icn_sound_chomp icn_sound_rec1 icn_sound_rec2 icn_sound_rec3 icn_sound_rec4 icn_sound_rec5\n", e.Run("click ButtonPalletteSound"));
		Assert.Contains("palette PalletteSound: icn_sound_rec6\n", e.Run("click PageNext", "click PageNext"));
		Assert.Contains("palette PalletteSound: icn_sound_roar", e.Run("click PagePrevious", "click PagePrevious"));
		Assert.Contains("palette PalletteFile:\n", e.Run("click ButtonPalletteFile"));
		Assert.Contains("palette PalletteCommand: icn_output_moveforward", e.Run("click ButtonPalletteCommand"));
	}

	[Fact]
	public void RobotModel() {
		// Unplugged, the model buttons switch the robot; with GREEN connected, clicking the red
		// one still shows the green robot.
		Assert.Contains("robot: RobotBlue", e.Run("click ButtonBlueRobot"));
		e.Run("connect GREEN", "click ButtonRedRobot");
		Assert.Contains("robot: RobotGreen", e.screen);
	}

	[Fact]
	public void LanguagePersistsAndTranslates() {
		// Language 3 gives Dutch on the connection label and the delete panel, and a second editor
		// on the same folder starts in Dutch too.
		Assert.Contains("label: Robot is niet verbonden", e.Run("choose LanguageDropdown 3"));
		Assert.Contains("WEET JE ZEKER DAT JE HET HELE PROGRAMMA WILT VERWIJDEREN? [DeleteYes] JA [DeleteNo] NEE", e.Run("press 0.0"));
		Assert.Contains("label: Robot is niet verbonden", new Editor(false).Start());
	}

	[Fact]
	public void CameraToggles2DAnd3D() {
		Assert.Contains("camera: 2D", e.Run("click ButtonCamera"));
		Assert.Contains("camera: 3D", e.Run("click ButtonCamera"));
	}

	[Fact]
	public void ConnectionLabelAndModel() {
		e.Run("connect BLUE");
		Assert.Contains("label: A.C.E. Robot Connected", e.screen);
		Assert.Contains("robot: RobotBlue", e.screen);
		// A connected BLUE robot offers its own three sounds in place of roar, growl and chomp.
		Assert.Contains("palette PalletteSound: icn_sound_laser icn_sound_siren icn_sound_whistle\n", e.Run("click ButtonPalletteSound"));
		Assert.Contains("label: Robot is Disconnected", e.Run("disconnect"));
	}

	[Fact]
	public void DescriptionsOnHover() {
		Assert.Contains("description: LEFT U-TURN", e.Run("hover icn_output_turn180l"));
		Assert.Contains("description: SAVED PROGRAMS", e.Run("hover ButtonPalletteFile"));
		// Hover text follows the language, 2 giving Spanish, and hovering nothing shows no
		// description.
		Assert.Contains("description: COLOR DE OJOS", e.Run("choose LanguageDropdown 2", "hover icn_output_eyes"));
		Assert.DoesNotContain("description:", e.Run("hover"));
	}

	[Fact]
	public void FirmwarePanelStartsTheRobotUpdater() {
		// The updater is a script four folders above the build output, and its path is written
		// where FileIO.RobotUpdaterPathLocation points.
		string updater = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/robot-updater.sh"));
		File.WriteAllText(FileIO.RobotUpdaterPathLocation, updater);
		// The host runs as its own process with redirected input and output; the commands end with
		// quit and the input is closed so the process exits and ReadToEnd returns.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process p = Process.Start(start)) {
			p.StandardInput.Write("click ButtonFirmware\nclick RobotUpdaterSoftware\nquit\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.Contains("panel FirmwareUpdatePanel: [RobotUpdaterSoftware] [FirmwareClose]", output);
			Assert.Contains("Robot updater started", output);
		}
	}
}
