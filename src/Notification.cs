/// <summary>
/// Defines a parameterless void callback type that any matching method or lambda fits.
/// </summary>
internal delegate void Notification();
