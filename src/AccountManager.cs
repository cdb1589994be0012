using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the user's settings and the passwords of the access levels. The settings are saved as a
/// file under Application.persistentDataPath, so they outlive a restart.
/// </summary>
public class AccountManager : MonoBehaviour
{
    public enum PermissionState
    {
        basic,
        school,
        klasse
    }
    public enum AppearanceMode
    {
        light,
        dark
    }
    public enum Languages
    {
        deutsch,
        englisch
    }

    public static UserData userData = UserData.Get();

    // Passwords.txt: first line the Vertretungsplan password, second line the class password.
    static readonly string[] passwords = File.ReadAllLines(Application.dataPath + "/Passwords.txt");
    public static string permissionSchoolPassword = passwords[0];
    public static string permissionClassPassword = passwords[1];

    public class UserData
    {
        public string username = string.Empty;
        public string klasse = string.Empty;
        public PermissionState permissionState;
        public AppearanceMode appearance;
        public Languages language;

        static string Pfad()
        {
            return Application.persistentDataPath + "/userData.json";
        }

        /// <summary>
        /// Reads the saved data into AccountManager.userData. Without a saved file the defaults
        /// stay: no name, no class, basic, light and German.
        /// </summary>
        public static UserData Get()
        {
            userData = File.Exists(Pfad()) ? JsonUtility.FromJson<UserData>(File.ReadAllText(Pfad())) : new UserData();
            return userData;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Pfad(), JsonUtility.ToJson(userData));
        }
    }
}
