/// <summary>
/// Two build kinds, Reliase and Debug, numbered 0 and 1.
/// </summary>
public enum BuildType {
	Reliase,
	Debug
}
