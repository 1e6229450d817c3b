/// <summary>
/// An enum that declares no members, so it names no values.
/// </summary>
public enum WIN_VALUES
{
}
