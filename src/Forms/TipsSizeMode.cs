namespace MelneBex.Forms
{
    /// <summary>
    /// Font size of a tip: Small 9pt, Medium 10.5pt, Large 12pt.
    /// </summary>
    public enum TipsSizeMode
    {
        Small,
        Medium,
        Large
    }
}
