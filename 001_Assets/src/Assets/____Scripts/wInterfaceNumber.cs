/// <summary>Effect that plays a wNumber.</summary>
public interface wInterfaceNumber {
	/// <summary>
	/// Each call hands the effect the wNumber it should play on.
	/// </summary>
	void Play(wNumber number);
}
