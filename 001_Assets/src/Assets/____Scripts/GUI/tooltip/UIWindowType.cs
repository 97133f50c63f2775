/// <summary>
/// Two values: Window is 0 and the default, and Panel is 1.
/// </summary>
public enum UIWindowType {
	Window,
	Panel
}
