/*
 * Base for the game tests, which act through a player's entry points: Start loads a scene with
 * console output captured and a fixed random seed, Do feeds command lines to Commands in order,
 * and the static helpers find objects in Engine.Objects. ContinueAt writes a full save into
 * PlayerPrefs and then presses continue.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as a player would: the example's scene table and typed commands.
public abstract class Play
{
    protected StringWriter output = new StringWriter();

    protected void Start(string scene)
    {
        // Reseeding with 1 on every Start makes runs with the same commands get the same random
        // rolls.
        Console.SetOut(output);
        UnityEngine.Random.InitState(1);
        Commands.Start(scene);
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Execute(line);
    }

    protected static GameObject Obj(string name)
    {
        // Picks the last match in Engine.Objects order and throws if there is none.
        return Engine.Objects.Last(o => o.name == name);
    }

    protected static T Get<T>() where T : Component
    {
        // First(c => c) uses Unity's bool conversion, so objects without a T are skipped; inactive
        // objects are ignored, and no match throws.
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).First(c => c);
    }

    protected static string Text(string name)
    {
        return Obj(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static HeroVariables Vars
    {
        get { return Get<HeroVariables>(); }
    }

    // A saved game that has played its tutorial, continued from the title into its stage.
    protected void ContinueAt(int stage, int coins = 0, int knightLvl = 3, bool party = false, int sp = 0)
    {
        Start("scene_enter");
        PlayerPrefs.SetInt("marker", 1);
        PlayerPrefs.SetInt("archerActive", party ? 1 : 0);
        PlayerPrefs.SetInt("mageActive", party ? 1 : 0);
        PlayerPrefs.SetInt("knightSp", sp);
        PlayerPrefs.SetInt("archerSp", sp);
        PlayerPrefs.SetInt("mageSp", sp);
        PlayerPrefs.SetInt("knightLvl", knightLvl);
        PlayerPrefs.SetInt("archerLvl", 3);
        PlayerPrefs.SetInt("mageLvl", 3);
        PlayerPrefs.SetInt("swordLvl", 1);
        PlayerPrefs.SetInt("bowLvl", 1);
        PlayerPrefs.SetInt("staffLvl", 1);
        PlayerPrefs.SetInt("currentCoins", coins);
        PlayerPrefs.SetInt("stageNum", stage);
        // dungeonLvl follows the stage: stage 1 gives 1, stage 2 gives 4.
        PlayerPrefs.SetInt("dungeonLvl", 3 * stage - 2);
        PlayerPrefs.SetString("currentStage", "scene_" + stage);
        Do("click StartGame.ContinueGame", "wait 0.04");
        Assert.Equal("scene_" + stage, Engine.ActiveScene);
    }
}
