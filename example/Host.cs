// The host's part, which Unity and its editor-made scenes would play: it builds each scene's objects
// in code, with blank placeholder art and silent placeholder clips, and turns typed commands into
// mouse and key input for the stand-in engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Host keeps the assets made once in its constructor (sound data, achievements, prefabs, mixer
/// groups, cursor textures) and hands them to the objects that Build makes anew for every loaded
/// scene; its commands then drive Engine frame by frame.
/// </summary>
public class Host
{
    public Dat_Sounds sounds;
    public Dat_Achievements achievements;
    public Dat_Prefabs prefabs;
    /// <summary>
    /// These two groups go to SoundManager, to each GUI_Items slot, to the sliders of the Options
    /// scene and to some of the BGM scripts, so every scene refers to the same two groups.
    /// </summary>
    public AudioMixerGroup musicMix, sfxMix;
    RuntimeAnimatorController traduction;
    Texture2D defaut, pointer, haut, bas, gauche, droite;
    /// <summary>
    /// Counts the world objects placed so far in the current scene; Build resets it to 0, so each
    /// scene's objects get the same cells in the same order of creation.
    /// </summary>
    int slot;

    /// <summary>The objects that live across scenes, then scene "Splash".</summary>
    public Host(string dataPath = null)
    {
        // Reset comes first, so objects, timers and input left from an earlier Host in the same
        // process are gone before this run's objects are made.
        Engine.Reset();
        // Setting DataPath also reloads PlayerPrefs from the new folder, after Reset has loaded
        // them from the old one.
        if (dataPath != null) Engine.DataPath = dataPath;
        // The handler is added before the first LoadScene, so Splash and every later scene,
        // whether loaded by a command or by a script, goes through Build.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);

        var mixer = new AudioMixer { name = "Mixer" };
        musicMix = new AudioMixerGroup { name = "Music", audioMixer = mixer };
        sfxMix = new AudioMixerGroup { name = "SFX", audioMixer = mixer };
        sounds = ScriptableObject.CreateInstance<Dat_Sounds>();
        // Each of the 100 effect clips is one second long: 44100 mono samples at 44100 Hz.
        sounds.AudioSFX = Enumerable.Range(0, 100).Select(i => AudioClip.Create("sfx " + i, 44100, 1, 44100, false)).ToArray();
        // Entry 0 of the music table is null; the other 29 clips are ten seconds long (10 × 44100
        // samples at 44100 Hz).
        sounds.AudioMusic = Enumerable.Range(0, 30).Select(i => i == 0 ? null : AudioClip.Create("music " + i, 10 * 44100, 1, 44100, false)).ToArray();
        var sm = new GameObject("SoundManager").AddComponent<SoundManager>();
        sm.data = sounds;
        sm.musicMix = musicMix;
        sm.SFXMix = sfxMix;

        achievements = ScriptableObject.CreateInstance<Dat_Achievements>();
        achievements.lesAchievements = Enumerable.Range(0, 15).Select(i =>
        {
            var a = ScriptableObject.CreateInstance<Achievement>();
            a.name = "Achievement " + i;
            // Only indices 5, 9 and 14 are hidden.
            a.ach_hidden = i == 5 || i == 9 || i == 14;
            a.ach_icon_locked = new Sprite { name = "locked " + i };
            a.ach_icon_unlocked = new Sprite { name = "unlocked " + i };
            a.ach_name = new[] { "Achievement " + i, "Succès " + i };
            a.ach_desc = new[] { "Description " + i, "Description " + i + " (fr)" };
            return a;
        }).ToArray();
        var am = new GameObject("AchievementsManager").AddComponent<AchievementsManager>();
        am.dat_achievements = achievements;
        // One false flag per achievement; the list length, 15, has to match the array above, and
        // State and the Achievements scene also assume 15.
        am.achievement_flags = Enumerable.Repeat(false, 15).ToList();

        prefabs = ScriptableObject.CreateInstance<Dat_Prefabs>();
        // A prefab is an asset outside any scene, so it gets no messages until a copy is
        // instantiated; the engine's clone resets awoken and started on the copy's behaviours.
        prefabs.cursorNope = Engine.NewPrefab("CursorNope");
        prefabs.cursorNope.AddComponent<SpriteRenderer>();
        prefabs.cursorNope.AddComponent<CursorDestroy>();
        // One sprite per enum name, in the order Enum.GetNames gives (sorted by value), so a
        // sprite's index follows the name's position in Dat_Game.objet.
        prefabs.objets_sprites = Enum.GetNames(typeof(Dat_Game.objet)).Select(n => new Sprite { name = n }).ToArray();
        prefabs.livre_sprite = new Sprite { name = "livre" };
        prefabs.note_thumb = new[] { new Sprite { name = "note" }, new Sprite { name = "note nouvelle" } };
        traduction = new RuntimeAnimatorController { name = "Traduction" };
        Texture2D T(string n) => new Texture2D(64, 64) { name = n };
        defaut = T("defaut"); pointer = T("pointer"); haut = T("haut"); bas = T("bas"); gauche = T("gauche"); droite = T("droite");

        SceneManager.LoadScene("Splash");
        Engine.Step(2);
    }

    // ---- building a scene ------------------------------------------------------------------------

    static GameObject Obj(string name, Transform parent, float x, float y, string tag = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>
    /// While a scene is being built the engine defers Awake until the build is over, so values set
    /// here are already in place when Awake runs.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static BoxCollider2D Box(GameObject g, float size = 40) => Add<BoxCollider2D>(g, b => b.size = new Vector2(size, size));

    /// <summary>A clickable object of the world, on its own cell of a grid so that a click by name hits it alone.</summary>
    GameObject World(string name, bool collider = true)
    {
        var g = Obj(name, null, 1000 + slot % 10 * 100, 1000 + slot / 10 * 100, "Clickable");
        slot++;
        Add<SpriteRenderer>(g);
        if (collider) Box(g);
        return g;
    }

    /// <summary>
    /// A child is not given a cell of its own; it sits 50 units above its parent, so its 40-unit
    /// box (30 to 70) does not overlap the parent's (−20 to 20).
    /// </summary>
    GameObject Child(GameObject parent, string name, bool collider = true)
    {
        var g = Obj(name, parent.transform, 0, 50, "Clickable");
        Add<SpriteRenderer>(g);
        if (collider) Box(g);
        return g;
    }

    /// <summary>
    /// Every element gets an Image; a Button with a listener is added only when onClick is given.
    /// </summary>
    static GameObject UI(string name, Transform parent, float x, float y, Action onClick = null)
    {
        var g = Obj(name, parent, x, y);
        Add<Image>(g);
        if (onClick != null) Add<Button>(g).onClick.AddListener(() => onClick());
        return g;
    }

    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    /// <summary>
    /// Each load destroys the scene objects that were there before, so everything here is made
    /// anew; the shared assets come from the fields.
    /// </summary>
    void Build(string scene)
    {
        slot = 0;
        var cam = Obj("Main Camera", null, 0, 0, "MainCamera");
        Add<Camera>(cam);
        Add<CursorSystem>(cam, c => { c.pref = prefabs; c.defaut = defaut; c.pointer = pointer; c.haut = haut; c.bas = bas; c.gauche = gauche; c.droite = droite; });

        // Every scene gets every world object, whatever its name; only BuildSceneScripts depends
        // on the scene.
        BuildWorld();

        var canvas = Obj("Canvas", null, 0, 0, "Canvas").transform;
        // The pause menu comes first, so that a Cancel that closes the inventory or the notes is not also a pause.
        var panel = Engine.NewPrefab("PanelPause");
        Add<Image>(panel);
        // The panel is a prefab, kept at y = −1000, away from the world cells and the canvas
        // elements.
        panel.transform.localPosition = new Vector3(0, -1000, 0);
        Add<Text>(Obj("Titre", panel.transform, 0, 100), t => t.text = "Pause");
        string[] buttons = { "BoutonOptions", "BoutonMenu", "BoutonQuitter", "BoutonReprendre" };
        // UI is called without onClick here, so the Button added afterwards has no listener of the
        // host's.
        for (int i = 0; i < 4; i++) UI(buttons[i], panel.transform, -180 + 120 * i, -100).AddComponent<Button>();
        Add<Pause>(Obj("Pause", canvas, 0, 0), p => p.panelPref = panel);
        var inv = Obj("Inventaire", canvas, 0, -450).AddComponent<InventorySystem>();
        var iconInv = UI("IconInv", canvas, -400, -300, inv.OpenCloseInv);
        Add<Animator>(iconInv);
        Add<Anim_IconInv>(iconInv);
        Box(iconInv, 100);
        UI("IconNotes", canvas, -280, -300, inv.OpenCloseNotesv2);
        var back = Obj("BackInv", inv.transform, 0, 0);
        // Six 100-unit boxes tagged Prefab_Inventaire, 120 units apart from x = −300 to 300, under
        // the slots built just below.
        for (int i = 0; i < 6; i++) Box(Obj("Case" + (i + 1), back.transform, -300 + 120 * i, 0, "Prefab_Inventaire"), 100);
        for (int i = 0; i < 6; i++)
        {
            var s = UI("Slot" + (i + 1), back.transform, -300 + 120 * i, 0);
            s.layer = 8;
            int n = i;
            // itemNumber runs from 0 to 5 for Slot1 to Slot6.
            Add<GUI_Items>(s, g => { g.pref = prefabs; g.mixer = sfxMix; g.itemNumber = n; });
            Add<ItemDrag>(s);
        }
        inv.pref = prefabs;
        inv.backInv = back;
        // y = 2000 keeps the notes panel away from the world cells and the canvas elements.
        inv.notesPanel = Obj("NotesPanel", canvas, 0, 2000);
        inv.TraductionController = traduction;

        var notice = Obj("Achievement", canvas, 150, 50);
        // With raycastTarget off, the engine's UI hit test passes over the icon, so the notice
        // never takes a click.
        Add<Image>(Obj("Icon", notice.transform, -60, 0), i => i.raycastTarget = false);
        Add<Text>(Obj("Titre", notice.transform, 20, 10));
        Add<Text>(Obj("Nom", notice.transform, 20, -10));
        Add<AchievementAnim>(notice, a => a.dat_achievements = achievements);

        var fade = Engine.NewPrefab("PanelFade");
        // Off for the same reason: a fade copy covering the screen does not catch the clicks meant
        // for what is beneath it.
        Add<Image>(fade, i => i.raycastTarget = false);
        Add<Fade>(Obj("Fade", canvas, 0, 0), f => f.panel = fade);

        var save = new GameObject("SaveScript");
        Add<SaveScript>(save, s => s.dat_achievements = achievements);
        // Not in the menus, so that leaving them never writes over the save the menu's load button reads.
        if (!new[] { "Splash", "Menu", "Options", "Achievements" }.Contains(scene)) Add<SaveDataOnDestroy>(save);

        BuildSceneScripts(scene, canvas);
    }

    void BuildWorld()
    {
        // The items are kept by value so that later steps can move them under containers or hand
        // them to other scripts.
        var items = new Dictionary<Dat_Game.objet, GameObject>();
        foreach (Dat_Game.objet o in Enum.GetValues(typeof(Dat_Game.objet)))
        {
            if (o == Dat_Game.objet.None) continue;
            var g = World(o.ToString());
            items[o] = g;
            // The ladder gets State_Echelle instead of ItemTake.
            if (o == Dat_Game.objet.Echelle)
            {
                Add<Animator>(g);
                Add<State_Echelle>(g, t => { t.objToGive = o; t.animated = true; });
            }
            else Add<ItemTake>(g, t => t.objToGive = o);
            if (o == Dat_Game.objet.NoixCoco) Add<State_NoixCoco>(g);
        }

        World("BarquePonton");
        Add<State_EchelleBrisee>(World("EchelleBrisee"));
        foreach (string door in new[] { "PorteRocher", "PortePlage", "PorteBatimentA", "PorteBatimentB", "PorteChambre" })
        {
            var g = World(door);
            Add<Animator>(g);
            if (door == "PorteRocher") Add<State_PorteRocher>(g);
            if (door == "PortePlage") Add<State_PortePlage>(g);
            if (door == "PorteBatimentA") Add<State_PorteBatimentA>(g);
            if (door == "PorteBatimentB") Add<State_PorteBatimentB>(g);
            if (door == "PorteChambre") Add<State_Porte_Chambre>(g);
        }
        var lianes = World("LianesCascade");
        Add<Animator>(lianes);
        // The note is built with its NotesTake disabled.
        Add<NotesTake>(Child(lianes, "Note_7"), n => { n.noteToGive = 7; n.enabled = false; });
        Add<State_LianesCascade>(lianes);
        World("BocalPhare");
        var croix = World("CroixPlage");
        Add<Animator>(croix);
        var note10 = Child(croix, "Note_10");
        // Note 10 starts unseen and without a collider.
        note10.GetComponent<SpriteRenderer>().enabled = false;
        note10.GetComponent<BoxCollider2D>().enabled = false;
        Add<NotesTake>(note10, n => n.noteToGive = 10);
        Add<State_CroixPlage>(croix);
        World("BoxPile");
        World("BoxAntenne");
        var machine = World("Machine");
        // This replaces the Clickable tag that World gave.
        machine.tag = "Cuisine";
        Add<Animator>(machine);
        var trappe = Add<Animator>(Obj("TrappeMachine", machine.transform, 0, 50));
        var plat = Add<Cuisine_Plat>(Obj("Plat", machine.transform, 0, -50));
        Add<Cuisine_Machine>(machine, m => { m.animTrappe = trappe; m.lePlat = plat; });
        foreach (Cuisine_Aliment.AlimentsType a in Enum.GetValues(typeof(Cuisine_Aliment.AlimentsType)))
        {
            // NoixCoco already exists as an item from the loop above, and None stands for no
            // ingredient.
            if (a == Cuisine_Aliment.AlimentsType.None || a == Cuisine_Aliment.AlimentsType.NoixCoco) continue;
            var g = World(a.ToString());
            g.layer = 8;
            ((RectTransform)g.transform).sizeDelta = new Vector2(40, 40);
            Add<Image>(g);
            Add<ItemDrag>(g, d => d.ObjectInBackground = true);
            Add<Cuisine_Aliment>(g, c => c.type = a);
        }

        var echellePhare = World("EchellePhare", false);
        Add<Animator>(echellePhare);
        Add<State_EchellePhare>(echellePhare);
        var coffre = World("CoffreGrotte");
        Add<Animator>(coffre);
        items[Dat_Game.objet.Pile].transform.SetParent(coffre.transform, false);
        items[Dat_Game.objet.Pile].transform.localPosition = new Vector3(0, 50, 0);
        // The battery keeps its grid slot, but Find skips inactive objects, so a click by its name
        // fails until the battery is activated.
        items[Dat_Game.objet.Pile].SetActive(false);
        Add<State_CoffreGrotte>(coffre, c => c.item = items[Dat_Game.objet.Pile]);
        var crane = World("CraneRock");
        Add<Animator>(crane);
        Add<State_CraneRock>(crane, c => c.noixcolli = items[Dat_Game.objet.NoixCoco].GetComponent<BoxCollider2D>());
        var tiroir = World("TiroirPhare");
        Add<Animator>(tiroir);
        Add<NotesTake>(Child(tiroir, "Note_8"), n => { n.noteToGive = 8; n.enabled = false; });
        Add<State_TiroirPhare>(tiroir);
        var trappeA = World("TrappeABatimentA");
        Add<Animator>(trappeA);
        // The key stays active under the trapdoor, unlike the battery above.
        items[Dat_Game.objet.ClefB].transform.SetParent(trappeA.transform, false);
        items[Dat_Game.objet.ClefB].transform.localPosition = new Vector3(0, 50, 0);
        var particles = Add<ParticleSystem>(Obj("Particules", trappeA.transform, 0, -50));
        Add<State_TrappeABatimentA>(trappeA, t => { t.ClefB = items[Dat_Game.objet.ClefB]; t.particles = new[] { particles }; });

        // Notes 5, 7, 8 and 10 are made elsewhere as children of other objects.
        foreach (int n in new[] { 1, 2, 3, 4, 6, 9, 11, 12 }) Add<NotesTake>(World("Note_" + n), t => t.noteToGive = n);

        var souche = World("Souche", false);
        var boutons = new[] { World("BoutonPoint"), World("BoutonTrait"), World("BoutonSuppr") };
        var traits = Enumerable.Range(1, 8).Select(i => World("Trait" + i, false)).ToArray();
        var coffreSouche = Add<Animator>(World("CoffreSouche", false));
        var note5 = Child(souche, "Note_5");
        Add<NotesTake>(note5, t => t.noteToGive = 5);
        note5.SetActive(false);
        // Key A starts inactive and is handed to Souche below.
        items[Dat_Game.objet.ClefA].SetActive(false);
        Add<Souche>(souche, s =>
        {
            s.boutonPoint = boutons[0]; s.boutonTrait = boutons[1]; s.boutonSuppr = boutons[2];
            s.traits = traits; s.t_sprites = Sprites("vide", "point", "trait");
            s.ClefA = items[Dat_Game.objet.ClefA]; s.note = note5; s.coffreAnim = coffreSouche;
        });

        var mots = new[] { World("MotsEN", false), World("MotsFR", false) };
        Box(Obj("RedWord EN", mots[0].transform, 0, 0));
        Box(Obj("RedWord FR", mots[1].transform, 0, 0));
        Add<RedWords>(World("RedWords", false), r => r.words = mots);
        var texte = World("TexteTraduit", false);
        Add<Text>(texte);
        Add<TranslateText>(texte, t => t.translation = new[] { "Hello", "Bonjour" });
        Add<Translate>(World("Translate", false));

        var nuage = Engine.NewPrefab("Nuage");
        Add<SpriteRenderer>(nuage);
        Add<Nuages>(nuage, n => n.skin_sprite = Sprites("nuage 1", "nuage 2", "nuage 3"));
        // Four pooled copies of the prefab, spaced 2 to 4 apart in time, at heights from 0 to 50.
        Add<NuagesPooler>(World("NuagesPooler", false), p =>
        {
            p.objectToInstantiate = nuage; p.poolSize = 4; p.minTimeToWait = 2; p.maxTimeToWait = 4;
            p.minHeightToInstantiate = 0; p.maxHeightToInstantiate = 50;
        });
        foreach (string name in new[] { "Herbes", "Yeux" })
        {
            var g = World(name, false);
            // The three animated children sit at their parent's position.
            for (int i = 0; i < 3; i++) Add<Animator>(Obj(name + " " + (i + 1), g.transform, 0, 0));
            if (name == "Herbes") Add<Herbes>(g); else Add<Yeux>(g);
        }
        // Each GoTo object's tag, for example GoToH, replaces Clickable.
        foreach (string dir in new[] { "H", "B", "G", "D" }) World("GoTo" + dir).tag = "GoTo" + dir;
        var presse = World("BoutonPresse");
        Add<Button_Press>(presse, b => b.sprites = Sprites("relache", "presse"));
    }

    /// <summary>
    /// Scenes not named here get only the objects shared by all scenes.
    /// </summary>
    void BuildSceneScripts(string scene, Transform canvas)
    {
        switch (scene)
        {
            case "Splash":
                var splash = new GameObject("SplashScreen");
                Add<VideoPlayer>(splash);
                Add<SplashScreen>(splash);
                break;
            case "Plage":
                var bgm = new GameObject("BGM");
                Add<BGM_Player>(bgm, p => { p.BGMToPlay = new List<int> { 24, 25 }; p.enabled = false; });
                Add<BGM_Plage>(bgm);
                Add<Introduction>(new GameObject("Introduction"));
                break;
            case "Menu":
                // This button does nothing while ActiveScene.activename is null.
                UI("BoutonContinuer", canvas, -200, 600, () => { if (ActiveScene.activename != null) SceneManager.LoadScene(ActiveScene.activename); });
                // The values are reset before Plage loads, so that scene starts from them.
                UI("BoutonNouvellePartie", canvas, 200, 600, () => { SaveScript.ResetValues(); SceneManager.LoadScene("Plage"); });
                break;
            case "Outro":
                Add<Outroduction>(new GameObject("Outroduction"));
                break;
            case "Achievements":
                var display = Add<AchievementsDisplay>(Obj("AchievementsDisplay", canvas, 0, 800));
                display.dataAchievement = achievements;
                display.achievementTitle = Add<Text>(Obj("Titre Succes", canvas, 0, 700));
                display.achievementDescription = Add<Text>(Obj("Description Succes", canvas, 0, 680));
                display.numberOfAchievements = Add<Text>(Obj("Nombre Succes", canvas, 0, 660));
                display.ach_buttons = Obj("Boutons Succes", canvas, 0, 600).transform;
                for (int i = 0; i < 15; i++)
                {
                    // The copy is needed because the handler runs on a click after the loop has
                    // ended, when i would be 15.
                    int id = i;
                    UI("Succes" + (i + 1), display.ach_buttons, -800 + 110 * i, 0, () => display.CheckAchievement(id));
                }
                UI("Retour", canvas, 0, 480, display.Back);
                break;
            case "Options":
                var mix = Add<SlidersMix>(Obj("SlidersMix", canvas, 0, 800));
                mix.musicMix = musicMix;
                mix.SFXMix = sfxMix;
                // The sliders start from the current static volumes of SoundManager.
                mix.MusicSlider = Add<Slider>(UI("SliderMusique", canvas, -200, 600), s => s.value = SoundManager.volumeMusic);
                mix.SFXSlider = Add<Slider>(UI("SliderSFX", canvas, 200, 600), s => s.value = SoundManager.volumeSFX);
                UI("BoutonAnglais", canvas, -200, 480, () => { PlayerPrefs.SetInt("Language", 0); Translate.Translation(); });
                UI("BoutonFrancais", canvas, 200, 480, () => { PlayerPrefs.SetInt("Language", 1); Translate.Translation(); });
                break;
            case "Plage B": Add<BGM_Plage_B>(new GameObject("BGM")); break;
            case "Cabane Plage": Add<BGM_CabanePlage>(new GameObject("BGM"), b => b.vaguesMix = sfxMix); break;
            case "Cascade": Add<BGM_Cascade>(new GameObject("BGM")); break;
            case "Rocher Int": Add<BGM_Rocher_Int>(new GameObject("BGM")); break;
            case "Batiment A_Int A": Add<BGM_Bat_A_Int_A>(new GameObject("BGM")); break;
            case "Batiment A_Int B": Add<BGM_Bat_A_Int_B>(new GameObject("BGM")); break;
            case "Batiment B_Int":
                Add<BGM_Batiment_B_Int>(new GameObject("BGM"), b => { b.mixer = sfxMix; b.BGMToPlay = new List<int> { 40 }; });
                break;
            case "Batiment B_Ext": Add<BGM_BatimentB_Ext>(new GameObject("BGM"), b => b.BGMToPlay = new List<int> { 24 }); break;
            case "Batiment B_Int B":
                var kitchen = new GameObject("BGM");
                Add<BGM_Bat_B_Int_B>(kitchen, b => b.BGMToPlay = new List<int> { 40 });
                Add<BGM_Cuisine>(kitchen);
                break;
        }
    }

    // ---- commands ----------------------------------------------------------------------------------

    public void Run(TextReader input)
    {
        string line;
        while (!Engine.HasQuit && (line = input.ReadLine()) != null)
        {
            try { Command(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("Bad command: " + line); }
        }
    }

    /// <summary>The topmost active object of that name.</summary>
    public static GameObject Find(string name) => Engine.Hierarchy(false).LastOrDefault(g => g.name == name);

    public void Command(string line)
    {
        // Splitting drops empty words, so names are matched with single spaces between their
        // words; a line starting with # is ignored.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        string rest = string.Join(" ", w.Skip(1));
        // Invariant culture means "1.5" parses in every locale; a bad number throws
        // FormatException, which Run reports.
        float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "scene":
                SceneManager.LoadScene(rest);
                // Two frames, for the same reason as after the first LoadScene in the constructor.
                Engine.Step(2);
                break;
            case "click":
            case "rclick":
                int b = w[0] == "click" ? 0 : 1;
                // With no name the click happens wherever the mouse already is; a name that
                // matches no active object cancels the whole click.
                if (rest != "" && !MoveTo(rest)) return;
                // A frame at the new position comes before the press, so the press is not also
                // seen as a move. The release comes one frame after the press, and the last two
                // frames let whatever the click started take effect.
                Engine.Step();
                Engine.Press(b);
                Engine.Step();
                Engine.Release(b);
                Engine.Step(2);
                break;
            case "drag":
                if (w.Length < 4) { Console.WriteLine("Usage: drag NAME X Y"); return; }
                // The name is every word but the first and the last two: "drag Slot1 100 -200"
                // drags Slot1 to (100, −200).
                if (!MoveTo(string.Join(" ", w.Skip(1).SkipLast(2)))) return;
                Engine.Step();
                Engine.Press(0);
                Engine.Step();
                // The move comes between press and release, so the engine sees the button held
                // while the mouse moves and calls the drag handlers. A click that was dragged is
                // not also a click on release.
                Engine.MoveMouse(F(w[^2]), F(w[^1]));
                Engine.Step();
                Engine.Release(0);
                Engine.Step(2);
                break;
            case "move":
                Engine.MoveMouse(F(w[1]), F(w[2]));
                Engine.Step();
                break;
            case "key":
                // Only a button release is queued, for example "key Cancel"; no press comes first.
                Engine.ReleaseButton(rest);
                Engine.Step(2);
                break;
            case "send":
                // The longest name is tried first. For "send A B C d", A B C gets message d with
                // no argument, then A B gets message C with argument "d", then A gets message B
                // with argument "C d". At least one word is always left for the message.
                for (int k = w.Length - 2; k >= 1; k--)
                {
                    GameObject target = Find(string.Join(" ", w.Skip(1).Take(k)));
                    if (target == null) continue;
                    target.SendMessage(w[k + 1], k + 2 < w.Length ? string.Join(" ", w.Skip(k + 2)) : null);
                    Engine.Step();
                    return;
                }
                Console.WriteLine("No active object for: " + rest);
                break;
            case "wait":
                // Engine.Wait rounds the seconds to whole frames and runs at least one.
                Engine.Wait(F(w[1]));
                break;
            case "state":
                State();
                break;
            default:
                Console.WriteLine("Unknown command: " + w[0]);
                break;
        }
    }

    bool MoveTo(string name)
    {
        GameObject g = Find(name);
        if (g == null) { Console.WriteLine("No active object named " + name); return false; }
        Engine.MoveMouse(g.transform.position.x, g.transform.position.y);
        return true;
    }

    void State()
    {
        // Only public static fields with non-default values are printed: a true bool, a nonzero
        // int, the indices of the true entries of a bool array (false, true, true gives [1, 2]),
        // or the whole of an int array with a nonzero entry. Fields of other types are never
        // shown.
        foreach (FieldInfo f in typeof(Dat_Game).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            object v = f.GetValue(null);
            string shown = v switch
            {
                bool x => x ? "true" : null,
                int x => x != 0 ? x.ToString() : null,
                bool[] a => a.Any(x => x) ? "[" + string.Join(", ", Enumerable.Range(0, a.Length).Where(i => a[i])) + "]" : null,
                int[] a => a.Any(x => x != 0) ? "[" + string.Join(", ", a) + "]" : null,
                _ => null
            };
            if (shown != null) Console.WriteLine(f.Name + " = " + shown);
        }
        Console.WriteLine("inventory: " + string.Join(", ", Dat_Game.objets_iv));
        Console.WriteLine("achievements: " + string.Join(", ", Enumerable.Range(0, 15).Where(i => achievements.lesAchievements[i].ach_unlocked)));
        Console.WriteLine("music: " + SoundManager.Instance.currentMusicID + (SoundManager.Instance.isMusicPlaying() ? " (playing)" : ""));
        Console.WriteLine("sounds: " + string.Join(", ", SoundManager.Instance.currentSFXID));
        Console.WriteLine("cursor: " + (Cursor.current ? Cursor.current.name : "none"));
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("paused: " + Pause.isPaused);
        // Only active, enabled Text with non-empty text, in hierarchy order.
        foreach (GameObject g in Engine.Hierarchy(false))
        {
            Text t = g.GetComponent<Text>();
            if (t != null && t.enabled && t.text != "") Console.WriteLine("text " + g.name + ": " + t.text);
        }
    }
}
