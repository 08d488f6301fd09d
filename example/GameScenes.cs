/*
 * Registers one builder per scene name in Engine.Scenes, and each builder, run by
 * Engine.LoadScene, creates GameObjects through Make, attaches the game's components and assigns
 * their public fields. Fill walks a component's public fields by reflection and gives each
 * still-empty UI-typed field a new child, so a field that must point at a particular object is set
 * before Fill, which then leaves it alone. Template objects go through Engine.Prefab, so the frame
 * loop and Find skip them. Engine.LoadScene holds back Awake while a builder runs, so an object
 * deactivated inside a builder wakes only once it is activated. Title and stage scenes share one
 * HeroVariables object through Variables.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes the game loads, made in code as the engine's scene files would hold them: each
// object with the game's components and the fields a scene would wire. Art and sound are blank
// named placeholders.
public static class GameScenes
{
    /// <summary>
    /// Seven names, read by Stage three at a time from index 3*(n-1), wrapping modulo the length.
    /// </summary>
    static readonly string[] mobs = { "SLIME", "DROPS", "GODOT", "BATTO", "GLINT", "FLYBY", "SLIMES" };
    /// <summary>
    /// One boss per stage, indexed by n-1, so Stage only works for the n values 1 to 6 that
    /// Register creates.
    /// </summary>
    static readonly string[] bosses = { "BOSS PORRO", "BOSS WASP", "BOSS NIGHTSNAKE", "BOSS OWLIN", "BOSS KUMA", "BOSS TAURUS" };

    /// <summary>
    /// Engine.Scenes compares keys case-insensitively, so "Scene_enter_restart" can also be loaded
    /// as "scene_enter_restart". Each title lambda passes its own literal key, so Title's
    /// exact-case checks match however the load name was typed.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["scene_splash"] = Splash;
        Engine.Scenes["scene_enter"] = () => Title("scene_enter");
        Engine.Scenes["scene_enter_double"] = () => Title("scene_enter_double");
        Engine.Scenes["Scene_enter_restart"] = () => Title("Scene_enter_restart");
        Engine.Scenes["scene_load_saved"] = () => Title("scene_load_saved");
        Engine.Scenes["scene_intro"] = Intro;
        Engine.Scenes["scene_cutscene"] = Cutscene;
        for (int i = 1; i <= 6; i++)
        {
            // The copy is needed because a C# for-loop variable is shared by every iteration. If
            // the lambdas captured i, all six would run Stage(7) once the loop ended, and
            // bosses[6] would then throw.
            int n = i;
            Engine.Scenes["scene_" + n] = () => Stage(n);
        }
    }

    static void Splash()
    {
        Make("Splash").AddComponent<splashScreen>();
        GameObject logo = Make("Logo", 0, 40);
        logo.AddComponent<Animator>().AddEvent(1, 0.5f, "backToIdle");
        logo.AddComponent<LogoTransition>();
        logo.AddComponent<floatEffect>();
    }

    /// <summary>
    /// Four title scenes share this builder. Only the restart and load-saved variants add an object
    /// that holds the menu, and LevelDetails records which variant was loaded.
    /// </summary>
    static void Title(string scene)
    {
        // Reuses a HeroVariables object that outlived the last load, if there is one; otherwise a
        // new one is made.
        GameObject variables = Variables();
        GameObject menu = Make("StartGame");
        StartGame start = menu.AddComponent<StartGame>();
        // The comparison is exact and case-sensitive, which is why the registered key keeps its
        // capital S.
        if (scene == "Scene_enter_restart") Make("Restart").AddComponent<restartFromLastSaved>().restartGame = menu;
        if (scene == "scene_load_saved") Make("LoadSaved").AddComponent<LoadSavedGane>().manager = menu;
        Fader();
        Make("FadeOut").AddComponent<FadeOut>();
        Make("LevelDetails").AddComponent<LevelDetails>().currentSceneName = scene;
        // The panel is a child of the menu and is assigned to both components before Fill. Fill
        // therefore skips it, and OptionsBehavior and StartGame refer to the same panel.
        GameObject panel = Make("OptionsPanel", 0, 0, menu);
        OptionsBehavior options = panel.AddComponent<OptionsBehavior>();
        options.optionsPannel = start.optionsPannel = panel;
        // Fill makes the button-label fields bare children of the panel. The next lines share them
        // with StartGame and only then add the Text components, so this call must come first.
        Fill(options);
        start.soundBtnText = options.soundBtnText;
        start.fxBtnText = options.fxBtnText;
        options.soundBtnText.AddComponent<Text>();
        options.fxBtnText.AddComponent<Text>();
        // Because the panel is deactivated inside the builder, its OptionsBehavior does not get
        // Awake or Start until the panel is shown.
        panel.SetActive(false);

        Coins();
        Ads(variables);
        Make("StandaloneAds").AddComponent<unityStandaloneAds>();
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>().orthographic = true;
        camera.AddComponent<GetCameraSize>();
        Make("CameraSize").AddComponent<CameraSize>();
        GameObject background = Make("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<AnimStarfield>().speed = new Vector2(0.1f, 0);
        LandscapeMover landscape = Make("Landscape", 0, -200).AddComponent<LandscapeMover>();
        landscape.target = Make("LandscapeTarget").transform;
        Make("Patrol", -100, 0).AddComponent<PatrolBehavior>().speed = 50;
        Make("idlePos", -100, 0);
        Make("targetPos", 100, 0);
        Make("Persistent").AddComponent<DontDestroy>();
    }

    static void Intro()
    {
        introAnimationBehavior animation = Make("IntroAnimation").AddComponent<introAnimationBehavior>();
        // Dialog is made as a child of DialogBox so that dialog.transform.parent can reach the box
        // again further down.
        GameObject dialog = Make("Dialog", 0, 0, Make("DialogBox"));
        IntroDialog intro = dialog.AddComponent<IntroDialog>();
        dialog.AddComponent<AudioSource>();
        intro.strings = new[] { "A SHADOW FALLS ON THE VALLEY.", "THE KNIGHT WAKES.NEWLINEHE TAKES HIS SWORD.", "THE ROAD IS LONG." };
        intro.click = Clip("click");
        // Fill creates the arrow and textarea objects that the next lines use, so it must run
        // before them.
        Fill(intro);
        intro.arrow.AddComponent<arrowFloatEffect>();
        // dialogBox and txtBox are set before Fill(animation), so Fill keeps them and creates only
        // the remaining fields.
        animation.dialogBox = dialog.transform.parent.gameObject;
        animation.txtBox = intro.textarea.gameObject;
        Fill(animation);
        Make("NextScene").AddComponent<NextSceneBehavior>().next_scene = "scene_1";
        Fader();
        Make("FadeIn").AddComponent<FadeIn>();
        Make("ProceedToLvl").AddComponent<proceedToLvl>().level = "scene_1";
        GameObject local = Make("LocalFadeCanvas");
        // The panel is assigned first and gets its CanvasGroup afterwards through the same
        // component.
        local.AddComponent<LocalFadeEffect>().panel = Make("LocalFadePanel", 0, 0, local);
        local.GetComponent<LocalFadeEffect>().panel.AddComponent<CanvasGroup>();
        Make("LevelChanger").AddComponent<LevelChanger>();
    }

    static void Cutscene()
    {
        CutsceneManager manager = Make("CutsceneManager").AddComponent<CutsceneManager>();
        manager.showCutscene = true;
        manager.cutscene = Make("Cutscene");
        manager.dialogGUI = Make("DialogGUI");
        manager.level = Make("Level");
        // The level object starts inactive, so nothing on it wakes while the cutscene is shown.
        manager.level.SetActive(false);
        GameObject dialog = Make("CutsceneDialog", 0, 0, manager.dialogGUI);
        dialog.AddComponent<AudioSource>();
        CutsceneBehavior cutscene = dialog.AddComponent<CutsceneBehavior>();
        cutscene.strings = new[] { "THE BOSS IS GONE.", "BUT THE ROADNEWLINEGOES ON.", "ONWARD!" };
        cutscene.click = Clip("click");
        cutscene.cutsceneManager = manager.gameObject;
        Fill(cutscene);
    }

    static void Stage(int n)
    {
        string scene = "scene_" + n;
        LevelDetails details = Make("LevelDetails").AddComponent<LevelDetails>();
        details.currentLevelNum = n;
        details.currentSceneName = scene;
        // Each stage points at the following one, and the last loops to itself: n = 5 gives
        // "scene_6", and n = 6 also gives "scene_6".
        details.nextSceneName = n < 6 ? "scene_" + (n + 1) : "scene_6";
        GameObject variables = Variables();
        Make("Dungeon").AddComponent<DungeonBehavior>();
        Fader();
        Make("OpenStage").AddComponent<OpenStageBehavior>();

        GameObject container = Make("HeroContainer");
        HeroContainerBehavior heroes = container.AddComponent<HeroContainerBehavior>();
        // Hero fills the effect fields and the damage bar before Fill(k) runs, so Fill leaves
        // those objects as they are and adds only bare children for the other fields.
        HeroKnightBehavior k = Hero<HeroKnightBehavior>("HeroKnight", -64, container, "swing");
        GameObject knight = Fill(k).gameObject;
        HeroArcherBehavior a = Hero<HeroArcherBehavior>("HeroArcher", -120, container, "bow");
        // The knight is set before Fill(a), so Fill keeps it instead of creating a placeholder
        // child.
        a.knight = knight;
        GameObject archer = Fill(a).gameObject;
        HeroMageBehavior m = Hero<HeroMageBehavior>("HeroMage", -170, container, "staff");
        m.knight = knight;
        m.archer = archer;
        GameObject mage = Fill(m).gameObject;
        heroes.archer = archer;
        heroes.mage = mage;
        // The archer and mage start inactive and wake only when activated. Until then
        // HeroContainerBehavior holds them.
        archer.SetActive(false);
        mage.SetActive(false);

        GameObject spawnerObject = Make("EnemySpawner");
        EnemySpawner spawner = spawnerObject.AddComponent<EnemySpawner>();
        spawner.spawnPos = Make("SpawnPos", -64, 120, spawnerObject).transform;
        spawner.enemies = new GameObject[3];
        // For stage 3 the indexes are 6, 7 % 7 = 0 and 8 % 7 = 1, which gives SLIMES, SLIME and
        // DROPS. Stage 1 gives SLIME, DROPS and GODOT.
        for (int i = 0; i < 3; i++) spawner.enemies[i] = Engine.Prefab(Enemy(mobs[(3 * (n - 1) + i) % mobs.Length]));
        // As prefabs, the enemy, boss and chest are left out of Engine.Objects and the frame loop,
        // so they do nothing unless copied.
        spawner.boss = Engine.Prefab(Enemy(bosses[n - 1]));
        GameObject chest = Make("Chest", -64, 120);
        chest.tag = "Chest";
        chest.AddComponent<SpriteRenderer>();
        chest.AddComponent<BoxCollider2D>().size = new Vector2(32, 32);
        chest.AddComponent<ChestBehavior>();
        spawner.chest = Engine.Prefab(chest);
        spawner.currentDungeon = Make("LVL").AddComponent<Text>();
        spawner.objectPool = new List<GameObject>();
        spawner.chestPool = new List<GameObject>();
        // The spawner is deactivated inside the builder, so neither Awake nor Start reaches it
        // until something activates it.
        spawnerObject.SetActive(false);
        Make("EnemyHealthBar").AddComponent<RectTransform>().sizeDelta = new Vector2(320, 16);
        Make("hp_txt").AddComponent<Text>();
        GameObject explosion = Make("EnemyExplosion", -64, 120);
        explosion.AddComponent<Animator>().AddEvent(1, 0.5f, "ExitBasicAttackEffect");
        explosion.AddComponent<AnimationBreaker>();
        CoinDrops();

        GameObject tutorialObject = Make("TutorialTab");
        TutorialBehavior tutorial = tutorialObject.AddComponent<TutorialBehavior>();
        tutorial.spawner = spawnerObject;
        // This enemy is not a prefab. It is a real scene object, parented under the tutorial and
        // kept inactive until shown.
        GameObject dummy = Enemy("DUMMY DROPS");
        dummy.transform.SetParent(tutorialObject.transform);
        dummy.GetComponent<RandomSprite>().currentSprite = 7;
        dummy.SetActive(false);
        tutorial.dummyDrops = dummy;
        GameObject dummyChest = Make("DummyChest", -64, 120, tutorialObject);
        dummyChest.tag = "DummyChest";
        dummyChest.AddComponent<BoxCollider2D>().size = new Vector2(32, 32);
        dummyChest.AddComponent<DummyChestBehavior>();
        dummyChest.SetActive(false);
        tutorial.dummyChest = dummyChest;
        // dummyDrops, dummyChest and spawner are already set, so Fill adds children only for the
        // tutorial's other UI fields.
        Fill(tutorial);

        ChestButtonMechanics chestButtons = Make("ChestButtons").AddComponent<ChestButtonMechanics>();
        chestButtons.hero = knight;
        Fill(chestButtons);
        SkillButtonBehavior skills = Make("SkillButtons").AddComponent<SkillButtonBehavior>();
        skills.knight = knight;
        skills.archer = archer;
        skills.mage = mage;
        Fill(skills);
        Fill(Make("KnightsLvlUpBtn").AddComponent<KnightsLvlUpBtn>());
        foreach (string hero in new[] { "Knight", "Archer", "Mage" })
        {
            GameObject icon = Make(hero + "Weapon");
            icon.AddComponent<Image>();
            weaponSprites weapon = icon.AddComponent<weaponSprites>();
            weapon.hero_name = hero;
            // Each hero icon gets ten blank sprites named with the lower-case hero name, for
            // example knight_weapon_0 to knight_weapon_9.
            weapon.sprites = Sprites(hero.ToLower() + "_weapon", 10);
        }
        GameObject ground = Make("StageBackground");
        ground.AddComponent<SpriteRenderer>();
        BackgroundBehavior background = ground.AddComponent<BackgroundBehavior>();
        background.speed = new Vector2(0.1f, 0);
        background.Knight = knight;
        background.Archer = archer;
        background.Mage = mage;
        SpecialScreenEffects effects = Make("SpecialScreenEffects").AddComponent<SpecialScreenEffects>();
        // The fade is assigned before Fill, so it keeps its translucent renderer. Fill then
        // creates the banner objects that the loop below hides.
        effects.fade = Make("ScreenFade", 0, 0, effects.gameObject);
        effects.fade.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.6f);
        Fill(effects);
        foreach (GameObject banner in new[] { effects.effectHeal, effects.effectSp, effects.effectReveal, effects.effectXFive, effects.effectJackpot })
            banner.SetActive(false);
        Make("MobileGUI");
        RestartGame restart = Make("RestartGame").AddComponent<RestartGame>();
        restart.buttons = Make("RestartButtons", 0, 0, restart.gameObject);
        restart.buttons.SetActive(false);
        // The stage has its own StartGame, whose fields all receive bare children from Fill.
        Fill(Make("StartGame").AddComponent<StartGame>());
        Coins();
        Ads(variables);
        TabsMoverBehavior tab = Make("Tab", 0, -300).AddComponent<TabsMoverBehavior>();
        tab.idlePos = Make("TabIdle", 0, -300);
        tab.targetPos = Make("TabTarget", 0, -100);
        tab.speed = 200;
    }

    static GameObject Variables()
    {
        // GameObject.Find skips prefabs, so only a HeroVariables object that is actually in the
        // scene is reused.
        GameObject existing = GameObject.Find("HeroVariables");
        if (existing) return existing;
        GameObject go = Make("HeroVariables");
        HeroVariables v = go.AddComponent<HeroVariables>();
        v.backgroundMusic = go.AddComponent<AudioSource>();
        v.backgroundEffects = go.AddComponent<AudioSource>();
        v.miscEffects = go.AddComponent<AudioSource>();
        // Every public AudioClip field on HeroVariables gets a blank clip named after that field.
        foreach (FieldInfo f in typeof(HeroVariables).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(v, Clip(f.Name));
        return go;
    }

    static void Fader()
    {
        GameObject canvas = Make("FadeCanvas");
        Fading fading = canvas.AddComponent<Fading>();
        fading.panel = Make("FadePanel", 0, 0, canvas);
        // With alpha 1 the fade panel starts fully covering the view.
        fading.panel.AddComponent<CanvasGroup>().alpha = 1;
    }

    static void Coins()
    {
        GameObject coin = Make("SpinningCoin");
        coin.AddComponent<Animator>();
        Fill(coin.AddComponent<SpinningCoin>());
    }

    static void Ads(GameObject variables)
    {
        unityAds ads = Make("AdManager").AddComponent<unityAds>();
        ads.variables = variables;
        ads.button = Make("AdButton", 0, 0, ads.gameObject);
    }

    static void CoinDrops()
    {
        CoinBehavior coins = Make("CoinBehavior", -64, 120).AddComponent<CoinBehavior>();
        coins.position = new[] { Make("CoinTarget1", 150, 300).transform, Make("CoinTarget2", 200, 300).transform };
        GameObject explosion = Make("CoinExplosion");
        explosion.AddComponent<Animator>().AddEvent(0, 0.3f, "destroyEffect");
        explosion.AddComponent<AnimationBreaker>();
        // The explosion becomes a prefab before the coins refer to it, so each coin points at a
        // template and not at a scene object.
        Engine.Prefab(explosion);
        coins.coin_silver = Coin("coin_silver", explosion);
        coins.coin_gold = Coin("coin_gold", explosion);
        coins.coin_silver_double = Coin("coin_silver_double", explosion);
        coins.coin_gold_double = Coin("coin_gold_double", explosion);
    }

    static GameObject Coin(string name, GameObject explosion)
    {
        GameObject coin = Make(name);
        coin.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        CoinMover mover = coin.AddComponent<CoinMover>();
        mover.speed = 400;
        mover.Explosion = explosion;
        // Each coin is returned as a prefab, so it is held in a CoinBehavior field and does not
        // run in the scene.
        return Engine.Prefab(coin);
    }

    /// <summary>
    /// T must declare public fields named audio, swing and damageEffect. If one is missing,
    /// GetField returns null and the SetValue call throws a NullReferenceException.
    /// </summary>
    static T Hero<T>(string name, float x, GameObject container, string swing) where T : MonoBehaviour, new()
    {
        GameObject hero = Make(name, x, 120, container);
        hero.AddComponent<Animator>().AddEvent(2, 0.3f, "exitAnimation");
        hero.AddComponent<BoxCollider2D>().size = new Vector2(32, 32);
        T behaviour = hero.AddComponent<T>();
        typeof(T).GetField("audio").SetValue(behaviour, hero.AddComponent<AudioSource>());
        typeof(T).GetField("swing").SetValue(behaviour, Clip(swing));
        // The damage bar is a child of the hero and follows it.
        typeof(T).GetField("damageEffect").SetValue(behaviour, DamageBar(name + "Damage", hero, hero));
        // Effects runs after damageEffect is set. It skips fields that already hold a value, so
        // the damage bar is not replaced by an animated effect object even though its name ends in
        // "Effect".
        Effects(behaviour);
        return behaviour;
    }

    // Effects play once when shown; their clip ends by hiding them.
    static void Effects(Component hero)
    {
        foreach (FieldInfo f in hero.GetType().GetFields())
        {
            // Only GameObject fields whose names end in "Effect" and are still null are filled.
            // Each effect is made at the hero's position and as a child of the hero.
            if (f.FieldType != typeof(GameObject) || !f.Name.EndsWith("Effect") || f.GetValue(hero) != null) continue;
            GameObject effect = Make(f.Name, hero.transform.position.x, hero.transform.position.y, hero.gameObject);
            effect.AddComponent<Animator>().AddEvent(0, 0.3f, "hideEffect");
            effect.AddComponent<AnimationBreaker>();
            f.SetValue(hero, effect);
        }
    }

    static GameObject Enemy(string mobName)
    {
        GameObject enemy = Make(mobName, -64, 120);
        enemy.tag = "Enemy";
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AnimationBreaker>();
        enemy.AddComponent<BoxCollider2D>().size = new Vector2(32, 32);
        // Three sprites per mob, for example slime_0 to slime_2.
        enemy.AddComponent<RandomSprite>().sprites = Sprites(mobName.ToLower(), 3);
        EnemyBehavior behavior = enemy.AddComponent<EnemyBehavior>();
        behavior.mobName = mobName;
        // Each enemy gets three separate damage bars, one for each hero.
        behavior.damageEffect = DamageBar("KnightDamage", enemy, enemy);
        behavior.damageEffect_archer = DamageBar("ArcherDamage", enemy, enemy);
        behavior.damageEffect_mage = DamageBar("MageDamage", enemy, enemy);
        return enemy;
    }

    static GameObject DamageBar(string name, GameObject parent, GameObject target)
    {
        GameObject bar = Make(name, parent.transform.position.x, parent.transform.position.y, parent);
        DamageTextbar text = bar.AddComponent<DamageTextbar>();
        text.enemy = target;
        text.speed = 40;
        // Eleven digit sprites, digit_0 to digit_10.
        text.sprites = Sprites("digit", 11);
        Fill(text);
        // These four digit objects come from Fill, so this loop needs Fill to have run just before
        // it.
        foreach (GameObject digit in new[] { text.firstDigit, text.secondDigit, text.thirdDigit, text.fourthDigit })
            digit.AddComponent<SpriteRenderer>();
        return bar;
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        // A null parent leaves the object at the root.
        if (parent) go.transform.SetParent(parent.transform);
        return go;
    }

    // Gives each still-empty UI field (a label, a button, a panel, a bar) a child named after it.
    static T Fill<T>(T component) where T : Component
    {
        foreach (FieldInfo f in component.GetType().GetFields())
        {
            // The field named variables is never filled. A field whose value is a live
            // UnityEngine.Object is kept, while a null or destroyed one counts as empty. Fields of
            // types other than the five below are left as they are.
            if (f.Name == "variables" || f.GetValue(component) as Object) continue;
            Vector3 at = component.transform.position;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(component, Make(f.Name, at.x, at.y, component.gameObject));
            else if (f.FieldType == typeof(Transform))
                f.SetValue(component, Make(f.Name, at.x, at.y, component.gameObject).transform);
            else if (f.FieldType == typeof(Text))
                f.SetValue(component, Make(f.Name, at.x, at.y, component.gameObject).AddComponent<Text>());
            else if (f.FieldType == typeof(Image))
                f.SetValue(component, Make(f.Name, at.x, at.y, component.gameObject).AddComponent<Image>());
            else if (f.FieldType == typeof(RectTransform))
                f.SetValue(component, Make(f.Name, at.x, at.y, component.gameObject).AddComponent<RectTransform>());
        }
        return component;
    }

    static Sprite Sprite(string name)
    {
        // Sprites and clips are blank objects that carry only a name.
        return new Sprite { name = name };
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Sprite(prefix + "_" + i);
        return sprites;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
