using UnityEngine;

public class AppearanceManager : MonoBehaviour
{
    /// <summary>
    /// Gives the colour of the saved appearance.
    /// </summary>
    public static Color SetColor(Color light, Color dark)
    {
        return AccountManager.userData.appearance == AccountManager.AppearanceMode.dark ? dark : light;
    }
}
