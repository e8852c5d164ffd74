
public partial class SoundManager
{
	/// <summary>
	/// NEKO is 0, the index of the single clip that TitleScene puts in Voice.
	/// </summary>
	public enum ENUM_VOICE : int{
		NEKO,
		NONE = 99,
	};
}
