public static class Constants {
	// The order of main.languageID
	public enum languageType {
		Eng,
		French,
		SpanishMexico,
		Dutch
	}
}
