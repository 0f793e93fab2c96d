/// <summary>
/// Tells ButtonFinish whether to go to the preview level or reload this one.
/// </summary>
public enum State
{
    Next,
    Restart
}
