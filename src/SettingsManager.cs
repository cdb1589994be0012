/*
 * Runs the settings screen: switching sub screens and handling the username, class, appearance,
 * language and access level. SaveUsername, SaveKlasse, SetAppearanceMode and SetLanguage write
 * their value into AccountManager.userData and call UserData.Save. SetUpSettingsScreen fills the
 * screen from the stored data by calling the setters. The access level takes two steps:
 * SetPermissionsState only stages a choice in tempSelectedPermissions. SavePermissionsState,
 * called directly or by the Return key through WaitForEnter, then checks the password when the
 * level goes up and stores the choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using TMPro;


public class SettingsManager : MonoBehaviour
{
    public GameObject[] subScreens;

    public TMP_InputField IF_Username;
    public TMP_InputField IF_Password;
    public TMP_InputField IF_Klasse;

    public TextMeshProUGUI IF_Username_Placeholder;
    public TextMeshProUGUI IF_Klasse_Placeholder;

    public TextMeshProUGUI txt_Error;
    public TextMeshProUGUI txt_Success;
    public TextMeshProUGUI txt_username_description;
    public TextMeshProUGUI txt_permissions_description;
    public TextMeshProUGUI txt_permissions_password_description;
    public TextMeshProUGUI txt_permissions_basic;
    public TextMeshProUGUI txt_permissions_school;
    public TextMeshProUGUI txt_permissions_class;

    public Button bt_light;
    public Button bt_dark;
    public Button bt_deutsch;
    public Button bt_english;
    public Image Image_btSavePerms;

    public GameObject image_Basic;
    public GameObject image_School;
    public GameObject image_Class;
    public GameObject ConfirmSubScreen;

    public Color colorSelected;

    /// <summary>
    /// Level picked in SetPermissionsState but not yet stored; SavePermissionsState compares it
    /// with the stored level.
    /// </summary>
    private AccountManager.PermissionState tempSelectedPermissions;

    /// <summary>
    /// Exactly one sub screen stays active. Sub screen 3 starts waiting for the Return key, which
    /// saves the access level; any other sub screen ends that wait.
    /// </summary>
    public void OpenSubScreen(int index) 
    {
        for (int i = 0; i < subScreens.Length; i++)
        {
            if (i == index)
            {
                subScreens[i].SetActive(true);
            }
            else
            {
                subScreens[i].SetActive(false);
            }
        }

        // Stops every coroutine on this component, so repeated calls never leave two Return waits
        // running.
        StopAllCoroutines();
        if (index == 3)
        {
            StartCoroutine(WaitForEnter());
        }
    }
    public void SetUpSettingsScreen()
    {
        // Opening sub screen 0 also ends any pending Return wait.
        OpenSubScreen(0);

        //Variable Definieren
        AccountManager.UserData userData = AccountManager.UserData.Get();

        //Subscreens bestätigung deactivieren
        ConfirmSubScreen.SetActive(false);

        //Texte zurücksetzen
        txt_Error.text = string.Empty;
        txt_Success.text = string.Empty;

        //Buttons färben
        if (userData.permissionState == AccountManager.PermissionState.basic) { txt_permissions_basic.color = colorSelected; }
        if (userData.permissionState == AccountManager.PermissionState.school) { txt_permissions_school.color = colorSelected; }
        if (userData.permissionState == AccountManager.PermissionState.klasse) { txt_permissions_class.color = colorSelected; }

        // Running the stored values through the setters redraws the screen. SetPermissionsState
        // also stages the stored level, so saving without a new pick keeps it, and the appearance
        // and language setters save the same values again. Only the stored level's label was
        // colored above; SavePermissionsState resets all three labels before coloring.
        SetUsername(userData.username);
        SetKlasse(userData.klasse);
        SetPermissionsState((int)userData.permissionState);
        SetAppearanceMode((int)userData.appearance);
        SetLanguage((int)userData.language);
    }

    /// <summary>
    /// More than one character counts as a name, the same two-character minimum that SaveUsername
    /// checks; the string must not be null.
    /// </summary>
    public void SetUsername(string username)
    {
        if (username.Length > 1)
        {
            IF_Username_Placeholder.text = username;
            txt_username_description.text = LanguageManager.SetText("Das ist dein Name, mit dem wir dich ansprechen", "This will be the name we call you with. Be creative!");
        }
        else
        {
            txt_username_description.text = LanguageManager.SetText("Benutzername zu kurz", "Username too short");
            IF_Username_Placeholder.text = LanguageManager.SetText("Benutzername", "Username");
        }
    }
    public void SaveUsername(string username)
    {
        // Names under two characters only show the message and are not saved: for example, A is
        // rejected and Al is stored.
        if (username.Length < 2) { txt_username_description.text = LanguageManager.SetText("Benutzername zu kurz", "Username too short"); return; }

        // Emptying the field lets the placeholder, now set to the new name, show the stored value.
        IF_Username.text = string.Empty;
        IF_Username_Placeholder.text = username;
        txt_username_description.text = LanguageManager.SetText("Das ist dein Name, mit dem wir dich ansprechen", "This will be the name we call you with. Be creative!");

        AccountManager.userData.username = username;
        AccountManager.UserData.Save();
    }

    /// <summary>
    /// Any non-empty class is shown as the placeholder; an empty one shows the prompt text.
    /// </summary>
    public void SetKlasse(string klasse)
    {
        if (klasse.Length > 0)
        {
            IF_Klasse_Placeholder.text = klasse;
        }
        else
        {
            IF_Klasse_Placeholder.text = LanguageManager.SetText("Deine Klasse", "Your Class");
        }
    }

    /// <summary>
    /// No length check here, so an empty class is stored too.
    /// </summary>
    public void SaveKlasse(string klasse)
    {
        IF_Klasse.text = string.Empty;
        IF_Klasse_Placeholder.text = klasse;

        // Clears VertretungsplanManager's loaded flag on every save, whether or not the class
        // changed.
        VertretungsplanManager.vertretungsplanIsLoaded = false;
        AccountManager.userData.klasse = klasse;
        AccountManager.UserData.Save();
    }
    /// <summary>
    /// Both buttons are first reset to the default text color that AppearanceManager.SetColor gives
    /// for black and white and made clickable. Then the chosen one is colored and disabled so it
    /// can't be picked again. An int matching neither mode leaves both clickable but is still cast
    /// and saved.
    /// </summary>
    public void SetAppearanceMode(int appearance)
    {
        bt_light.GetComponentInChildren<TextMeshProUGUI>().color = AppearanceManager.SetColor(Color.black, Color.white);
        bt_light.enabled = true;

        bt_dark.GetComponentInChildren<TextMeshProUGUI>().color = AppearanceManager.SetColor(Color.black, Color.white);
        bt_dark.enabled = true;

        if (appearance == (int)AccountManager.AppearanceMode.light)
        {
            bt_light.GetComponentInChildren<TextMeshProUGUI>().color = colorSelected;
            bt_light.enabled = false;
        }
        else if (appearance == (int)AccountManager.AppearanceMode.dark)
        {
            bt_dark.GetComponentInChildren<TextMeshProUGUI>().color = colorSelected;
            bt_dark.enabled = false;
        }

        AccountManager.userData.appearance = (AccountManager.AppearanceMode)appearance;
        AccountManager.UserData.Save();
    }

    /// <summary>
    /// Same pattern as SetAppearanceMode, and the button backgrounds are also reset to white before
    /// the chosen one gets colorSelected.
    /// </summary>
    public void SetLanguage(int language)
    {
        bt_deutsch.GetComponentInChildren<TextMeshProUGUI>().color = AppearanceManager.SetColor(Color.black, Color.white);
        bt_deutsch.enabled = true;

        bt_english.GetComponentInChildren<TextMeshProUGUI>().color = AppearanceManager.SetColor(Color.black, Color.white);
        bt_english.enabled = true;

        bt_deutsch.GetComponent<Image>().color = Color.white;
        bt_english.GetComponent<Image>().color = Color.white;

        if (language == (int)AccountManager.Languages.deutsch)
        {
            bt_deutsch.GetComponentInChildren<TextMeshProUGUI>().color = colorSelected;
            bt_deutsch.enabled = false;
            bt_deutsch.GetComponent<Image>().color = colorSelected;
        }
        else if (language == (int)AccountManager.Languages.englisch)
        {
            bt_english.GetComponentInChildren<TextMeshProUGUI>().color = colorSelected;
            bt_english.enabled = false;
            bt_english.GetComponent<Image>().color = colorSelected;
        }

        AccountManager.userData.language = (AccountManager.Languages)language;
        AccountManager.UserData.Save();
    }

    public void SetPermissionsState(int permissions)
    {
        //Alle Images Deactivieren
        image_Basic.SetActive(false);
        image_School.SetActive(false);
        image_Class.SetActive(false);

        //Farben zurücksetzen
        Image_btSavePerms.color = AppearanceManager.SetColor(new Color(0, 0, 0, Image_btSavePerms.color.a), new Color(1, 1, 1, Image_btSavePerms.color.a));
        // Clears the typed password and both result messages whenever another level is picked.
        IF_Password.text = string.Empty;
        txt_Error.text = string.Empty;
        txt_Success.enabled = false;

        //Texte ersetzen
        if (permissions == (int)AccountManager.PermissionState.basic)
        {
            image_Basic.SetActive(true);
            txt_permissions_description.text = LanguageManager.SetText("Zugriff auf den Schlauen Rechner", "Access to the Calculator");
            tempSelectedPermissions = AccountManager.PermissionState.basic;
        }
        else if (permissions == (int)AccountManager.PermissionState.school)
        {
            image_School.SetActive(true);
            txt_permissions_description.text = LanguageManager.SetText("Zugriff auf den Vertretungsplan", "Access to the Vertretungsplan");
            txt_permissions_password_description.text = LanguageManager.SetText("Das normale Vertretungsplan - Passwort", "The normal password of the Vertretungsplan");
            tempSelectedPermissions = AccountManager.PermissionState.school;
        }
        else if (permissions == (int)AccountManager.PermissionState.klasse)
        {
            image_Class.SetActive(true);
            txt_permissions_description.text = LanguageManager.SetText("Zugriff auf den SchulKalender", "Access to the SchoolCalendar");
            txt_permissions_password_description.text = LanguageManager.SetText("Das Klasseninterne - Passwort", "The class intern password");
            tempSelectedPermissions = AccountManager.PermissionState.klasse;
        }

        //Show/Hide Inputfields
        if (permissions > (int)AccountManager.PermissionState.basic)
        {
            // Every level above basic shows the class field and, at first, the password field.
            IF_Password.gameObject.SetActive(true);
            IF_Klasse.gameObject.SetActive(true);
        }
        else
        {
            IF_Klasse.gameObject.SetActive(false);
            IF_Password.gameObject.SetActive(false);
        }

        //Wenn der neue Permission state unter dem aktuellen ist Passwortfeld deaktivieren
        if (permissions <= (int)AccountManager.userData.permissionState)
        {
            // Picking the stored level or a lower one hides the password field again, since
            // SavePermissionsState asks for a password only when the level goes up.
            IF_Password.gameObject.SetActive(false);
        }
    }
    public void SavePermissionsState()
    {
        // Restarts the Return wait, so each save, including one triggered by Return, listens for
        // the next press.
        StopAllCoroutines();
        StartCoroutine(WaitForEnter());
        txt_Error.text = LanguageManager.SetText(string.Empty, string.Empty);
        txt_Success.enabled = false;

        if (tempSelectedPermissions > AccountManager.userData.permissionState)
        {
            // && binds tighter than ||, so each password is compared only for its own level, and
            // raising to any other level needs none. A wrong password colors the button red and
            // leaves the stored level unchanged.
            if (tempSelectedPermissions == AccountManager.PermissionState.school && IF_Password.text != AccountManager.permissionSchoolPassword ||
                tempSelectedPermissions == AccountManager.PermissionState.klasse && IF_Password.text != AccountManager.permissionClassPassword)
            {
                txt_Error.text = LanguageManager.SetText("Falsches Passwort", "Wrong password");
                Image_btSavePerms.color = new Color(1, 0, 0, Image_btSavePerms.color.a);
                return;
            }
        }

        // The green button and success text appear only when the level actually changes; saving
        // the same level just recolors the labels and saves again. Lowering the level never asks
        // for a password.
        if (tempSelectedPermissions != AccountManager.userData.permissionState)
        {
            Image_btSavePerms.color = new Color(0, 1, 0, Image_btSavePerms.color.a);
            txt_Success.enabled = true;
        }

        txt_permissions_basic.color = AppearanceManager.SetColor(Color.black, Color.white);
        txt_permissions_school.color = AppearanceManager.SetColor(Color.black, Color.white);
        txt_permissions_class.color = AppearanceManager.SetColor(Color.black, Color.white);

        if (tempSelectedPermissions == AccountManager.PermissionState.basic) { txt_permissions_basic.color = colorSelected; }
        if (tempSelectedPermissions == AccountManager.PermissionState.school) { txt_permissions_school.color = colorSelected; }
        if (tempSelectedPermissions == AccountManager.PermissionState.klasse) { txt_permissions_class.color = colorSelected; }

        IF_Password.text = string.Empty;
        AccountManager.userData.permissionState = tempSelectedPermissions;
        AccountManager.UserData.Save();
    }

    /// <summary>
    /// WaitUntil checks once per frame, and GetKeyDown is true only in the frame Return goes down,
    /// so one press saves once.
    /// </summary>
    IEnumerator WaitForEnter()
    {
        yield return new WaitUntil(() => Input.GetKeyDown(KeyCode.Return));
        SavePermissionsState();
    }
}
