/// <summary>
/// Callback type that maps a scene name string to a clip name string.
/// </summary>
public delegate string MusicClipNameSupplier(string sceneName);
