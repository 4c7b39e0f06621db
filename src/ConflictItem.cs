using System.Linq;

public static class ConflictItem {
	static string[] commands = {"icn_output_moveforward","icn_output_turn90r","icn_output_turn90l","icn_output_stop","icn_output_turn180r","icn_output_turn180l","icn_output_sound","icn_output_comair","icn_output_eyes","icn_output_timer","icn_input_comair","icn_input_btn","icn_input_sound","icn_input_servo"};

	// row[0] is a command, the rest the commands that may share its step: any other, never itself
	public static string[][] conflictItem = commands.Select(c => new string[] {c}.Concat(commands.Where(other => other != c)).ToArray()).ToArray();
}
