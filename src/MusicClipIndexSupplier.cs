/// <summary>
/// Callback type that maps a scene name string to an integer clip index.
/// </summary>
public delegate int MusicClipIndexSupplier(string sceneName);
