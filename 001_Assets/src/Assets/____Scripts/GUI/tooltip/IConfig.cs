/// <summary>Editor configurator that exports/imports its data file.</summary>
public interface IConfig {
	string Description { get; }
	string PathFileData { get; }
	bool Export();
	bool Import();
}

/// <summary>Object stored in a Config.</summary>
public interface IConfigSerializable<T> {
	T Deserialize(Config configSource);
	Config Serialize(Config configTarget = null);
}
