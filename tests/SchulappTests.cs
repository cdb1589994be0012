/*
 * xUnit tests that build a fresh Scene for each test and call the OberstufenManager and
 * SettingsManager handlers directly. Toggles are ticked by setting isOn, then the handler is
 * called. The tests check screens, marks, colours, hours, course lists and the UserData saved to
 * disk. Each test points persistentDataPath at a new temporary folder, so saved data starts empty
 * and is deleted in Dispose. Waiting routines only advance through MonoBehaviour.RunFrame. Static
 * state, such as AccountManager.userData and the Vertretungsplan flag, carries across tests, so
 * the constructor reloads userData from the empty folder.
 */
using System;
using System.IO;
using System.Linq;
using Google.Apis.Calendar.v3.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GK = Belegplan.GK;

// The engine stand-in and AccountManager hold static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SchulappTests : IDisposable
{
    readonly Scene scene;
    readonly OberstufenManager om;
    readonly SettingsManager sm;

    public SchulappTests()
    {
        // A new folder for each test means that UserData.Get finds no file, and it has to be set
        // before any save.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        // Get also assigns AccountManager.userData, replacing whatever the previous test left with
        // the defaults.
        AccountManager.UserData.Get();
        scene = new Scene();
        om = scene.OberstufenManager;
        sm = scene.SettingsManager;
    }

    public void Dispose()
    {
        // Routines that are still waiting stay in the stub's static list and would otherwise
        // resume during the frames of later tests.
        sm.StopAllCoroutines();
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    /// <summary>
    /// Setting isOn directly calls no handler, so each test calls the handler itself afterwards.
    /// </summary>
    static void Tick(params Toggle[] toggles)
    {
        foreach (Toggle toggle in toggles)
        {
            toggle.isOn = true;
        }
    }

    // mathe and englisch as main courses, chemie dropped, musik dropped, GRW for informatik,
    // physik for astronomie, nawi, latein.
    void Plan()
    {
        Tick(om.tg_mathe, om.tg_english);
        om.SetLK1();
        om.SetLk2();
        om.SetupAbwählScreen();
        Tick(om.tg_chemie_abwählbar);
        om.SetAbwahl();
        om.SetMusikOrKunst(false);
        Tick(om.tg_grw_info);
        om.InfoErsatz(false);
        om.SetupAstroErsatzScreen();
        Tick(om.tg_physik_astro);
        om.AstroErsatz();
        om.SwitchSprachenErsatzScreen();
        om.SprachenErsatz();
        Tick(om.tg_nawi, om.tg_latein2);
        om.SetProfil();
        om.SetFremdsprache();
        om.ShowBelegplan();
    }

    [Fact]
    public void CoursePlanEndsWithTheBasicCoursesLeft()
    {
        Plan();

        // mathe and englisch as main courses, and the dropped chemie, musik, GRW and physik, are
        // missing from this list, in the order that setGK produces.
        Assert.Equal(new[] { GK.deutsch, GK.fremdsprache2, GK.kunst, GK.geschichte, GK.geo, GK.bio, GK.ethik, GK.sport, GK.astronomie, GK.informatik },
            om.bp.array_gk.Cast<GK>());
        Assert.True(om.screen_schaubild_ende.activeSelf);
    }

    [Fact]
    public void HoursPerSubjectFollowThePlan()
    {
        Plan();

        // A main course counts 5 hours, deutsch 4 and kunst 2, and every subject that Plan drops
        // or leaves untaken counts 0.
        Assert.Equal(5, om.bp.getHours("mathe"));
        Assert.Equal(4, om.bp.getHours("deutsch"));
        Assert.Equal(0, om.bp.getHours("physik"));
        Assert.Equal(2, om.bp.getHours("kunst"));
        Assert.Equal(0, om.bp.getHours("musik"));
        Assert.Equal(0, om.bp.getHours("chemie"));
        Assert.Equal(0, om.bp.getHours("latein"));
    }

    [Fact]
    public void SelectToggleShowsAndHidesTheMark()
    {
        // Single throws unless the toggle has exactly one child Image named "img"; Scene builds it
        // hidden.
        Image mark = om.tg_mathe.GetComponentsInChildren<Image>().Single(image => image.name == "img");

        om.SelectToggle(om.tg_mathe, true);
        Assert.True(mark.enabled);
        om.SelectToggle(om.tg_mathe, false);
        Assert.False(mark.enabled);
    }

    [Fact]
    public void ShowPdfOpensTheWorksheets()
    {
        // showPDF reaches Application.OpenURL, which the stub prints as "OpenURL: " lines, so the
        // console is captured to read the URLs.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        scene.PDFManager.showPDF(0);
        scene.PDFManager.showPDF(1);
        scene.PDFManager.showPDF(2);
        Console.SetOut(console);

        string[] urls = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Substring("OpenURL: ".Length)).ToArray();
        // Three calls give only two URLs, so index 2 opens nothing.
        Assert.Equal(new[] { Application.dataPath + "/PDF/DreieckPDF.pdf", Application.dataPath + "/PDF/LineareFunktionen.pdf" }, urls);
        // The PDFs must exist in a PDF folder under Application.dataPath, next to the test
        // binaries.
        Assert.All(urls, url => Assert.True(File.Exists(url)));
    }

    [Fact]
    public void SettingsScreenShowsTheSavedDataAfterARestart()
    {
        sm.SaveUsername("Max");
        sm.SaveKlasse("10b");
        sm.SetLanguage(1);
        // Resetting the in-memory data and building a new Scene acts as a restart, so "Max" and
        // "10b" can only come from the saved file.
        AccountManager.userData = new AccountManager.UserData();
        Scene restarted = new Scene();
        // Setting "alt" first lets the later assert show that the setup clears the old error text.
        restarted.SettingsManager.txt_Error.text = "alt";

        restarted.SettingsManager.SetUpSettingsScreen();

        Assert.True(restarted.SettingsManager.subScreens[0].activeSelf);
        Assert.Equal(string.Empty, restarted.SettingsManager.txt_Error.text);
        Assert.Equal("Max", restarted.SettingsManager.IF_Username_Placeholder.text);
        Assert.Equal("10b", restarted.SettingsManager.IF_Klasse_Placeholder.text);
        // After SetLanguage(1), the English button being disabled marks it as the chosen language.
        Assert.False(restarted.SettingsManager.bt_english.enabled);
        Assert.Equal(restarted.SettingsManager.colorSelected, restarted.SettingsManager.txt_permissions_basic.color);
    }

    [Fact]
    public void SaveUsernameRefusesOneLetter()
    {
        sm.SaveUsername("Max");
        // A single letter is refused, and the earlier name stays both on the screen and on disk.
        sm.SaveUsername("M");

        Assert.Equal("Benutzername zu kurz", sm.txt_username_description.text);
        Assert.Equal("Max", sm.IF_Username_Placeholder.text);
        Assert.Equal("Max", AccountManager.UserData.Get().username);
    }

    [Fact]
    public void SaveKlasseSavesAndMarksTheVertretungsplanUnloaded()
    {
        // The flag is set first so that the assert shows SaveKlasse clearing it.
        VertretungsplanManager.vertretungsplanIsLoaded = true;

        sm.SaveKlasse("10b");

        Assert.False(VertretungsplanManager.vertretungsplanIsLoaded);
        Assert.Equal("10b", sm.IF_Klasse_Placeholder.text);
        Assert.Equal("10b", AccountManager.UserData.Get().klasse);
    }

    [Fact]
    public void DarkAppearanceIsSavedAndColours()
    {
        sm.SetAppearanceMode(1);

        Assert.False(sm.bt_dark.enabled);
        Assert.Equal(sm.colorSelected, sm.bt_dark.GetComponentInChildren<TMPro.TextMeshProUGUI>().color);
        Assert.Equal(AccountManager.AppearanceMode.dark, AccountManager.UserData.Get().appearance);
        // With the dark appearance saved, SetColor returns its second argument.
        Assert.Equal(Color.white, AppearanceManager.SetColor(Color.black, Color.white));
    }

    [Fact]
    public void EnglishIsSavedAndUsed()
    {
        sm.SetLanguage(1);

        Assert.Equal(AccountManager.Languages.englisch, AccountManager.UserData.Get().language);
        Assert.Equal("Hello", LanguageManager.SetText("Hallo", "Hello"));
    }

    [Fact]
    public void AccessLevelIsRaisedOnlyWithTheRightPassword()
    {
        sm.OpenSubScreen(3);
        sm.SetPermissionsState(1);
        sm.IF_Password.text = "falsch";
        sm.SavePermissionsState();

        Assert.Equal("Falsches Passwort", sm.txt_Error.text);
        // A wrong password turns the save button red, (1, 0, 0, 1), and keeps the basic level.
        Assert.Equal(new Color(1, 0, 0, 1), sm.Image_btSavePerms.color);
        Assert.Equal(AccountManager.PermissionState.basic, AccountManager.UserData.Get().permissionState);

        sm.IF_Password.text = AccountManager.permissionSchoolPassword;
        // No further handler is called here; holding Return for one frame lets a routine started
        // by the earlier calls save the school level with the right password.
        MonoBehaviour.RunFrame(KeyCode.Return);

        Assert.Equal(AccountManager.PermissionState.school, AccountManager.UserData.Get().permissionState);
    }

    [Fact]
    public void NewEventParsesAllDayDatesAndNamesTheCreator()
    {
        EventData allDay = CalendarEvent.NewEvent("1", "Ausflug", "", "1", "2026-12-13", null, "2026-12-14", null,
            new Event.CreatorData { Email = "max.muster@schule.de" }, null, "", "");
        DateTime start = new DateTime(2026, 12, 13, 8, 0, 0);
        EventData timed = CalendarEvent.NewEvent("2", "Test", "", "1", null, start, null, start.AddHours(1),
            new Event.CreatorData { DisplayName = "Frau Lehrer", Email = "l@schule.de" }, null, "", "");

        Assert.Equal(new DateTime(2026, 12, 13), allDay.start);
        Assert.Equal(new DateTime(2026, 12, 14), allDay.end);
        Assert.False(allDay.hasTime);
        Assert.Equal("max.muster", allDay.creator.DisplayName);
        Assert.Equal(start.AddHours(1), timed.end);
        Assert.True(timed.hasTime);
        Assert.Equal("Frau Lehrer", timed.creator.DisplayName);
    }

    enum Tag
    {
        [Name("Montag", "Monday")]
        montag
    }

    [Fact]
    public void EnumNameFollowsTheLanguage()
    {
        Assert.Equal("Montag", NameAttribute.GetName(Tag.montag));
        // The language is changed only in memory; the next test's constructor resets it through
        // Get.
        AccountManager.userData.language = AccountManager.Languages.englisch;
        Assert.Equal("Monday", NameAttribute.GetName(Tag.montag));
    }

    [Fact]
    public void PlannerHandlersKeepTheChoicesConsistent()
    {
        Tick(om.tg_physik);
        om.SetLk2();
        // With physik chosen as second main course, it is not also taken as a basic course.
        Assert.False(om.bp.is_physik_as_gk);

        // musik and kunst exclude each other: true picks musik, and false picks kunst and clears
        // musik.
        om.SetMusikOrKunst(true);
        Assert.True(om.bp.is_musik && om.tg_musik.isOn);
        om.SetMusikOrKunst(false);
        Assert.True(om.bp.is_kunst && om.tg_kunst.isOn);
        Assert.False(om.bp.is_musik);

        om.InfoErsatz(false);
        om.InfoErsatz(true);
        // Choosing GRW instead of informatik clears geo, while is_info is set only once
        // ShowBelegplan runs.
        Assert.True(om.bp.is_grw);
        Assert.False(om.bp.is_geo);
        om.ShowBelegplan();
        Assert.True(om.bp.is_info);
    }

    [Fact]
    public void ReplacementScreensOfferOnlySubjectsStillTaken()
    {
        Tick(om.tg_english);
        om.SetLk2();
        om.SetupAbwählScreen();
        Tick(om.tg_bio_abwählbar, om.tg_chemie_abwählbar);
        om.SetAbwahl();
        om.SetupAstroErsatzScreen();

        // bio and chemie were dropped, so they cannot be picked as a replacement for astronomie.
        Assert.False(om.tg_bio_astro.interactable);
        Assert.False(om.tg_chemie_astro.interactable);
        Assert.True(om.tg_physik_astro.interactable && om.tg_geo_astro.interactable);

        om.SwitchSprachenErsatzScreen();
        Assert.True(om.screen_ersatz_sprache.activeSelf);
        om.screen_ersatz_sprache.SetActive(false);
        om.bp.is_fremdsprache = false;
        // With no foreign language, the language replacement screen is skipped and the profile
        // screen is shown.
        om.SwitchSprachenErsatzScreen();
        Assert.False(om.screen_ersatz_sprache.activeSelf);
        Assert.True(om.screen_profil.activeSelf);
    }

    [Fact]
    public void SetGKRemovesMainCoursesAndEveryDroppedSubject()
    {
        // Built without a scene: with deutsch and physik as main courses and chemie and englisch
        // dropped, none of those four is left as a basic course.
        Belegplan bp = new Belegplan { leistungskurs_1 = Belegplan.LK1.deutsch, leistungskurs_2 = Belegplan.LK2.physik, is_chemie = false, is_english_as_gk = false };

        Assert.Equal(new[] { GK.mathe, GK.fremdsprache2, GK.kunst, GK.musik, GK.geschichte, GK.GRW, GK.geo, GK.bio, GK.ethik, GK.sport },
            bp.setGK().Cast<GK>());
    }

    [Fact]
    public void LoweringNeedsNoPasswordAndLeavingTheScreenEndsTheReturnWait()
    {
        AccountManager.userData.permissionState = AccountManager.PermissionState.klasse;
        sm.OpenSubScreen(3);
        sm.SetPermissionsState(1);
        // Moving down from the class level to school saves at once, with no password and no error.
        sm.SavePermissionsState();
        Assert.Equal(string.Empty, sm.txt_Error.text);
        Assert.Equal(AccountManager.PermissionState.school, AccountManager.UserData.Get().permissionState);

        sm.SetPermissionsState(0);
        sm.OpenSubScreen(0);
        // Once sub screen 0 is open, a Return frame no longer saves the basic level that was
        // selected on the permissions screen.
        MonoBehaviour.RunFrame(KeyCode.Return);
        Assert.Equal(AccountManager.PermissionState.school, AccountManager.UserData.Get().permissionState);
    }
}
