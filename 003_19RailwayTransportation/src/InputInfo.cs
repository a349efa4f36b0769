/*
 * Carries two settable integers: an escort count and an axis value.
 */
namespace TMCalcExtended
{
	class InputInfo
	{
		public int EscortCount { get; set; }

		public int Axis { get; set; }
	}
}
