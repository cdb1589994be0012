/*
 * Gathers Oberstufe course choices from UI toggles, one screen at a time, into the shared
 * Belegplan bp and turns them into a list of basic courses with weekly hours. Each public method
 * is meant for a UI event. The Set and Ersatz methods read toggles and clear or set flags on bp.
 * The Setup methods disable toggles for subjects that earlier steps already took as a main course
 * or dropped, so they only give correct screens when run after those steps. ShowBelegplan ends the
 * flow: it derives is_info, logs the plan and builds the course list with setGK, which
 * Belegplan.getHours then reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class OberstufenManager : MonoBehaviour
{
    /// <summary>
    /// Of these flags, is_geo_info and is_grw_info are read here: InfoErsatz turns one of them
    /// false while geography or GRW is given up for Informatik, and ShowBelegplan sets bp.is_info
    /// from them.
    /// </summary>
    private bool is_fremdsprache = true, is_englisch_as_gk = true, is_musik = true, is_kunst = true, is_grw = true,
                 is_geo = true, is_bio_as_gk = true, is_physik_as_gk = true, is_chemie = true, is_info = false,
                 is_astro = false, is_grw_info=true, is_geo_info=true;

    [Header("LK1")]
    public Toggle tg_mathe;
    public Toggle tg_deutsch;
    [Header("LK2")]
    public Toggle tg_english;
    public Toggle tg_physik;
    public Toggle tg_bio;
    public Toggle tg_geschichte;
    [Header("Abwählbar")]
    public Toggle tg_fremdsprache;
    public Toggle tg_englisch_abwählbar;
    public Toggle tg_physik_abwählbar;
    public Toggle tg_chemie_abwählbar;
    public Toggle tg_bio_abwählbar;
    [Header("Musik/Kunst")]
    public Toggle tg_musik;
    public Toggle tg_kunst;
    [Header("Ersatz - Info")]
    public Toggle tg_geo_info;
    public Toggle tg_grw_info;
    [Header("Ersatz - Astro")]
    public Toggle tg_geo_astro;
    public Toggle tg_physik_astro;
    public Toggle tg_bio_astro;
    public Toggle tg_chemie_astro;
    public Toggle tg_grw_astro;
    [Header("Ersatz - Sprache")]
    public Toggle tg_geo_sprachen;
    public Toggle tg_grw_sprachen;
    [Header("Profil")]
    public Toggle tg_nawi;
    public Toggle tg_gewi;
    public Toggle tg_kuepro;
    [Header("2. Fremdsprache")]
    public Toggle tg_franzoesisch2;
    public Toggle tg_russisch2;
    public Toggle tg_latein2;
    [Header("Screens")]
    public GameObject screen_ersatz_sprache;
    public GameObject screen_schaubild_ende;
    public GameObject screen_profil;
    /// <summary>
    /// Single plan shared by all methods; every screen writes into it, and it starts with every
    /// subject kept, as its constructor sets.
    /// </summary>
    public Belegplan bp = new Belegplan();

    /// <summary>
    /// Anything but tg_mathe being on counts as deutsch, so the two toggles must be exclusive for
    /// the choice to be read correctly.
    /// </summary>
    public void SetLK1()
    {
        bp.leistungskurs_1 = tg_mathe.isOn ? Belegplan.LK1.mathe : Belegplan.LK1.deutsch;
    }

    /// <summary>
    /// Toggles are read in the order englisch, physik, bio, geschichte, so if several are on, the
    /// last one wins. Choosing englisch, physik or bio also clears that subject's basic-course
    /// flag, so every later check of those flags treats it as no basic course. geschichte has no
    /// such flag and is removed only by setGK's main-course switch.
    /// </summary>
    public void SetLk2()
    {
        if (tg_english.isOn)
        {
            bp.leistungskurs_2 = Belegplan.LK2.englisch;
            bp.is_english_as_gk = false;
        }
        if (tg_physik.isOn)
        {
            bp.leistungskurs_2 = Belegplan.LK2.physik;
            bp.is_physik_as_gk = false;
        }
        if (tg_bio.isOn)
        {
            bp.leistungskurs_2 = Belegplan.LK2.bio;
            bp.is_bio_as_gk = false;
        }
        if (tg_geschichte.isOn)
        {
            bp.leistungskurs_2 = Belegplan.LK2.geschichte;
        }
    }

    /// <summary>
    /// Flips one of the two subjects on bp. When that subject ends up dropped, the other one is
    /// forced back on, so at least one of music and art stays. Example from the defaults:
    /// SetMusikOrKunst(false) gives is_musik false and ticks tg_kunst with is_kunst true; a second
    /// call with false turns is_musik back to true.
    /// </summary>
    public void SetMusikOrKunst(bool MusikOrKunst)
    {
        if (!MusikOrKunst)
        {
            bp.is_musik = !bp.is_musik;
            if (!bp.is_musik)
            {
                tg_kunst.isOn = true;
                bp.is_kunst = true;
            }
        }
        else
        {
            bp.is_kunst = !bp.is_kunst;
            if (!bp.is_kunst)
            {
                tg_musik.isOn = true;
                bp.is_musik = true;
            }
        }
    }

    /// <summary>
    /// Disables and unticks the drop toggle of the subject already chosen as second main course.
    /// With englisch as main course, the second foreign language toggle is also unticked but stays
    /// clickable.
    /// </summary>
    public void SetupAbwählScreen()
    {
        if (bp.leistungskurs_2 == Belegplan.LK2.englisch)
        {
            tg_englisch_abwählbar.interactable = false;
            tg_englisch_abwählbar.isOn = false;
            tg_fremdsprache.isOn = false;
        }
        if (bp.leistungskurs_2 == Belegplan.LK2.physik)
        {
            tg_physik_abwählbar.interactable = false;
            tg_physik_abwählbar.isOn = false;
        }
        if (bp.leistungskurs_2 == Belegplan.LK2.bio)
        {
            tg_bio_abwählbar.interactable = false;
            tg_bio_abwählbar.isOn = false;
        }
    }

    /// <summary>
    /// Only clears flags and never sets one back to true, so unticking a toggle and calling this
    /// again does not restore a subject. Each cleared flag makes setGK remove that basic course.
    /// </summary>
    public void SetAbwahl()
    {
        if (tg_fremdsprache.isOn)
        {
            bp.is_fremdsprache = false;
        }
        if (tg_englisch_abwählbar.isOn)
        {
            bp.is_english_as_gk = false;
        }
        if (tg_physik_abwählbar.isOn)
        {
            bp.is_physik_as_gk = false;
        }
        if (tg_bio_abwählbar.isOn)
        {
            bp.is_bio_as_gk = false;
        }
        if (tg_chemie_abwählbar.isOn) {
            bp.is_chemie = false;
        }
    }

    /// <summary>
    /// grwOrGeo true flips geography and false flips GRW, both on bp and in the matching local
    /// flag. When the flipped subject ends up dropped, the other toggle is unticked and that
    /// subject restored, so only one of the two is given up for Informatik at a time. Example from
    /// the defaults: InfoErsatz(true) leaves bp.is_geo false, is_geo_info false, bp.is_grw true and
    /// is_grw_info true, and ShowBelegplan later sets is_info.
    /// </summary>
    public void InfoErsatz(bool grwOrGeo)
    {
        if (grwOrGeo)
        {
            bp.is_geo = !bp.is_geo;
            is_geo_info = !is_geo_info;
            if (!bp.is_geo)
            {
                tg_grw_info.isOn = false;
                bp.is_grw = true;
                is_grw_info = true;
            }
        }
        else
        {
            bp.is_grw = !bp.is_grw;
            is_grw_info = !is_grw_info;
            if (!bp.is_grw)
            {
                tg_geo_info.isOn = false;
                bp.is_geo = true;
                is_geo_info = true;
            }
        }
    }

    /// <summary>
    /// Disables the Astronomie swap for every subject already gone: physics or biology as main
    /// course or dropped basic course, and geography, GRW or chemistry once their flag is false. It
    /// only disables, so it relies on SetLk2, SetAbwahl and InfoErsatz having run before, and a
    /// toggle disabled once stays disabled.
    /// </summary>
    public void SetupAstroErsatzScreen()
    {
        if(bp.leistungskurs_2 == Belegplan.LK2.physik || !bp.is_physik_as_gk)
        {
            tg_physik_astro.interactable = false;
        }

        if(!bp.is_geo)
        {
            tg_geo_astro.interactable = false;
        }

        if (!bp.is_grw)
        {
            tg_grw_astro.interactable = false;
        }

        if (!bp.is_chemie)
        {
            tg_chemie_astro.interactable = false;
        }


        if (bp.leistungskurs_2 == Belegplan.LK2.bio || !bp.is_bio_as_gk)
        {
            tg_bio_astro.interactable = false;
        }
    }

    /// <summary>
    /// Drops each ticked subject in exchange for Astronomie.
    /// </summary>
    public void AstroErsatz()
    {
        if (tg_physik_astro.isOn)
        {
            bp.is_physik_as_gk = false;
        }
        if (tg_geo_astro.isOn)
        {
            bp.is_geo = false;
        }
        if (tg_grw_astro.isOn)
        {
            bp.is_grw = false;
        }
        if (tg_bio_astro.isOn)
        {
            bp.is_bio_as_gk = false;
        }
        if (tg_chemie_astro.isOn) {
            bp.is_chemie = false;
        }

        // Astronomie is kept only when at least one subject was given up for it. Otherwise
        // is_astro keeps its value, false from the constructor, and setGK removes it.
        if (tg_physik_astro.isOn || tg_geo_astro.isOn || tg_grw_astro.isOn || tg_bio_astro.isOn || tg_chemie_astro.isOn)
        {
            bp.is_astro = true;
        }
    }
    
    /// <summary>
    /// A replacement for the second foreign language is offered only when English is the second
    /// main course and that language was not dropped; every other case goes straight to the profile
    /// screen. The toggles are set up before the screen is shown.
    /// </summary>
    public void SwitchSprachenErsatzScreen()
    {
        if (bp.leistungskurs_2 == Belegplan.LK2.englisch && bp.is_fremdsprache == true)
        {
            SetupSprachenErsatzScreen();
            screen_ersatz_sprache.SetActive(true);
        }
        else
        {
            screen_profil.SetActive(true);
        }
    }

    /// <summary>
    /// Disables the GRW or geography choice if that subject is already dropped, for example for
    /// Informatik or Astronomie.
    /// </summary>
    void SetupSprachenErsatzScreen()
    {
        if (!bp.is_grw)
        {
            tg_grw_sprachen.interactable = false;
        }
        if (!bp.is_geo)
        {
            tg_geo_sprachen.interactable = false;
        }
    }

    /// <summary>
    /// If both toggles are on, both subjects are dropped; if neither is, nothing changes.
    /// </summary>
    public void SprachenErsatz()
    {
        if (tg_grw_sprachen.isOn)
        {
            bp.is_grw = false;
        }
        if (tg_geo_sprachen.isOn)
        {
            bp.is_geo = false;
        }
    }

    /// <summary>
    /// The last ticked toggle wins, in the order nawi, gewi, küpro. With none ticked, the profile
    /// keeps its value, which starts as nawi, the enum's first value.
    /// </summary>
    public void SetProfil()
    {
        if (tg_nawi.isOn)
        {
            bp.profil = Belegplan.Profil.nawi;
        }
        if (tg_gewi.isOn)
        {
            bp.profil = Belegplan.Profil.gewi;
        }
        if (tg_kuepro.isOn)
        {
            bp.profil = Belegplan.Profil.küpro;
        }
    }

    /// <summary>
    /// Same pattern as SetProfil: the last ticked language wins, and with none ticked the value
    /// stays französisch, the enum's first value.
    /// </summary>
    public void SetFremdsprache()
    {
        if (tg_franzoesisch2.isOn)
        {
            bp.bisherige_fremdsprache = Belegplan.Fremdsprache.französisch;
        }
        if (tg_russisch2.isOn)
        {
            bp.bisherige_fremdsprache = Belegplan.Fremdsprache.russisch;
        }
        if (tg_latein2.isOn)
        {
            bp.bisherige_fremdsprache = Belegplan.Fremdsprache.latein;
        }
    }

    /// <summary>
    /// is_info is set before setGK so that Informatik stays in the course list, and setGK must run
    /// before getHours reads the two-hour subjects.
    /// </summary>
    public void ShowBelegplan()
    {
        if (!is_grw_info || !is_geo_info)
        {
            bp.is_info = true;
        }

        bp.PrintAlleKurse();
        bp.setGK();
        screen_schaubild_ende.SetActive(true);
    }

    /// <summary>
    /// Shows or hides a toggle's check mark by enabling or disabling every Image named img in the
    /// toggle's hierarchy, its own object included; other Images are left as they are.
    /// </summary>
    public void SelectToggle(Toggle toggle, bool isActive)
    {
        Image[] images = toggle.GetComponentsInChildren<Image>();
        foreach (Image image in images)
        {
            if (image.name.Equals("img"))
            {
                image.enabled = isActive;
            }
        }
    }
}

/// <summary>
/// Plain data holder for one student's plan. Each is_ flag that is true means that subject is kept
/// as a basic course, and setGK and getHours derive the courses from these flags and the two main
/// courses.
/// </summary>
public class Belegplan
{
    /// <summary>
    /// Every subject starts kept except Informatik and Astronomie, which only the swap screens add.
    /// Enum properties keep their first values (mathe, physik, nawi and französisch), and array_gk
    /// and userInformation stay null.
    /// </summary>
    public Belegplan()
    {
        is_fremdsprache = true;
        is_english_as_gk = true;
        is_musik = true;
        is_kunst = true;
        is_grw = true;
        is_geo = true;
        is_bio_as_gk = true;
        is_physik_as_gk = true;
        is_chemie = true;
        is_info = false;
        is_astro = false;
    }


    public enum LK1
    {
        mathe,
        deutsch
    }
    public enum LK2
    {
        physik,
        bio,
        geschichte,
        englisch
    }
    public enum GK
    {
        deutsch,
        mathe,
        englisch,
        fremdsprache2,
        kunst,
        musik,
        geschichte,
        GRW,
        geo,
        bio,
        chemie,
        physik,
        ethik,
        sport,
        astronomie,
        informatik
    }
    public enum Fremdsprache
    {
        französisch,
        russisch,
        latein
    }
    public enum Profil
    {
        nawi,
        gewi,
        küpro
    }
    public LK1 leistungskurs_1 { get; set; }
    public LK2 leistungskurs_2 { get; set; }
    /// <summary>
    /// Holds boxed GK values; null until setGK runs.
    /// </summary>
    public ArrayList array_gk { get; set; }
    public class UserInformation
    {
        public string vorname;
        public string nachname;
        private System.DateTime geburtsdatum;
        public string ort;
    }
    public UserInformation userInformation { get;  set; }
    public bool is_grw { get; set; }
    public bool is_geo { get; set; }
    public bool is_fremdsprache { get; set; }
    public bool is_english_as_gk { get; set; }
    public bool is_musik { get; set; }
    public bool is_kunst { get; set; }
    public bool is_bio_as_gk { get; set; }
    public bool is_physik_as_gk { get; set; }
    public bool is_chemie { get; set; }
    public bool is_info { get; set; }
    public bool is_astro { get; set; }
    public Fremdsprache bisherige_fremdsprache { get; set; }
    public Profil profil { get; set; }

    public void PrintAlleKurse()
    {
        Debug.Log("LK 1: " + leistungskurs_1.ToString());
        Debug.Log("LK 2: " + leistungskurs_2.ToString());
        Debug.Log("Musik: " + is_musik.ToString());
        Debug.Log("Kunst: " + is_kunst.ToString());
        Debug.Log("Fremdsprache: " + is_fremdsprache.ToString());
        Debug.Log("BIO GK:" + is_bio_as_gk.ToString());
        Debug.Log("Physik GK:" + is_physik_as_gk.ToString());
        Debug.Log("Chemie: " + is_chemie.ToString());
        Debug.Log("Geo: " + is_geo.ToString());
        Debug.Log("GRW: " + is_grw.ToString());
        Debug.Log("Astro: " + is_astro.ToString());
        Debug.Log("Info: "+ is_info.ToString());
        Debug.Log("Profil: " + profil.ToString());
        Debug.Log("2. Fremdsprache: " + bisherige_fremdsprache.ToString());
    }

    /// <summary>
    /// Starts from every GK value and removes both main courses and each dropped subject. Removing
    /// a value that is already gone does nothing, so physik can safely be removed twice. Example:
    /// mathe and englisch as main courses, music dropped and nothing else chosen: mathe, englisch,
    /// musik, astronomie and informatik go, 16 - 5 = 11 entries stay.
    /// </summary>
    public ArrayList setGK()
    {
        array_gk = new ArrayList();

        // Enum.GetValues returns the values sorted by number, so the list starts in declaration
        // order with 16 entries. ArrayList keeps them boxed and Remove compares with Equals, so a
        // boxed GK matches by value.
        foreach (GK g in System.Enum.GetValues(typeof(GK)))
        {
            array_gk.Add(g);
        }
        switch (leistungskurs_1)
        {
            case LK1.mathe:
                array_gk.Remove(GK.mathe);
                break;
            case LK1.deutsch:
                array_gk.Remove(GK.deutsch);
                break;
        }
        switch (leistungskurs_2)
        {
            case LK2.englisch:
                array_gk.Remove(GK.englisch);
                break;
            case LK2.bio:
                array_gk.Remove(GK.bio);
                break;
            case LK2.physik:
                array_gk.Remove(GK.physik);
                break;
            case LK2.geschichte:
                array_gk.Remove(GK.geschichte);
                break;
        }
        if (!is_musik)
        {
            array_gk.Remove(GK.musik);
        }
        if (!is_kunst)
        {
            array_gk.Remove(GK.kunst);
        }
        if (!is_grw)
        {
            array_gk.Remove(GK.GRW);
        }
        if (!is_geo)
        {
            array_gk.Remove(GK.geo);
        }
        if (!is_astro)
        {
            array_gk.Remove(GK.astronomie);
        }
        if (!is_physik_as_gk)
        {
            array_gk.Remove(GK.physik);
        }
        if (!is_bio_as_gk)
        {
            array_gk.Remove(GK.bio);
        }
        if (!is_fremdsprache)
        {
            array_gk.Remove(GK.fremdsprache2);
        }
        if (!is_chemie)
        {
            array_gk.Remove(GK.chemie);
        }
        if (!is_english_as_gk)
        {
            array_gk.Remove(GK.englisch);
        }
        if (!is_info)
        {
            array_gk.Remove(GK.informatik);
        }

        return array_gk;
    }

    // hours per subject
    public int getHours(string subject)
    {
        // Main-course subjects return 5 and their basic course returns 4, or 0 once biologie,
        // physik or englisch is dropped as a basic course. The two-hour subjects
        // look up array_gk, which is null until setGK has run.
        switch(subject)
        {
            case "mathe":
                if(leistungskurs_1 == LK1.mathe)
                {
                    /* leistungskurs */
                    return 5;
                }
                else
                {
                    /* grundkurs */
                    return 4;
                }
            case "deutsch":
                if (leistungskurs_1 == LK1.deutsch)
                {
                    /* leistungskurs */
                    return 5;
                }
                else
                {
                    /* grundkurs */
                    return 4;
                }
            case "biologie":
                if (leistungskurs_2 == LK2.bio)
                {
                    /* leistungskurs */
                    return 5;
                }
                else
                {
                    /* grundkurs, 0 wenn abgewählt */
                    return is_bio_as_gk ? 4 : 0;
                }
            case "physik":
                if (leistungskurs_2 == LK2.physik)
                {
                    /* leistungskurs */
                    return 5;
                }
                else
                {
                    /* grundkurs, 0 wenn abgewählt */
                    return is_physik_as_gk ? 4 : 0;
                }
            case "englisch":
                if (leistungskurs_2 == LK2.englisch)
                {
                    /* leistungskurs */
                    return 5;
                }
                else
                {
                    /* grundkurs, 0 wenn abgewählt */
                    return is_english_as_gk ? 4 : 0;
                }
            case "geschichte":
                if (leistungskurs_2 == LK2.geschichte)
                {
                    /* leistungskurs */
                    return 5;
                }
                else
                {
                    /* grundkurs */
                    return 4;
                }
            // The two-hour subjects read the list that setGK built, not the flags: with music
            // dropped, setGK removes musik and this returns 0.
            case "musik":
                if (array_gk.Contains(GK.musik))
                {
                    /* grundkurs (entspricht als GK 2 Stunden Musik) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden Musik */
                    return 0;
                }
            case "kunst":
                if (array_gk.Contains(GK.kunst))
                {
                    /* grundkurs (entspricht als GK 2 Stunden Kunst) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden Kunst */
                    return 0;
                }
            case "grw":
                if (array_gk.Contains(GK.GRW))
                {
                    /* grundkurs (entspricht als GK 2 Stunden) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden grw */
                    return 0;
                }
            case "geo":
                if (array_gk.Contains(GK.geo))
                {
                    /* grundkurs (entspricht als GK 2 Stunden) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden geo */
                    return 0;
                }
            case "chemie":
                if (array_gk.Contains(GK.chemie))
                {
                    /* grundkurs (entspricht als GK 2 Stunden) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden chemie */
                    return 0;
                }
            case "fremdsprache":
                if (array_gk.Contains(GK.fremdsprache2))
                {
                    /* grundkurs (entspricht als GK 2 Stunden) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden fremdsprache */
                    return 0;
                }
            case "astro":
                if (array_gk.Contains(GK.astronomie))
                {
                    /* grundkurs (entspricht als GK 2 Stunden) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden astro */
                    return 0;
                }
            case "info":
                if (array_gk.Contains(GK.informatik))
                {
                    /* grundkurs (entspricht als GK 2 Stunden) */
                    return 2;
                }
                else
                {
                    /* keine 2 Stunden info */
                    return 0;
                }
            // Ethik and sport are never removed by setGK and always count 2 hours.
            case "ethik":
                return 2;
            case "sport":
                return 2;

        }

        // Any other string gets 0. The cases match exactly and are case-sensitive, so Mathe or bio
        // give 0, while biologie is the key for biology.
        return 0;
    }
}
