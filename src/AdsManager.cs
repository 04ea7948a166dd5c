/// <summary>
/// Parameterless delegate type for ad-data events; handlers take no arguments and return nothing.
/// </summary>
public delegate void EventAdData();
