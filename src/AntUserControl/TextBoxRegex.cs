using System.Windows.Forms;

namespace AntUserControl
{
    /// <summary>
    /// 带正则的文本框: a TextBox that carries the regular expression its value must match.
    /// The handlers check Regex.IsMatch(Text, PatternString) before they send; the default ""
    /// matches any text.
    /// </summary>
    public class TextBoxRegex : TextBox
    {
        public string PatternString { get; set; } = "";
    }
}
