global using ColoredLogs;

namespace ColoredLogs
{
    /// <summary>Colours of log lines and texts, written as rich-text colour tags.</summary>
    public enum Colors { blue, darkblue, green, grey, red, white, yellow }

    /// <summary>Colours of the hint and error texts under input fields.</summary>
    public enum ErrorColor { red, green, lightgreen, gray, yellow }

    public static class ColoredText
    {
        public static string Colored(this string text, Colors color)
        {
            return "<color=" + color + ">" + text + "</color>";
        }

        public static string Colored(this string text, ErrorColor color)
        {
            string tag = color == ErrorColor.lightgreen ? "#90EE90" : color == ErrorColor.gray ? "grey" : color.ToString();
            return "<color=" + tag + ">" + text + "</color>";
        }
    }
}
