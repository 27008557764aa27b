/*
 * Accepts a trimmed address with one @, no inner whitespace, and a dot then two or more letters at
 * the end; null or empty fails.
 */
using System.Text.RegularExpressions;

public static class EmailValidator
{
    static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[A-Za-z]{2,}$");

    public static bool EmailIsValid(string email)
    {
        return !string.IsNullOrEmpty(email) && EmailPattern.IsMatch(email.Trim());
    }
}
