namespace MelneBex.Forms
{
    /// <summary>
    /// Kind of a tip; it sets the tip's background colour.
    /// </summary>
    public enum TipsState
    {
        Default,
        Success,
        Warning,
        Error
    }
}
