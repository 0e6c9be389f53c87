/// <summary>
/// Callback type taking no arguments and returning nothing, for language loading.
/// </summary>
public delegate void LanguageLoadCallback();
