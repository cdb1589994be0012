using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Gives the text of the saved language.
    /// </summary>
    public static string SetText(string deutsch, string englisch)
    {
        return AccountManager.userData.language == AccountManager.Languages.englisch ? englisch : deutsch;
    }
}
