/// <summary>
/// Keeps what must outlive a level reload. WelcomeScreen is true until Start is pressed, so a
/// reload from RestartGame skips the welcome screen.
/// </summary>
public static class Persistent
{
    public static bool WelcomeScreen = true;
}
