/*
 * Plays the game through one scripted scenario per job, each opened with Start on a named scene or
 * ContinueAt on a saved stage, then driven by Do with text steps: waits in seconds, clicks naming
 * a behaviour and method with an optional argument, key presses and ad outcomes. Assertions read
 * the live scene objects, the static PlayerPrefs store, the shared Vars fields and
 * Engine.ActiveScene. PlayerPrefs values written before a step act as the save the game reads
 * next, and they stay in place across a second Start inside the same test. Most checks hang on
 * timing, so each wait splits time into windows in which a change must or must not have happened
 * yet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job (../shared/JOBS.md), started from the scene where the player meets it.
public class JobTests : Play
{
    [Fact]
    public void Splash_ShowsTheLogoThenLoadsTheTitle()
    {
        // Cumulative time: AnimState is still 0 at 1.9 s, 1 by 2.1 s and back to 0 by 2.6 s. The
        // scene is still the splash at 2.6 s and the title by 3.1 s, so the load falls inside that
        // half second.
        Start("scene_splash");
        Animator logo = Obj("Logo").GetComponent<Animator>();
        Do("wait 1.9");
        Assert.Equal(0, logo.GetInteger("AnimState"));
        Do("wait 0.2");
        Assert.Equal(1, logo.GetInteger("AnimState"));
        Do("wait 0.5");
        Assert.Equal(0, logo.GetInteger("AnimState"));
        Assert.Equal("scene_splash", Engine.ActiveScene);
        Do("wait 0.5");
        Assert.Equal("scene_enter", Engine.ActiveScene);
    }

    [Fact]
    public void NewGame_ResetsTheSaveAndFadesIntoStageOne()
    {
        Start("scene_enter");
        // These values plant an existing save, so the two paths below can be told apart by what
        // they reset.
        PlayerPrefs.SetInt("marker", 1);
        PlayerPrefs.SetInt("knightLvl", 9);
        PlayerPrefs.SetInt("stageNum", 4);
        PlayerPrefs.SetString("currentStage", "scene_4");
        // Starting a new game from the options panel closes the panel and drops knightLvl from 9
        // to 3, yet 2 s later the title is still the active scene.
        Do("click StartGame.ShowOptions", "click OptionsBehavior.StartNewGame", "wait 2");
        Assert.Equal("scene_enter", Engine.ActiveScene);
        Assert.False(Obj("OptionsPanel").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("knightLvl"));

        PlayerPrefs.SetInt("swordLvl", 7);
        Do("click StartGame.StartNewGame");
        // Select reads the keys in order against the expected array: marker 0, the three hero
        // levels 3, then swordLvl, bowLvl, staffLvl, stageNum and dungeonLvl all 1. swordLvl was
        // set to 7 just before, so its 1 shows that the reset covers it.
        Assert.Equal(new[] { 0, 3, 3, 3, 1, 1, 1, 1, 1 }, new[] { "marker", "knightLvl", "archerLvl", "mageLvl", "swordLvl", "bowLvl", "staffLvl", "stageNum", "dungeonLvl" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("scene_1", PlayerPrefs.GetString("currentStage"));
        Do("wait 2");
        Assert.Equal("scene_1", Engine.ActiveScene);

        // Starting anew from a stage-4 save, via the title, must also set Vars.dungeonLvl, not
        // only the saved value.
        ContinueAt(4);
        Do("wait 1.2", "click StartGame.proceedToMain", "wait 1.2", "click StartGame.StartNewGame");
        Assert.Equal(1, Vars.dungeonLvl);
    }

    [Fact]
    public void Continue_TakesTheSavedGameIntoItsStage()
    {
        Start("scene_enter");
        PlayerPrefs.SetInt("marker", 1);
        PlayerPrefs.SetInt("knightLvl", 7);
        PlayerPrefs.SetInt("archerActive", 1);
        PlayerPrefs.SetInt("currentCoins", 500);
        PlayerPrefs.SetInt("stageNum", 2);
        PlayerPrefs.SetString("currentStage", "scene_2");
        // ContinueGame copies the save into Vars at once: the stored 1 for archerActive reads as
        // true. The scene change to the saved stage only lands within the 3 s wait.
        Do("click StartGame.ContinueGame");
        Assert.Equal(7, Vars.knightLvl);
        Assert.True(Vars.archerActive);
        Assert.Equal(500, Vars.current_coins);
        Do("wait 3");
        Assert.Equal("scene_2", Engine.ActiveScene);

        // The restart title needs no click: with marker set it moves on to the saved currentStage
        // by itself.
        Start("Scene_enter_restart");
        PlayerPrefs.SetInt("marker", 1);
        PlayerPrefs.SetString("currentStage", "scene_3");
        Do("wait 3");
        Assert.Equal("scene_3", Engine.ActiveScene);

        Start("scene_load_saved");
        Do("wait 3");
        // scene_load_saved ends in scene_1 and clears marker, even though currentStage still holds
        // scene_3 from the step above.
        Assert.Equal("scene_1", Engine.ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("marker"));
    }

    [Fact]
    public void Options_ToggleSoundAndEffects()
    {
        Start("scene_enter");
        Do("click StartGame.ShowOptions");
        Assert.True(Obj("OptionsPanel").activeSelf);
        Assert.Equal("ON", Text("soundBtnText"));
        Assert.Equal("ON", Text("fxBtnText"));
        // Each toggle flips both its Vars flag and its button label. Reopening the panel after
        // HideOptions still shows fx OFF, so the setting outlives the panel.
        Do("click OptionsBehavior.ToggleSound", "click OptionsBehavior.ToggleFx");
        Assert.False(Vars.soundActive);
        Assert.False(Vars.fxActive);
        Assert.Equal("OFF", Text("soundBtnText"));
        Assert.Equal("OFF", Text("fxBtnText"));
        Do("click OptionsBehavior.ToggleSound");
        Assert.True(Vars.soundActive);
        Assert.Equal("ON", Text("soundBtnText"));
        Do("click OptionsBehavior.HideOptions");
        Assert.False(Obj("OptionsPanel").activeSelf);
        Do("click StartGame.ShowOptions");
        Assert.Equal("OFF", Text("fxBtnText"));
    }

    [Fact]
    public void Links_OpenTheirPages()
    {
        Start("scene_enter");
        Do("click StartGame.MoreGames", "click StartGame.LikeUs");
        // Both links only reach the printed line that the stub's OpenURL writes, so the test
        // searches output for the "open" text.
        Assert.Contains("open http://more-games.example/MoreGames", output.ToString());
        Assert.Contains("open http://www.facebook.com/ExampleGamesPage", output.ToString());
    }

    [Fact]
    public void SceneChanges_FadeBetweenScenes()
    {
        Start("scene_enter");
        CanvasGroup panel = Obj("FadePanel").GetComponent<CanvasGroup>();
        // FadePanel starts opaque and is fully clear and switched off by 1.2 s.
        Assert.Equal(1, panel.alpha);
        Do("wait 1.2");
        Assert.Equal(0, panel.alpha);
        Assert.False(panel.gameObject.activeSelf);
        Do("click StartGame.proceedToMain", "wait 1.2");
        Assert.Equal("scene_enter_double", Engine.ActiveScene);
        // From the double title, the load of scene_1 falls between 0.5 and 1.1 s after the click,
        // and the new scene's FadePanel is off again 1.2 s later.
        Do("click StartGame.proceedToLVLOne", "wait 0.5");
        Assert.Equal("scene_enter_double", Engine.ActiveScene);
        Do("wait 0.6");
        Assert.Equal("scene_1", Engine.ActiveScene);
        Do("wait 1.2");
        Assert.False(Obj("FadePanel").activeSelf);

        Start("scene_enter");
        // A click 0.2 s in, before the opening fade has finished, still reaches scene_1.
        Do("wait 0.2", "click StartGame.proceedToLVLOne", "wait 1.2");
        Assert.Equal("scene_1", Engine.ActiveScene);

        Start("scene_intro");
        Do("wait 0.1");
        // nextLevelName holds where the intro would fade to. nextLevel with an argument sends it
        // elsewhere, and sceneOne sends it to scene_1.
        Assert.Equal("scene_1", Get<Fading>().nextLevelName);
        Do("click LevelChanger.nextLevel scene_cutscene", "wait 1.1");
        Assert.Equal("scene_cutscene", Engine.ActiveScene);
        Start("scene_intro");
        Do("click LevelChanger.sceneOne", "wait 1.1");
        Assert.Equal("scene_1", Engine.ActiveScene);
    }

    [Fact]
    public void IntroDialog_TypesEachLineAndFadesToTheNextScene()
    {
        Start("scene_intro");
        Do("wait 2.9");
        // The dialog box appears between 2.9 and 3.1 s.
        Assert.False(Obj("DialogBox").activeSelf);
        Do("wait 0.2");
        Assert.True(Obj("DialogBox").activeSelf);
        IntroDialog dialog = Get<IntroDialog>();
        Do("wait 1.5");
        Assert.StartsWith("A SHAD", dialog.textarea.text);
        Assert.False(dialog.arrow.activeSelf);
        // Space mid-line shows the whole first line at once and brings up the arrow. Then z moves
        // on and a screen touch finishes the second line, which contains a line break.
        Do("key space", "wait 0.1");
        Assert.Equal("A SHADOW FALLS ON THE VALLEY.", dialog.textarea.text);
        Assert.True(dialog.arrow.activeSelf);
        Do("key z", "wait 0.1", "click IntroDialog.TouchedScreen", "wait 0.1");
        Assert.Equal("THE KNIGHT WAKES.\nHE TAKES HIS SWORD.", dialog.textarea.text);
        // These three spaces end on the last line within 0.5 s. One more space closes the dialog,
        // and the fade reaches scene_1 within 1.1 s.
        Do("key space", "wait 0.1", "key space", "wait 0.1", "key space", "wait 0.5");
        Assert.Equal("THE ROAD IS LONG.", dialog.textarea.text);
        Do("key space", "wait 1.1");
        Assert.Equal("scene_1", Engine.ActiveScene);

        Start("scene_intro");
        // hideDialog, called directly once the box is up, closes it.
        Do("wait 3.1", "click introAnimationBehavior.hideDialog");
        Assert.False(Obj("DialogBox").activeSelf);
    }

    [Fact]
    public void Cutscene_EndsAfterTheLastLineAndShowsTheLevel()
    {
        Start("scene_cutscene");
        CutsceneBehavior cutscene = Get<CutsceneBehavior>();
        // After 1.1 s, three z presses leave the two-line text up while Cutscene is still shown.
        Do("wait 1.1", "key z", "wait 0.1", "key z", "wait 0.1", "key z", "wait 0.1");
        Assert.Equal("BUT THE ROAD\nGOES ON.", cutscene.textarea.text);
        Assert.True(Obj("Cutscene").activeSelf);
        // Two spaces and a touch past that line close Cutscene and DialogGUI, show Level and clear
        // showCutscene.
        Do("key space", "wait 0.1", "key space", "wait 0.1", "click CutsceneBehavior.TouchedScreen", "wait 0.1");
        Assert.False(Obj("Cutscene").activeSelf);
        Assert.False(Obj("DialogGUI").activeSelf);
        Assert.True(Obj("Level").activeSelf);
        Assert.False(Obj("CutsceneManager").GetComponent<CutsceneManager>().showCutscene);
    }

    [Fact]
    public void StageStart_SavesTheStageSpawnsAndPlaysItsTrack()
    {
        Start("scene_enter");
        Do("wait 1.2");
        // The title plays the intro track 1.2 s in.
        Assert.Equal("intro", Vars.backgroundMusic.clip.name);
        PlayerPrefs.SetInt("marker", 1);
        PlayerPrefs.SetInt("knightLvl", 3);
        PlayerPrefs.SetInt("stageNum", 2);
        PlayerPrefs.SetInt("dungeonLvl", 4);
        PlayerPrefs.SetString("currentStage", "scene_2");
        Do("click StartGame.ContinueGame", "wait 3");
        // Continuing a stage-2 save with dungeonLvl 4 saves currentStage again, and gives mobLvl 8
        // in both the save and Vars. It also shows "LVL: 4", spawns an object tagged Enemy and
        // starts the sunny track.
        Assert.Equal("scene_2", PlayerPrefs.GetString("currentStage"));
        Assert.Equal(8, PlayerPrefs.GetInt("mobLvl"));
        Assert.Equal(8, Vars.mobLvl);
        Assert.Equal("LVL: 4", Text("LVL"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Enemy"));
        Assert.Equal("sunny", Vars.backgroundMusic.clip.name);
        Assert.True(Vars.backgroundMusic.isPlaying);

        string[] tracks = { "night", "rainy", "cave", "temple" };
        // Stages 3 to 6 pick tracks[n - 3], from night for scene_3 to temple for scene_6. Each
        // round goes back to the title first, so every track is set by a fresh stage start.
        for (int n = 3; n <= 6; n++)
        {
            PlayerPrefs.SetString("currentStage", "scene_" + n);
            Do("click StartGame.proceedToMain", "wait 1.2", "click StartGame.ContinueGame", "wait 3");
            Assert.Equal("scene_" + n, Engine.ActiveScene);
            Assert.Equal(tracks[n - 3], Vars.backgroundMusic.clip.name);
        }
    }

    [Fact]
    public void Battle_HeroesAndEnemyTradeHitsAndAKillPays()
    {
        ContinueAt(2);
        // Seeding makes the rolls repeat, so the exact hit values and times below hold only while
        // the game's Random.Range calls keep their number and order.
        Random.InitState(2);
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        EnemyBehavior enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        Do("wait 0.5");
        Assert.True(knight.standing);
        Assert.Equal(enemy.mobName + " 21/21", Text("hp_txt"));
        Do("wait 1");
        // Hp text is the name plus current/max: 21/21 at 0.5 s, then 18/21 after the first hit by
        // 1.5 s.
        Assert.Equal(enemy.mobName + " 18/21", Text("hp_txt"));
        // 320 * 18 / 21 is 5760 / 21, which integer division cuts to 274, so the bar's width cast
        // to int must be exactly that.
        Assert.Equal(320 * 18 / 21, (int)Obj("EnemyHealthBar").GetComponent<RectTransform>().sizeDelta.x);
        Assert.True(enemy.damageEffect.GetComponent<DamageTextbar>().firstDigit.activeSelf);
        Do("wait 4.7");
        // By 6.2 s the knight is down 6 of its 15 lives, at 9, and its damage digit is showing.
        Assert.Equal(15 - 6, knight.lifes);
        GameObject knightDamage = knight.damageEffect.GetComponent<DamageTextbar>().firstDigit;
        Assert.True(knightDamage.activeSelf);
        Do("wait 0.8");
        // The enemy dies by 7 s, showing 0/21.
        Assert.True(enemy.death);
        Assert.Equal(enemy.mobName + " 0/21", Text("hp_txt"));
        Do("wait 1");
        // A second later the enemy is off and the explosion animator is in state 1. A coin_ object
        // is live, coins stand at 26 and knight sp is 1. The spawner has pooled a second enemy at
        // index 1, which is active, and count is 2.
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(1, Obj("EnemyExplosion").GetComponent<Animator>().GetInteger("AnimState"));
        Assert.Contains(Engine.Objects, o => o.name.StartsWith("coin_") && o.activeInHierarchy);
        Assert.Equal(26, Vars.current_coins);
        Assert.Equal(1, knight.sp);
        EnemySpawner spawner = Get<EnemySpawner>();
        Assert.Equal(2, spawner.objectPool.Count);
        Assert.Equal(2, spawner.count);
        Assert.True(spawner.objectPool[1].activeSelf);
        Do("wait 1");
        // One more second takes the explosion back to state 0 and hides the knight's damage digit.
        Assert.Equal(0, Obj("EnemyExplosion").GetComponent<Animator>().GetInteger("AnimState"));
        Assert.False(knightDamage.activeSelf);
    }

    [Fact]
    public void Boss_AfterTheQuotaItsDeathOpensTheNextStage()
    {
        ContinueAt(6, 0, 100);
        EnemySpawner spawner = Get<EnemySpawner>();
        // With maxMobsPerStage at 0, the spawn within 3 s is the boss, as bossTime and the mob
        // name confirm.
        spawner.maxMobsPerStage = 0;
        Do("wait 3");
        EnemyBehavior boss = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        Assert.Equal("BOSS TAURUS", boss.mobName);
        Assert.True(spawner.bossTime);
        // One life left means the next hit kills the boss. By 1.5 s the save moves to stageNum 7
        // and dungeonLvl 19, yet at 3 s the scene is still scene_6, with mobLvl at 28.
        boss.lifes = 1;
        Do("wait 1.5");
        Assert.Equal(19, PlayerPrefs.GetInt("dungeonLvl"));
        Assert.Equal(7, PlayerPrefs.GetInt("stageNum"));
        Do("wait 1.5");
        Assert.Equal("scene_6", Engine.ActiveScene);
        Assert.Equal(28, Vars.mobLvl);
    }

    [Fact]
    public void Chests_StopTheKnightOpenForCoinsOrVanish()
    {
        ContinueAt(1, 0, 3, true);
        EnemySpawner spawner = Get<EnemySpawner>();
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        Do("wait 9");
        Assert.Equal(3, spawner.objectPool.Count);
        // After 9 s the pool holds 3. Putting count back to 2 is what brings a chest, tagged
        // Chest, within the next 3 s.
        spawner.count = 2;
        Do("wait 3");
        GameObject chest = GameObject.FindGameObjectWithTag("Chest");
        Assert.NotNull(chest);
        ChestButtonMechanics buttons = Get<ChestButtonMechanics>();
        Do("wait 0.1");
        Assert.True(knight.is_chest);
        Assert.True(buttons.chestBtn.activeSelf);
        Assert.True(buttons.sign.activeSelf);
        int coins = Vars.current_coins, lvl = Vars.mobLvl + 1;
        Do("click ChestButtonMechanics.OpenChest");
        Assert.False(chest.activeSelf);
        // The chest pays 2 * (2 * lvl - 3), with lvl one above the current mobLvl: at mobLvl 3,
        // lvl is 4 and the payment is 2 * 5 = 10.
        Assert.Equal(coins + 2 * (2 * lvl - 3), Vars.current_coins);
        Do("wait 0.1");
        Assert.False(knight.is_chest);
        Assert.False(buttons.chestBtn.activeSelf);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Enemy"));

        spawner.count = 2;
        // A second chest left unopened stays up through 1.1 + 7.9 = 9 s and is gone by 9.2 s,
        // after which an enemy spawns.
        Do("wait 1.1");
        Assert.True(chest.activeSelf);
        Do("wait 7.9");
        Assert.True(chest.activeSelf);
        Do("wait 0.2");
        Assert.False(chest.activeSelf);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Enemy"));
        HeroArcherBehavior archer = Get<HeroArcherBehavior>();
        archer.sharp_arrows = 5;
        Do("wait 3");
        // Fighting that enemy uses up sharp arrows within 3 s.
        Assert.True(archer.sharp_arrows < 5);
    }

    [Fact]
    public void Shop_LevelUpsAndHiresChargeCoinsAndSave()
    {
        // The second ContinueAt argument is the coin total, as the sums below show.
        ContinueAt(1, 10000);
        Do("wait 0.1");
        SkillButtonBehavior shop = Get<SkillButtonBehavior>();
        // At knight level 3 the level-up costs 24 and the sword upgrade costs 8, read from the
        // 10000 - 24 - 8 sum. The cost label reads 3, then 5 once swordLvl reaches 2.
        Assert.Equal("24", shop.knightLvlUpTxt.text);
        Assert.True(shop.enabledKnightUpButton.activeSelf);
        Assert.Equal("3", Get<KnightsLvlUpBtn>().costTxt.text);
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        knight.lifes = 1;
        Do("click SkillButtonBehavior.knightLvlUp");
        Assert.Equal(10000 - 24, Vars.current_coins);
        Assert.Equal(4, PlayerPrefs.GetInt("knightLvl"));
        // Levelling up refills the knight, taking its lives from 1 to 25.
        Assert.Equal(25, knight.lifes);
        Do("click SkillButtonBehavior.swordLvlUp", "wait 0.1");
        Assert.Equal(10000 - 24 - 8, PlayerPrefs.GetInt("currentCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("swordLvl"));
        Assert.Equal("5", Get<KnightsLvlUpBtn>().costTxt.text);

        Assert.False(Obj("HeroArcher").activeSelf);
        Do("click SkillButtonBehavior.hireArcher", "click SkillButtonBehavior.hireMage", "wait 0.1");
        // Each hire costs 3250, so two cost 6500; with the 32 already spent, coins come to 10000 -
        // 32 - 6500 = 3468.
        Assert.Equal(10000 - 32 - 2 * 3250, Vars.current_coins);
        Assert.True(Obj("HeroArcher").activeSelf);
        Assert.True(Obj("HeroMage").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("archerActive"));
        Assert.Equal(1, PlayerPrefs.GetInt("mageActive"));
        Do("click SkillButtonBehavior.archerLvlUp", "click SkillButtonBehavior.bowLvlUp", "click SkillButtonBehavior.mageLvlUp", "click SkillButtonBehavior.staffLvlUp");
        // Archer and mage level-ups cost 24 each and bow and staff upgrades 8 each, like the
        // knight's, leaving 3468 - 64 = 3404.
        Assert.Equal(10000 - 32 - 6500 - 2 * (24 + 8), Vars.current_coins);
        Assert.Equal(new[] { 4, 2, 4, 2 }, new[] { "archerLvl", "bowLvl", "mageLvl", "staffLvl" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(25, Get<HeroMageBehavior>().lifes);

        // swordLvl 5 switches the knight's weapon image to knight_weapon_1 within 0.1 s, while the
        // bow, still at level 2, keeps archer_weapon_0.
        Vars.swordLvl = 5;
        Do("wait 0.1");
        Assert.Equal("knight_weapon_1", Obj("KnightWeapon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("archer_weapon_0", Obj("ArcherWeapon").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void SpecialSkills_FireOnlyOnAFullGauge()
    {
        ContinueAt(2, 0, 3, true, 9999);
        Do("wait 0.5");
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        EnemyBehavior enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        Assert.Equal(knight.maxSp, knight.sp);
        Assert.True(Get<SkillButtonBehavior>().enabledBashButton.activeSelf);
        // Bash empties sp, stuns the enemy, deals 6 (21 down to 15) and clears can_bash, so the
        // second click changes nothing.
        Do("click SkillButtonBehavior.bashSkill");
        Assert.Equal(0, knight.sp);
        Assert.True(enemy.stun);
        Assert.Equal(21 - 6, enemy.lifes);
        Assert.False(knight.can_bash);
        Do("click SkillButtonBehavior.bashSkill");
        Assert.Equal(21 - 6, enemy.lifes);

        HeroArcherBehavior archer = Get<HeroArcherBehavior>();
        // Sharp shot sets the archer's sharp arrows to 12 and empties its sp.
        Do("click SkillButtonBehavior.sharpShotSkill");
        Assert.Equal(12, archer.sharp_arrows);
        Assert.Equal(0, archer.sp);

        HeroMageBehavior mage = Get<HeroMageBehavior>();
        knight.lifes = 2;
        archer.lifes = 3;
        // Heal brings both wounded heroes to 15 and empties the mage's gauge. With the gauge
        // empty, the second heal leaves the knight at 2.
        Do("click SkillButtonBehavior.healSkill");
        Assert.Equal(15, knight.lifes);
        Assert.Equal(15, archer.lifes);
        Assert.Equal(0, mage.sp);
        knight.lifes = 2;
        Do("click SkillButtonBehavior.healSkill");
        Assert.Equal(2, knight.lifes);
    }

    [Fact]
    public void Revive_ChargesRefillsAndProtectsForFourSeconds()
    {
        ContinueAt(6, 1000);
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        Do("wait 6.5");
        Assert.True(knight.death);
        // At stage 6 the knight dies within 6.5 s. The revive takes 30 of the 1000 coins, gives
        // back 15 lives and sets invise.
        Do("click SkillButtonBehavior.restoreKnight");
        Assert.Equal(1000 - 30, Vars.current_coins);
        Assert.False(knight.death);
        Assert.Equal(15, knight.lifes);
        Assert.True(knight.invise);
        // Lives stay at 15 through 3.9 s of fighting, and invise ends between 3.9 and 4.1 s.
        Do("wait 3.9");
        Assert.Equal(15, knight.lifes);
        Do("wait 0.2");
        Assert.False(knight.invise);
    }

    [Fact]
    public void GameOver_ShowsRestartAndReplaysTheSave()
    {
        ContinueAt(6);
        Do("wait 6.5");
        Assert.True(Get<HeroKnightBehavior>().game_over);
        // r does nothing before showButtons has opened RestartButtons and hidden MobileGUI. After
        // that, r loads Scene_enter_restart, which returns to scene_6 within 0.1 s.
        Do("key r", "wait 0.1");
        Assert.Equal("scene_6", Engine.ActiveScene);
        Do("click RestartGame.showButtons");
        Assert.True(Obj("RestartButtons").activeSelf);
        Assert.False(Obj("MobileGUI").activeSelf);
        Do("key r");
        Assert.Equal("Scene_enter_restart", Engine.ActiveScene);
        Do("wait 0.1");
        Assert.Equal("scene_6", Engine.ActiveScene);

        Do("wait 1", "click RestartGame.quitToMain", "wait 0.1");
        Assert.Equal("scene_enter_double", Engine.ActiveScene);

        ContinueAt(3, 0, 3, false, 50);
        // Continuing after death from stage 3 sets knightSp to 0, steps back to stageNum 2 and
        // dungeonLvl 4, and loads scene_2 within 2 s.
        Do("wait 1.2", "click StartGame.ContinueAfterDeath", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("knightSp"));
        Assert.Equal(2, PlayerPrefs.GetInt("stageNum"));
        Assert.Equal(4, PlayerPrefs.GetInt("dungeonLvl"));
        Do("wait 2");
        Assert.Equal("scene_2", Engine.ActiveScene);
    }

    [Fact]
    public void BackToMain_SavesTheStageAndFadesToTheTitle()
    {
        ContinueAt(4);
        // Setting stageNum to 1 first means that reading 4 afterwards proves backToMain wrote the
        // current stage.
        PlayerPrefs.SetInt("stageNum", 1);
        Do("wait 1.2", "click SkillButtonBehavior.backToMain");
        Assert.Equal(4, PlayerPrefs.GetInt("stageNum"));
        Do("wait 1.1");
        Assert.Equal("scene_enter_double", Engine.ActiveScene);
    }

    [Fact]
    public void Tutorial_WalksThroughItsTabsOnTheFirstPlay()
    {
        Start("scene_enter");
        Do("wait 1.2", "click StartGame.StartNewGame", "wait 1.1");
        Assert.Equal("scene_1", Engine.ActiveScene);
        TutorialBehavior tutorial = Get<TutorialBehavior>();
        // On a first play the spawner stays off, and the greeting tab opens between 1.8 and 2.1 s
        // after the scene loads.
        Assert.False(tutorial.spawner.activeSelf);
        Do("wait 1.8");
        Assert.False(tutorial.tabGreetings.activeSelf);
        Do("wait 0.3");
        Assert.True(tutorial.tabGreetings.activeSelf);
        // The tell-about clicks move one tab at a time, ending on tabAboutMobs with the greeting
        // hidden.
        Do("click TutorialBehavior.tellAboutHero", "click TutorialBehavior.tellAboutParty", "click TutorialBehavior.tellAboutGold", "click TutorialBehavior.tellAboutMobs");
        Assert.True(tutorial.tabAboutMobs.activeSelf);
        Assert.False(tutorial.tabGreetings.activeSelf);
        // The dummy summoned by spawnFirstMob is beaten within 4 s, which turns the spawner off
        // again and opens the chest tab.
        Do("click TutorialBehavior.spawnFirstMob", "wait 4");
        Assert.False(tutorial.dummyDrops.activeSelf);
        Assert.False(tutorial.spawner.activeSelf);
        Assert.True(tutorial.tabAboutChests.activeSelf);
        Do("click TutorialBehavior.spawnChest", "wait 0.1");
        Assert.True(Get<HeroKnightBehavior>().is_chest);
        int coins = Vars.current_coins;
        Do("click ChestButtonMechanics.OpenChest");
        Assert.False(tutorial.dummyChest.activeSelf);
        Assert.True(Vars.current_coins > coins - 1000000);
        Do("wait 2.1");
        Assert.True(tutorial.tabGainMoreGold.activeSelf);
        Do("click TutorialBehavior.tellAboutButtons");
        Assert.True(tutorial.pointer.activeSelf);
        // The pointer shown by tellAboutButtons goes away once the sword upgrade is bought.
        Do("click SkillButtonBehavior.swordLvlUp");
        Assert.True(tutorial.tabAboutLvlButton.activeSelf);
        Assert.False(tutorial.pointer.activeSelf);
        Do("click TutorialBehavior.spawnFirstMob", "wait 4");
        Assert.True(tutorial.tabAboutSword.activeSelf);
        Do("click TutorialBehavior.letMePlay");
        Assert.True(tutorial.tabLastWords.activeSelf);
        // notFirstTime writes firstTime 0 and marker 1 and switches the spawner back on.
        Do("click TutorialBehavior.notFirstTime");
        Assert.False(Vars.firstTime);
        Assert.Equal(0, PlayerPrefs.GetInt("firstTime"));
        Assert.Equal(1, PlayerPrefs.GetInt("marker"));
        Assert.True(tutorial.spawner.activeSelf);

        Do("wait 0.1");
        // maxMobsPerStage 0 ends the stage within 8 s: stageNum becomes 2 and tabAboutCost opens.
        // The scene waits for proceedToNextLvl, which saves slot_machine and the next
        // currentStage.
        Get<EnemySpawner>().maxMobsPerStage = 0;
        Do("wait 8");
        Assert.Equal(2, PlayerPrefs.GetInt("stageNum"));
        Assert.True(tutorial.tabAboutCost.activeSelf);
        Assert.Equal("scene_1", Engine.ActiveScene);
        Do("click TutorialBehavior.proceedToNextLvl");
        Assert.Equal(1, PlayerPrefs.GetInt("slot_machine"));
        Assert.Equal("scene_2", PlayerPrefs.GetString("currentStage"));
        Do("wait 1.1");
        Assert.Equal("scene_2", Engine.ActiveScene);

        ContinueAt(6);
        // An empty nextSceneName only logs the "Please fill" message and keeps the current scene.
        Get<LevelDetails>().nextSceneName = "";
        Do("wait 1.2", "click TutorialBehavior.proceedToNextLvl", "wait 2");
        Assert.Contains("Please fill nextSceneName value", output.ToString());
        Assert.Equal("scene_6", Engine.ActiveScene);
    }

    [Fact]
    public void RewardedAd_PausesThePlayAndPaysWhenFinished()
    {
        ContinueAt(1, 500);
        Do("wait 0.1");
        Assert.True(Obj("AdButton").activeSelf);
        // A finished ad stops time (timeScale 0) and the music within 0.5 s. By 1.1 s both are
        // back, Vars.ads is cleared and the 1000 reward is paid.
        Do("click unityAds.ShowRewardedAd", "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Vars.backgroundMusic.isPlaying);
        Do("wait 0.6");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Vars.ads);
        Assert.True(Vars.backgroundMusic.isPlaying);
        Assert.Equal(1500, Vars.current_coins);
        // Each ad step sets the outcome of the ad that follows. Neither a skipped nor a failed ad
        // pays, and both leave time and music running once they are over.
        Do("ad skipped", "click unityAds.ShowRewardedAd", "wait 1.1", "ad failed", "click unityAds.ShowRewardedAd", "wait 1.1");
        Assert.Equal(1500, Vars.current_coins);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Vars.backgroundMusic.isPlaying);
        // From 99999500 the 1000 reward would reach 100000500, but coins stop at 99999999.
        Vars.current_coins = 99999500;
        Do("click unityAds.ShowRewardedAd", "wait 1.1");
        Assert.Equal(99999999, Vars.current_coins);

        // The standalone ad on the title pauses the same way, and at the cap its reward changes
        // nothing.
        Do("click StartGame.proceedToMain", "wait 0.1", "click unityStandaloneAds.ShowRewardedAd", "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        Do("wait 0.6");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(99999999, Vars.current_coins);
    }

    [Fact]
    public void Sound_PlaysEachClipAndFollowsTheOptions()
    {
        ContinueAt(1, 1000, 3, false, 9999);
        Do("wait 0.1", "click SkillButtonBehavior.knightLvlUp");
        // Each action leaves its clip on a shared source: upgrade, then swordSound on the effects
        // source, then coinsfx on miscEffects after the kill.
        Assert.Equal("upgrade", Vars.backgroundEffects.clip.name);
        Assert.True(Vars.backgroundEffects.isPlaying);
        Do("click SkillButtonBehavior.bashSkill");
        Assert.Equal("swordSound", Vars.backgroundEffects.clip.name);
        Do("wait 3");
        Assert.Equal("coinsfx", Vars.miscEffects.clip.name);
        Assert.True(Vars.miscEffects.isPlaying);

        // With sound off the music fades out, sitting between 0.35 and 0.45 at 1.5 s and reaching
        // 0 by 2.6 s.
        Do("click StartGame.proceedToMain", "wait 1.2", "click StartGame.ShowOptions", "click OptionsBehavior.ToggleSound", "click OptionsBehavior.ToggleFx", "wait 1.5");
        Assert.InRange(Vars.backgroundMusic.volume, 0.35f, 0.45f);
        Do("wait 1.1");
        Assert.Equal(0, Vars.backgroundMusic.volume);
        Do("click StartGame.ContinueGame", "wait 1.2");
        Vars.backgroundEffects.Stop();
        // With fx off, a level-up still raises knightLvl to 5 but plays nothing.
        Do("click SkillButtonBehavior.knightLvlUp");
        Assert.Equal(5, Vars.knightLvl);
        Assert.False(Vars.backgroundEffects.isPlaying);
        Do("key escape");
        // Escape must reach Application.Quit, which in the stub only sets QuitRequested.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Prizes_SpinChargesAndRestoresHeal()
    {
        ContinueAt(1, 1000, 3, true);
        // spinSlots charges its argument and saves the result: 1000 - 300 = 700. A 701 spin is
        // more than the 700 left, so nothing is charged.
        Do("wait 0.1", "click HeroVariables.spinSlots 300");
        Assert.Equal(700, Vars.current_coins);
        Assert.Equal(700, PlayerPrefs.GetInt("currentCoins"));
        Do("click HeroVariables.spinSlots 701");
        Assert.Equal(700, Vars.current_coins);

        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        // Each hero killed with 99 damage returns through its prize restores with 15 lives and
        // full sp. The sp values are saved under knightSp, archerSp and mageSp, and no coins are
        // spent.
        knight.dealDamage(99);
        Assert.True(knight.death);
        Do("click HeroKnightBehavior.restoreHeroByPrise", "click HeroKnightBehavior.restoreSpByPrise");
        Assert.False(knight.death);
        Assert.Equal(15, knight.lifes);
        Assert.Equal(knight.maxSp, knight.sp);
        Assert.True(knight.healEffect.activeSelf);
        HeroArcherBehavior archer = Get<HeroArcherBehavior>();
        archer.dealDamage(99);
        Do("click HeroArcherBehavior.restoreHeroByPrise", "click HeroArcherBehavior.restoreSpByPrise");
        Assert.False(archer.death);
        Assert.Equal(archer.maxSp, archer.sp);
        HeroMageBehavior mage = Get<HeroMageBehavior>();
        mage.dealDamage(99);
        Do("click HeroMageBehavior.restoreHeroByPrise", "click HeroMageBehavior.restoreSpByPrise");
        Assert.False(mage.death);
        Assert.Equal(15, mage.lifes);
        Assert.Equal(mage.maxSp, mage.sp);
        Assert.Equal(new[] { knight.maxSp, archer.maxSp, mage.maxSp }, new[] { "knightSp", "archerSp", "mageSp" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(700, Vars.current_coins);

        SpecialScreenEffects effects = Get<SpecialScreenEffects>();
        Material fade = effects.fade.GetComponent<Renderer>().material;
        Do("click SpecialScreenEffects.fadeIn", "wait 0.3");
        // fadeIn brings alpha to 0.6, compared to three decimals, 0.3 s in, and back to 0 three
        // seconds later.
        Assert.Equal(0.6f, fade.color.a, 3);
        Do("wait 3");
        Assert.Equal(0, fade.color.a);
        string[] starts = { "startHealScreen", "startSpScreen", "startRevealScreen", "startXfiveScreen", "startJackpotScreen" };
        GameObject[] banners = { effects.effectHeal, effects.effectSp, effects.effectReveal, effects.effectXFive, effects.effectJackpot };
        // Each screen effect shows its banner between 0.2 and 0.4 s, hides it by 2.9 s and leaves
        // the fade clear by 3.3 s.
        for (int i = 0; i < starts.Length; i++)
        {
            Do("click SpecialScreenEffects." + starts[i], "wait 0.2");
            Assert.False(banners[i].activeSelf);
            Do("wait 0.2");
            Assert.True(banners[i].activeSelf);
            Do("wait 2.5");
            Assert.False(banners[i].activeSelf);
            Do("wait 0.4");
            Assert.Equal(0, fade.color.a);
        }
    }

    [Fact]
    public void Scenery_MovesScrollsAndBobs()
    {
        Start("scene_splash");
        Transform logo = Obj("Logo").transform;
        Do("wait 0.5");
        float y = logo.position.y;
        Do("wait 0.5");
        Assert.NotEqual(y, logo.position.y);
        // The splash logo moves between 0.5 and 1 s and stays within 1.7 of y 40.
        Assert.InRange(logo.position.y, 40 - 1.7f, 40 + 1.7f);

        Start("scene_intro");
        Do("wait 5", "key space", "wait 0.1");
        Transform arrow = Get<IntroDialog>().arrow.transform;
        y = arrow.position.y;
        Do("wait 0.3");
        // Once the intro arrow is up, it keeps moving, shifting within 0.3 s.
        Assert.NotEqual(y, arrow.position.y);

        Start("scene_enter");
        Material starfield = Obj("Background").GetComponent<Renderer>().material;
        Do("wait 1");
        // The title starfield offset reaches 0.1 after 1 s, compared to two decimals. Landscape
        // starts at y -100 and reaches the origin by 2.6 s, and Patrol reaches x 100 by 4.1 s.
        Assert.Equal(0.1f, starfield.GetTextureOffset("_MainTex").x, 2);
        Assert.Equal(-100, Obj("Landscape").transform.position.y, 0);
        Do("wait 1.6");
        Assert.Equal(new Vector3(0, 0, 0), Obj("Landscape").transform.position);
        Do("wait 1.5");
        Assert.Equal(new Vector3(100, 0, 0), Obj("Patrol").transform.position);
        Assert.Equal("0", Text("totalCoins"));
        Assert.Equal(5, Obj("Main Camera").GetComponent<Camera>().orthographicSize);
        // SetCameraSize takes the new orthographic size as its argument, here from 5 to 8.
        Do("click CameraSize.SetCameraSize 8", "wait 0.1");
        Assert.Equal(8, Obj("Main Camera").GetComponent<Camera>().orthographicSize);

        Do("click StartGame.StartNewGame", "wait 1.1");
        Assert.Equal("scene_1", Engine.ActiveScene);
        // Obj's result passes through Object's bool conversion, so the check fails for a missing
        // or destroyed Persistent object.
        Assert.True(Obj("Persistent"));
        Material ground = Obj("StageBackground").GetComponent<Renderer>().material;
        Do("wait 1");
        float offset = ground.GetTextureOffset("_MainTex").x;
        Assert.True(offset > 0);
        Assert.Equal(new Vector3(0, -100, 0), Obj("Tab").transform.position);
        Do("click TutorialBehavior.spawnFirstMob", "wait 0.1");
        // This offset is read after the mob appears, so its being equal 1.1 s later shows the
        // ground stops scrolling during the fight.
        offset = ground.GetTextureOffset("_MainTex").x;
        GameObject dummy = Get<TutorialBehavior>().dummyDrops;
        Assert.Equal("dummy drops_2", dummy.GetComponent<SpriteRenderer>().sprite.name);
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        Do("wait 0.7");
        Assert.True(knight.ownSlashEffect.activeSelf);
        Do("wait 0.4");
        Assert.False(knight.ownSlashEffect.activeSelf);
        Assert.Equal(offset, ground.GetTextureOffset("_MainTex").x);
        int most = 0;
        // Sampling every 0.1 s for 4 s catches the short-lived CoinExplosion objects. By the end
        // none remain, and neither does any coin_ object.
        for (int i = 0; i < 40; i++)
        {
            Do("wait 0.1");
            most = System.Math.Max(most, Engine.Objects.Count(o => o.name == "CoinExplosion"));
        }
        Assert.True(most > 0);
        Assert.Equal(0, Engine.Objects.Count(o => o.name == "CoinExplosion"));
        Assert.Equal(0, Engine.Objects.Count(o => o.name.StartsWith("coin_")));
    }
}
