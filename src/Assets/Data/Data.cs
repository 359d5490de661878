namespace Assets.Data {
	public enum ELanguage
	{
		ENGLISH,
		GERMAN,
		FRENCH,
		SPANISH,
		JAPANESE,
		DANISH,
		NORWEGIAN,
		SWEDISH
	};

	// Enum of face ids
	public enum FaceEnum : int
	{
		/// <summary>
		/// Later ids count up from this zero, so TERRIFIED is 6; reordering shifts every later
		/// value.
		/// </summary>
		HAPPY = 0,
		UNFACED,
		STRAINED,
		SURPRISED,
		AMAZED,
		SUNGLASSES,
		TERRIFIED,
	}

}
