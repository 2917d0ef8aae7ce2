/*
 * Pairs horizontal and vertical orientation with each of four screen proportions.
 */
namespace AlmeVik {
	public enum ScreenMode {
		HORIZONTAL_16_9,
		VERTICAL_16_9,
		HORIZONTAL_16_10,
		VERTICAL_16_10,
		HORIZONTAL_4_3,
		VERTICAL_4_3,
		HORIZONTAL_800_480,
		VERTICAL_800_480
	}
}
