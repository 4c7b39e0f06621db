public static class ComairCommand {
	// {label, receive value, send value}: the value is the robot's command byte, clear of the other codes
	public static string[][] command = {
		new string[] {"ANY", "64", "80"},
		new string[] {"A0", "65", "81"},
		new string[] {"A1", "66", "82"},
		new string[] {"A2", "67", "83"},
		new string[] {"P0", "68", "84"},
		new string[] {"P1", "69", "85"},
		new string[] {"P2", "70", "86"}
	};
}
