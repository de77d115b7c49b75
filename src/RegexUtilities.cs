using System.Text.RegularExpressions;

public class RegexUtilities
{
    /// <summary>
    /// One @ between a local part and a dotted domain, with no spaces.
    /// </summary>
    public bool IsValidEmail(string strIn)
    {
        return !string.IsNullOrEmpty(strIn) && Regex.IsMatch(strIn, @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
    }
}
