/// <summary>
/// The key-source radio group's indexes.
/// </summary>
public enum KeySource
{
    Online = 0,
    Manual = 1
}
