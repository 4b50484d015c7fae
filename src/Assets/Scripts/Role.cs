/// <summary>
/// Named role indices; SPECTATOR (7) is one past the seven role prefabs.
/// </summary>
public static class Role
{
    public const int REPORTER = 0;
    public const int GUARD = 4;
    public const int ENGINEER = 6;
    public const int SPECTATOR = 7;
}
