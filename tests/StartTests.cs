/*
 * Checks that a new Editor's start screen shows the disconnected label, the palette, the program
 * and the top marker.
 */
using Xunit;

public class StartTests {
	[Fact]
	public void StartShowsPaletteProgramAndDisconnectedLabel() {
		string screen = new Editor().Start();
		Assert.Contains("label: Robot is Disconnected", screen);
		Assert.Contains("palette PalletteCommand: icn_output_moveforward icn_output_turn90r", screen);
		// Matches the exact newline-joined text, so step 1 must directly follow step 0.
		Assert.Contains("step 0: icn_start\nstep 1: (empty)\n", screen);
		Assert.Contains("top: -icn_start-", screen);
	}
}
