using UnityEngine;

namespace Brilalia
{
    /// <summary>
    /// The app's languages, with the numeric values of SystemLanguage.
    /// </summary>
    public enum Language
    {
        English = SystemLanguage.English,
        Korean = SystemLanguage.Korean
    }
}
