namespace Zensator.UI
{
    /// <summary>
    /// The game's button type; nothing of it is used yet.
    /// </summary>
    public class JUIButton
    {
    }
}
