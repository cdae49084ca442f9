/// <summary>
/// Settings the host app sets for the whole game.
/// </summary>
public class SystemSetting {
    public static int SystemLanguage;
}
