// Stand-in for the PreciseLocale plugin: the phone's language and region from the current culture.
using System.Globalization;

public static class PreciseLocale
{
    /// <summary>Language and region as ll_RR, for example pt_BR.</summary>
    public static string GetLanguageID() => CultureInfo.CurrentUICulture.Name.Replace('-', '_');
}
