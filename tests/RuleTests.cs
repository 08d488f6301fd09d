/*
 * Checks the rules the game's numbers and saves follow. Each test seeds a save through ContinueAt
 * or PlayerPrefs, changes HeroVariables or component fields, and then waits briefly so the
 * components recompute before the values are read. Expected values are fixed table rows, so a
 * change to any formula shows up as a mismatched row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: the save, the numbers, the spawner and the shop's refusals.
public class RuleTests : Play
{
    [Fact]
    public void Save_ContinueFollowsTheMarker()
    {
        Start("scene_enter");
        Do("click StartGame.ContinueGame");
        Assert.Equal(0, PlayerPrefs.GetInt("marker"));
        Assert.Equal(100100100, Vars.current_coins);
        Assert.Equal("scene_1", PlayerPrefs.GetString("currentStage"));

        // An explicit marker of 0 discards the stored level and coins and starts a first-time save
        // at level 3 with no coins.
        Start("scene_enter");
        PlayerPrefs.SetInt("marker", 0);
        PlayerPrefs.SetInt("knightLvl", 9);
        PlayerPrefs.SetInt("currentCoins", 777);
        Do("click StartGame.ContinueGame");
        Assert.Equal(1, PlayerPrefs.GetInt("marker"));
        Assert.Equal(3, Vars.knightLvl);
        Assert.Equal(0, Vars.current_coins);
        Assert.True(Vars.firstTime);

        // With marker 1, every stored value is kept.
        Start("scene_enter");
        PlayerPrefs.SetInt("marker", 1);
        PlayerPrefs.SetInt("knightLvl", 9);
        PlayerPrefs.SetInt("mageActive", 1);
        PlayerPrefs.SetInt("currentCoins", 777);
        PlayerPrefs.SetInt("dungeonLvl", 12);
        PlayerPrefs.SetInt("firstTime", 0);
        PlayerPrefs.SetString("currentStage", "scene_4");
        Do("wait 1.2");
        // Clearing the panel after the wait keeps the game in scene_enter, so the level the fade
        // would load can be read from nextLevelName.
        Get<Fading>().panel = null;
        Do("click StartGame.ContinueGame", "wait 1.2");
        Assert.Equal(new[] { 9, 777, 12 }, new[] { Vars.knightLvl, Vars.current_coins, Vars.dungeonLvl });
        Assert.True(Vars.mageActive);
        Assert.False(Vars.firstTime);
        Assert.Equal("scene_4", Get<Fading>().nextLevelName);
        Assert.Equal("scene_enter", Engine.ActiveScene);
    }

    [Fact]
    public void Save_ContinueAfterDeathReplaysStageOne()
    {
        // The knight is saved with 40 sp, which the asserts below expect to be cleared.
        ContinueAt(1, 0, 3, false, 40);
        Do("wait 1.2", "click StartGame.ContinueAfterDeath");
        Assert.Equal(0, PlayerPrefs.GetInt("knightSp"));
        Assert.Equal(1, PlayerPrefs.GetInt("stageNum"));
        // 1 is the dungeon level ContinueAt gives stage 1, so the run restarts from the very
        // beginning.
        Assert.Equal(1, PlayerPrefs.GetInt("dungeonLvl"));
        Assert.Equal("scene_1", Get<Fading>().nextLevelName);
    }

    [Fact]
    public void Numbers_KnightStatsFollowTheLevelBands()
    {
        ContinueAt(1);
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        int[][] expected =
        {
            // level, damage, maxLifes, maxSp
            new[] { 3, 3, 15, 21 },
            new[] { 12, 75, 105, 189 },
            new[] { 600, 9999, 5985, 29925 },
        };
        foreach (int[] row in expected)
        {
            Vars.knightLvl = row[0];
            // The wait gives the knight time to recompute its stats from the new level.
            Do("wait 0.04");
            Assert.Equal(row.Skip(1), new[] { knight.damage, knight.maxLifes, knight.maxSp });
        }
        Vars.knightLvl = 3;
        Vars.swordLvl = 6;
        Do("wait 0.04");
        // Raising the sword from level 1 to level 6 at knight level 3 adds 27 damage, taking it
        // from 3 to 30.
        Assert.Equal(3 + 9 * 3, knight.damage);
    }

    [Fact]
    public void Numbers_ShopPricesAndReviveCost()
    {
        ContinueAt(1, 5000);
        SkillButtonBehavior shop = Get<SkillButtonBehavior>();
        int[][] prices =
        {
            // level, level-up price, revive price
            new[] { 3, 24, 30 },
            new[] { 12, 504, 210 },
            new[] { 45, 3480, 870 },
        };
        foreach (int[] row in prices)
        {
            Vars.knightLvl = row[0];
            Do("wait 0.04");
            Assert.Equal(row[1].ToString(), shop.knightLvlUpTxt.text);
            Assert.Equal(row[2].ToString(), shop.restoreCostTxt.text);
        }
        Vars.swordLvl = 3;
        Do("wait 0.04");
        Assert.Equal("40", shop.swordLvlUpTxt.text);
        Assert.Equal("3250", shop.archerHireTxt.text);
        // The last row left the knight at level 45, so reviving costs 870 of the 5000 coins.
        Do("click HeroVariables.restoreCost Knight");
        Assert.Equal(5000 - 870, Vars.current_coins);
    }

    [Fact]
    public void Numbers_RewardGivesSpByEachLiveHerosLevel()
    {
        ContinueAt(1, 0, 600, true);
        Do("wait 0.1");
        // These levels are set after the first wait, because ContinueAt saved 3 for both heroes.
        Vars.archerLvl = 70;
        Vars.mageLvl = 15;
        HeroKnightBehavior knight = Get<HeroKnightBehavior>();
        HeroArcherBehavior archer = Get<HeroArcherBehavior>();
        HeroMageBehavior mage = Get<HeroMageBehavior>();
        Do("wait 0.04");
        // Sp is zeroed after the recompute wait, so only the reward is counted.
        knight.sp = archer.sp = mage.sp = 0;
        Do("click HeroVariables.giveReward 5");
        // A reward of 5 gives sp by level: 44 at 600, 22 at 70 and 9 at 15. The coins rise by
        // exactly the reward.
        Assert.Equal(new[] { 44, 22, 9 }, new[] { knight.sp, archer.sp, mage.sp });
        Assert.Equal(5, Vars.current_coins);
        archer.dealDamage(9999);
        Do("wait 0.04", "click HeroVariables.giveReward 5");
        // The dead archer gets nothing from the second reward, while the knight and mage each gain
        // the same amount again.
        Assert.Equal(new[] { 88, 22, 18 }, new[] { knight.sp, archer.sp, mage.sp });
    }

    [Fact]
    public void Numbers_CoinDropsPayByBand()
    {
        ContinueAt(1);
        Do("wait 1.2");
        Random.InitState(5);
        // With the spawner off, no new enemies appear, so the only coin changes come from the
        // drops in this test.
        Get<EnemySpawner>().gameObject.SetActive(false);
        int[][] rewards = { new[] { 4, 3 }, new[] { 6, 18 }, new[] { 99, 390 } };
        foreach (int[] row in rewards)
        {
            int coins = Vars.current_coins;
            int flying = Engine.Objects.Count(o => o.name.StartsWith("coin_"));
            Do("click CoinBehavior.coinsDrop " + row[0]);
            Assert.Equal(coins + row[1], Vars.current_coins);
            // Each drop also adds more coin_ objects on screen.
            Assert.True(Engine.Objects.Count(o => o.name.StartsWith("coin_")) > flying);
        }
        for (int i = 0; i < 3; i++) Do("click CoinBehavior.coinsDrop 60");
        // With seed 5, three drops of 60 are expected to produce a double gold coin.
        Assert.Contains(Engine.Objects, o => o.name == "coin_gold_double");
    }

    [Fact]
    public void Numbers_DamageDigitsPickTheirSprites()
    {
        ContinueAt(1);
        DamageTextbar bar = Get<DamageTextbar>();
        string[][] expected =
        {
            new[] { "7", "digit_6", "digit_10", "digit_10", "digit_10" },
            new[] { "40", "digit_3", "digit_9", "digit_10", "digit_10" },
            new[] { "305", "digit_2", "digit_9", "digit_4", "digit_10" },
            new[] { "1000", "digit_0", "digit_9", "digit_9", "digit_9" },
        };
        foreach (string[] row in expected)
        {
            Do("click DamageTextbar.showDamage " + row[0]);
            GameObject[] digits = { bar.firstDigit, bar.secondDigit, bar.thirdDigit, bar.fourthDigit };
            Assert.Equal(row.Skip(1), digits.Select(d => d.GetComponent<SpriteRenderer>().sprite.name));
        }
    }

    [Fact]
    public void Spawner_FillsThePoolThenChestsLevelsAndBoss()
    {
        ContinueAt(2);
        EnemySpawner spawner = Get<EnemySpawner>();
        // At stage 2, the dungeon level is 4 from ContinueAt.
        Assert.Equal(new[] { 1, 44, 13 }, new[] { spawner.count, spawner.maxMobsPerStage, spawner.mobUpgrader });
        Do("click EnemySpawner.spawnNewEnemy", "click EnemySpawner.spawnNewEnemy");
        Assert.Equal(new[] { "BATTO", "GLINT", "FLYBY" }, spawner.objectPool.Select(o => o.name));
        // Each spawn lowers maxMobsPerStage by one, from 44 down to 42.
        Assert.Equal(42, spawner.maxMobsPerStage);
        Do("click EnemySpawner.spawnNewEnemy");
        // The third spawn leaves the pool at three objects but still counts against the stage
        // limit.
        Assert.Equal(3, spawner.objectPool.Count);
        Assert.Equal(41, spawner.maxMobsPerStage);
        spawner.count = 9;
        Do("click EnemySpawner.spawnNewEnemy");
        // At count 9, the spawn adds a chest instead of an enemy and leaves the limit unchanged.
        Assert.Single(spawner.chestPool);
        Assert.Equal(41, spawner.maxMobsPerStage);
        spawner.count = 13;
        Do("click EnemySpawner.spawnNewEnemy");
        // At count 13, the level goes up: count returns to 0, the dungeon goes from 4 to 5, and
        // mobUpgrader rises to 15.
        Assert.Equal(new[] { 0, 5, 9, 15 }, new[] { spawner.count, spawner.dungeonLvl, Vars.mobLvl, spawner.mobUpgrader });
        Assert.Equal("LVL: 5", Text("LVL"));
        spawner.maxMobsPerStage = 0;
        Do("click EnemySpawner.spawnNewEnemy", "click EnemySpawner.spawnNewEnemy");
        // Once the limit is exhausted, spawning adds the boss to the pool only once across two
        // calls.
        Assert.Single(spawner.objectPool, o => o.name == "BOSS WASP");
    }

    [Fact]
    public void Shop_TooFewCoinsChangeNothing()
    {
        ContinueAt(1, 3000);
        Do("wait 0.1");
        SkillButtonBehavior shop = Get<SkillButtonBehavior>();
        // 3000 coins is below the 3250 hire price seen in the price test, so the hire button shows
        // as disabled.
        Assert.True(shop.disabledArcherHireButton.activeSelf);
        Do("click SkillButtonBehavior.hireArcher", "click SkillButtonBehavior.hireMage");
        Assert.Equal(3000, Vars.current_coins);
        Assert.False(Vars.archerActive || Vars.mageActive);

        ContinueAt(1, 5, 3, true);
        Do("wait 0.1");
        shop = Get<SkillButtonBehavior>();
        Assert.True(shop.disabledKnightUpButton.activeSelf);
        Assert.True(shop.disabledStaffUpButton.activeSelf);
        foreach (string buy in new[] { "knightLvlUp", "swordLvlUp", "archerLvlUp", "bowLvlUp", "mageLvlUp", "staffLvlUp" })
            Do("click SkillButtonBehavior." + buy);
        Assert.Equal(5, Vars.current_coins);
        // The refused purchases leave every saved level at the value ContinueAt wrote.
        Assert.Equal(new[] { 3, 1, 3, 1, 3, 1 }, new[] { "knightLvl", "swordLvl", "archerLvl", "bowLvl", "mageLvl", "staffLvl" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void Battle_AnUntouchableMageIsNeverHit()
    {
        ContinueAt(6, 0, 3, true);
        // Reseeding after loading makes the fight start from a known random state.
        Random.InitState(1);
        HeroMageBehavior mage = Get<HeroMageBehavior>();
        mage.invise = true;
        Do("wait 40");
        Assert.True(Get<HeroKnightBehavior>().death);
        // After 40 seconds the knight has died, but the mage still has 15 lives, so it took no
        // hits.
        Assert.Equal(15, mage.lifes);
    }
}
