/*
 * Holds the game's shared hero, coin and audio state in one object that survives scene loads, and
 * saves it to PlayerPrefs and loads it back. StartNewGame and ContinueGame write default keys,
 * read keys into the fields, or both. After that, the purchase and upgrade methods take coins from
 * current_coins and write the changed keys straight away. Update runs every frame: it counts the
 * shown coins up toward current_coins, copies each active hero's death flag from the scene object
 * found by name, and picks, swaps or fades the background track from the LevelDetails scene name
 * and the sound and ads flags. giveReward adds coins and gives level-based skill points to living
 * heroes found by name.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Many methods reach other scene objects with GameObject.Find by exact name (HeroKnight,
/// HeroArcher, HeroMage, TutorialTab, LevelDetails, HeroContainer) and call GetComponent on the
/// result, so renaming those objects changes what this class can reach.
/// </summary>
public class HeroVariables : MonoBehaviour
{

    public bool savedGame;
    public GameObject heroContainer;
    /// <summary>
    /// Set from the stored 0/1 flag by the load methods and by hireArcher; it gates the per-frame
    /// death lookup and the skill-point gain for the archer, and mageActive does the same for the
    /// mage.
    /// </summary>
    public bool archerActive;
    public bool mageActive;
    public bool knightDeath;
    public bool knightAbility;
    public bool archerAbility;
    public bool mageAbility;
    public int knightSp;
    public int archerSp;
    public int mageSp;

    public int mobLvl;

    /// <summary>
    /// coins is the shown counter and current_coins the real balance. Update adds 1 to coins per
    /// frame until it reaches current_coins, and purchases set coins to current_coins before taking
    /// the cost from both, so the display drops at once.
    /// </summary>
    public int coins;
    public int current_coins;
    public int dungeonLvl;

    public bool soundActive = true; // Se falso, desativa todos os sons
    public bool fxActive = true; // Se falso, desativa sfx
    /// <summary>
    /// Starts true and is not loaded from PlayerPrefs, unlike archerActive and mageActive.
    /// </summary>
    public bool knightActive = true;

    public bool slot_machine;

    /// <summary>
    /// These two start true, so an archer or mage counts as dead until Update has found its object
    /// and copied that object's death flag.
    /// </summary>
    public bool archerDeath = true;
    public bool mageDeath = true;

    /// <summary>
    /// Hero levels start at 3, matching the defaults the load methods write. The level-up methods
    /// only add a level while it is 999 or less, so 1000 is the highest level reached.
    /// </summary>
    public int knightLvl = 3;
    public int archerLvl = 3;
    public int mageLvl = 3;

    public int swordLvl = 1;
    public int swordMaxLvl = 99;
    public int bowLvl = 1;
    public int bowMaxLvl = 99;
    public int staffLvl = 1;
    public int staffMaxLvl = 99;

    public bool firstTime = true;

    /// <summary>
    /// False until a play*Bg helper starts a track, and set back to false by stopMusic. Update uses
    /// it to choose between starting a track at full volume and swapping clips on the running
    /// source.
    /// </summary>
    public bool bgPlaying;
    public AudioSource backgroundMusic;
    public AudioSource backgroundEffects;
    public AudioSource miscEffects;
    public AudioClip swordSound;
    public AudioClip bowSound;
    public AudioClip staffSound;
    public AudioClip upgrade;
    public AudioClip coinsfx;
    public AudioClip button;

    /// <summary>
    /// While true, Update stops the music every frame; playMusic clears it.
    /// </summary>
    public bool ads;

    public AudioClip intro;
    public AudioClip sunny;
    public AudioClip night;
    public AudioClip rainy;
    public AudioClip cave;
    public AudioClip temple;

    private void Awake()
    {
        // NeverSleep keeps the device screen from dimming while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Keeps this object across scene loads, so the fields below carry hero and coin state from
        // one scene to the next.
        DontDestroyOnLoad(this);
    }

    public void playButtonSfx()
    {
        // Shares backgroundEffects with the upgrade and skill sounds, so a button press replaces
        // whichever of those is playing.
        this.backgroundEffects.clip = button;
        if (this.fxActive == true)
        {
            this.backgroundEffects.Play();
        }
    }

    /// <summary>
    /// Overwrites every save key with defaults, sets marker to 0, then reads the keys back into the
    /// fields. With marker at 0, the next ContinueGame writes the same defaults again and sets
    /// marker to 1 before it loads.
    /// </summary>
    public void StartNewGame()
    {
        this.playButtonSfx();
        Debug.Log("Data cleared");
        PlayerPrefs.SetInt("marker", 0);
        PlayerPrefs.SetInt("version", 1);
        PlayerPrefs.SetInt("archerActive", 0);
        PlayerPrefs.SetInt("mageActive", 0);
        PlayerPrefs.SetInt("knightLvl", 3);
        PlayerPrefs.SetInt("archerLvl", 3);
        PlayerPrefs.SetInt("mageLvl", 3);
        PlayerPrefs.SetInt("knightSp", 0);
        PlayerPrefs.SetInt("archerSp", 0);
        PlayerPrefs.SetInt("mageSp", 0);
        PlayerPrefs.SetInt("mobLvl", 4);
        PlayerPrefs.SetInt("currentCoins", 0);
        PlayerPrefs.SetInt("swordLvl", 1);
        PlayerPrefs.SetInt("bowLvl", 1);
        PlayerPrefs.SetInt("staffLvl", 1);
        PlayerPrefs.SetInt("firstTime", 1);
        PlayerPrefs.SetInt("slot_machine", 0);
        // currentStage, stageNum, version and the three Sp keys are written here but not read back
        // by this class.
        PlayerPrefs.SetString("currentStage", "scene_1");
        PlayerPrefs.SetInt("stageNum", 1);
        PlayerPrefs.SetInt("dungeonLvl", 1);

        this.knightLvl = PlayerPrefs.GetInt("knightLvl");
        this.swordLvl = PlayerPrefs.GetInt("swordLvl");
        // Only 0 and 1 are mapped, so any other stored value leaves the field as it was. The same
        // pattern holds for the other flag keys below.
        int isArcherActive = PlayerPrefs.GetInt("archerActive");
        if (isArcherActive == 0)
        {
            this.archerActive = false;
        }
        else if (isArcherActive == 1)
        {
            this.archerActive = true;
        }
        this.archerLvl = PlayerPrefs.GetInt("archerLvl");
        this.bowLvl = PlayerPrefs.GetInt("bowLvl");
        int isMageActive = PlayerPrefs.GetInt("mageActive");
        if (isMageActive == 0)
        {
            this.mageActive = false;
        }
        else if (isMageActive == 1)
        {
            this.mageActive = true;
        }
        this.mageLvl = PlayerPrefs.GetInt("mageLvl");
        this.staffLvl = PlayerPrefs.GetInt("staffLvl");
        // The balance in memory takes this constant, not the 0 just stored under currentCoins. The
        // key holds 0 until a purchase, a restore or a saved reward writes it. Setting coins to
        // the same value skips the count-up animation.
        this.current_coins = 100100100;
        this.coins = this.current_coins;
        this.mobLvl = PlayerPrefs.GetInt("mobLvl");
        this.dungeonLvl = PlayerPrefs.GetInt("dungeonLvl");
        int isFirstTime = PlayerPrefs.GetInt("firstTime");
        if (isFirstTime == 0)
        {
            this.firstTime = false;
        }
        else if (isFirstTime == 1)
        {
            this.firstTime = true;
        }
        int isSlotMachine = PlayerPrefs.GetInt("slot_machine");
        if (isSlotMachine == 0)
        {
            this.slot_machine = false;
        }
        else if (isSlotMachine == 1)
        {
            this.slot_machine = true;
        }
    }

    /// <summary>
    /// Branches on the marker key: missing, 0 or 1. A missing key writes defaults with marker 0. A
    /// 0 writes the defaults again with marker 1 and loads them. A 1 loads the stored values as
    /// they are. Any other marker value loads nothing.
    /// </summary>
    public void ContinueGame()
    {
        this.playButtonSfx();
        if (PlayerPrefs.HasKey("marker"))
        {
            int marker = PlayerPrefs.GetInt("marker");
            if (marker == 0)
            {
                // Marker becomes 1 here, so later calls take the load-only branch and keep
                // progress.
                PlayerPrefs.SetInt("marker", 1);
                PlayerPrefs.SetInt("version", 1);
                PlayerPrefs.SetInt("archerActive", 0);
                PlayerPrefs.SetInt("mageActive", 0);
                PlayerPrefs.SetInt("knightLvl", 3);
                PlayerPrefs.SetInt("archerLvl", 3);
                PlayerPrefs.SetInt("mageLvl", 3);
                PlayerPrefs.SetInt("knightSp", 0);
                PlayerPrefs.SetInt("archerSp", 0);
                PlayerPrefs.SetInt("mageSp", 0);
                PlayerPrefs.SetInt("mobLvl", 4);
                PlayerPrefs.SetInt("currentCoins", 0);
                PlayerPrefs.SetInt("swordLvl", 1);
                PlayerPrefs.SetInt("bowLvl", 1);
                PlayerPrefs.SetInt("staffLvl", 1);
                PlayerPrefs.SetInt("firstTime", 1);
                PlayerPrefs.SetInt("slot_machine", 0);
                PlayerPrefs.SetString("currentStage", "scene_1");
                PlayerPrefs.SetInt("stageNum", 1);
                PlayerPrefs.SetInt("dungeonLvl", 1);

                this.knightLvl = PlayerPrefs.GetInt("knightLvl");
                this.swordLvl = PlayerPrefs.GetInt("swordLvl");
                int isArcherActive = PlayerPrefs.GetInt("archerActive");
                if ( isArcherActive == 0)
                {
                    this.archerActive = false;
                }
                else if (isArcherActive == 1)
                {
                    this.archerActive = true;
                }
                this.archerLvl = PlayerPrefs.GetInt("archerLvl");
                this.bowLvl = PlayerPrefs.GetInt("bowLvl");
                int isMageActive = PlayerPrefs.GetInt("mageActive");
                if (isMageActive == 0)
                {
                    this.mageActive = false;
                }
                else if (isMageActive == 1)
                {
                    this.mageActive = true;
                }
                this.mageLvl = PlayerPrefs.GetInt("mageLvl");
                this.staffLvl = PlayerPrefs.GetInt("staffLvl");
                
                // Here the balance comes from the key, which was just set back to 0.
                this.current_coins = PlayerPrefs.GetInt("currentCoins");
                this.coins = this.current_coins;
                this.mobLvl = PlayerPrefs.GetInt("mobLvl");
                this.dungeonLvl = PlayerPrefs.GetInt("dungeonLvl");
                int isFirstTime = PlayerPrefs.GetInt("firstTime");
                if (isFirstTime == 0)
                {
                    this.firstTime = false;
                }
                else if (isFirstTime == 1)
                {
                    this.firstTime = true;
                }
                int isSlotMachine = PlayerPrefs.GetInt("slot_machine");
                if (isSlotMachine == 0)
                {
                    this.slot_machine = false;
                }
                else if (isSlotMachine == 1)
                {
                    this.slot_machine = true;
                }
            }
            else if (marker == 1)
            {

                // Load-only path: reads the saved values without writing any, so upgrades saved
                // since the last reset come back.
                this.knightLvl = PlayerPrefs.GetInt("knightLvl");
                this.swordLvl = PlayerPrefs.GetInt("swordLvl");
                int isArcherActive = PlayerPrefs.GetInt("archerActive");
                if (isArcherActive == 0)
                {
                    this.archerActive = false;
                }
                else if (isArcherActive == 1)
                {
                    this.archerActive = true;
                }
                this.archerLvl = PlayerPrefs.GetInt("archerLvl");
                this.bowLvl = PlayerPrefs.GetInt("bowLvl");
                int isMageActive = PlayerPrefs.GetInt("mageActive");
                if (isMageActive == 0)
                {
                    this.mageActive = false;
                }
                else if (isMageActive == 1)
                {
                    this.mageActive = true;
                }
                this.mageLvl = PlayerPrefs.GetInt("mageLvl");
                this.staffLvl = PlayerPrefs.GetInt("staffLvl");

                this.dungeonLvl = PlayerPrefs.GetInt("dungeonLvl");

                // Setting coins to the loaded balance starts the display at the saved total, so it
                // does not count up from whatever value it held before.
                this.current_coins = PlayerPrefs.GetInt("currentCoins");
                this.coins = this.current_coins;
                this.mobLvl = PlayerPrefs.GetInt("mobLvl");
                int isFirstTime = PlayerPrefs.GetInt("firstTime");
                if (isFirstTime == 0)
                {
                    this.firstTime = false;
                }
                else if (isFirstTime == 1)
                {
                    this.firstTime = true;
                }
                int isSlotMachine = PlayerPrefs.GetInt("slot_machine");
                if (isSlotMachine == 0)
                {
                    this.slot_machine = false;
                }
                else if (isSlotMachine == 1)
                {
                    this.slot_machine = true;
                }
            }
        }
        else
        {
            // No marker key yet: writes the defaults with marker 0, as StartNewGame does, so the
            // next ContinueGame resets once more and moves marker to 1.
            PlayerPrefs.SetInt("marker", 0);
            PlayerPrefs.SetInt("version", 1);
            PlayerPrefs.SetInt("archerActive", 0);
            PlayerPrefs.SetInt("mageActive", 0);
            PlayerPrefs.SetInt("knightLvl", 3);
            PlayerPrefs.SetInt("archerLvl", 3);
            PlayerPrefs.SetInt("mageLvl", 3);
            PlayerPrefs.SetInt("knightSp", 0);
            PlayerPrefs.SetInt("archerSp", 0);
            PlayerPrefs.SetInt("mageSp", 0);
            PlayerPrefs.SetInt("mobLvl", 4);
            PlayerPrefs.SetInt("currentCoins", 0);
            PlayerPrefs.SetInt("swordLvl", 1);
            PlayerPrefs.SetInt("bowLvl", 1);
            PlayerPrefs.SetInt("staffLvl", 1);
            PlayerPrefs.SetInt("firstTime", 1);
            PlayerPrefs.SetInt("slot_machine", 0);
            PlayerPrefs.SetString("currentStage", "scene_1");
            PlayerPrefs.SetInt("stageNum", 1);
            PlayerPrefs.SetInt("dungeonLvl", 1);

            this.knightLvl = PlayerPrefs.GetInt("knightLvl");
            this.swordLvl = PlayerPrefs.GetInt("swordLvl");
            int isArcherActive = PlayerPrefs.GetInt("archerActive");
            if (isArcherActive == 0)
            {
                this.archerActive = false;
            }
            else if (isArcherActive == 1)
            {
                this.archerActive = true;
            }
            this.archerLvl = PlayerPrefs.GetInt("archerLvl");
            this.bowLvl = PlayerPrefs.GetInt("bowLvl");
            int isMageActive = PlayerPrefs.GetInt("mageActive");
            if (isMageActive == 0)
            {
                this.mageActive = false;
            }
            else if (isMageActive == 1)
            {
                this.mageActive = true;
            }
            this.mageLvl = PlayerPrefs.GetInt("mageLvl");
            this.staffLvl = PlayerPrefs.GetInt("staffLvl");


            // Same constant balance as StartNewGame, not the stored 0.
            this.current_coins = 100100100;
            this.coins = this.current_coins;
            this.mobLvl = PlayerPrefs.GetInt("mobLvl");
            this.dungeonLvl = PlayerPrefs.GetInt("dungeonLvl");
            int isFirstTime = PlayerPrefs.GetInt("firstTime");
            if (isFirstTime == 0)
            {
                this.firstTime = false;
            }
            else if (isFirstTime == 1)
            {
                this.firstTime = true;
            }
            int isSlotMachine = PlayerPrefs.GetInt("slot_machine");
            if (isSlotMachine == 0)
            {
                this.slot_machine = false;
            }
            else if (isSlotMachine == 1)
            {
                this.slot_machine = true;
            }

        }
    }



    /// <summary>
    /// Runs every frame. The order of steps matters for the volume, because the fade near the top
    /// and the fades inside the scene branch both act on the same frame.
    /// </summary>
    private void Update()
    {
        // Assign the Hero Container
        if (!heroContainer)
        {
            // The lookup repeats each frame while the field is null or the object was destroyed by
            // a scene change, and stops once a HeroContainer is found.
            heroContainer = GameObject.Find("HeroContainer");
        }
        // Background sound
        if(this.soundActive == false)
        {
            // Fades move the volume by 0.4 per second, so going from 1 to 0 takes about 2.5
            // seconds.
            this.bgFadeOut();
        }
        else
        {
            this.bgFadeIn();
        }
        // Coins animated counter
        if (this.coins < this.current_coins)
        {
            // One coin per frame: a 1000-coin reward takes 1000 frames, about 17 seconds at 60
            // frames per second.
            this.coins++;
        }
        // Hero Knight control
        if (this.knightActive == true)
        {
            // Looked up by name each frame; if the object is missing, the last copied death flag
            // is kept.
            GameObject heroKnightObj = GameObject.Find("HeroKnight");
            if (heroKnightObj)
            {
                this.knightDeath = heroKnightObj.GetComponent<HeroKnightBehavior>().death;
            }
        }
        // Hero Archer control
        if (this.archerActive == true)
        {
            GameObject heroArcherObj = GameObject.Find("HeroArcher");
            if (heroArcherObj)
            {
                this.archerDeath = heroArcherObj.GetComponent<HeroArcherBehavior>().death;
            }
        }
        // Hero Mage control
        if (this.mageActive == true)
        {
            GameObject heroMageObj = GameObject.Find("HeroMage");
            if (heroMageObj)
            {
                this.mageDeath = heroMageObj.GetComponent<HeroMageBehavior>().death;
            }
        }
        // Music is handled only when a LevelDetails object exists, sound is on and ads is false.
        // When ads is true, the else-if below stops the music even without LevelDetails.
        GameObject levelDetails = GameObject.Find("LevelDetails");
        if (levelDetails && this.soundActive && !this.ads)
        {
            string sceneName = levelDetails.GetComponent<LevelDetails>().currentSceneName;
            // First track after start or after stopMusic: the helper plays at volume 1 with no
            // fade and sets bgPlaying. Scene names not listed start nothing, and bgPlaying stays
            // false.
            if (!this.bgPlaying)
            {
                if(sceneName == "scene_enter_double" || sceneName == "scene_enter")
                {
                    this.playIntroBg();
                } else if (sceneName == "scene_1" || sceneName == "scene_2")
                {
                    this.playSunnyBg();
                } else if (sceneName == "scene_3")
                {
                    this.playNightBg();
                }
                else if (sceneName == "scene_4")
                {
                    this.playRainyBg();
                }
                else if (sceneName == "scene_5")
                {
                    this.playCaveBg();
                }
                else if (sceneName == "scene_6")
                {
                    this.playTempleBg();
                }
            }
            else
            {
                if (sceneName == "scene_enter_double" || sceneName == "scene_enter")
                {
                    // The fade-out and fade-in here cancel each other within the frame, so the
                    // intro volume follows only the fade-in done near the top of Update.
                    this.bgFadeOut();
                    // Comparing the clip means Stop and Play run only when the scene name maps to
                    // a different track; otherwise the current track keeps playing from where it
                    // is.
                    if (this.backgroundMusic.clip != this.intro)
                    {
                        this.backgroundMusic.Stop();
                        this.backgroundMusic.clip = this.intro;
                        this.backgroundMusic.Play();
                    }
                    this.bgFadeIn();
                }
                else if (sceneName == "scene_1" || sceneName == "scene_2")
                {
                    // Scenes other than the intro call bgFadeIn a second time this frame, so their
                    // volume rises at 0.8 per second while it is below 1.
                    if (this.backgroundMusic.clip != this.sunny)
                    {
                        this.backgroundMusic.Stop();
                        this.backgroundMusic.clip = this.sunny;
                        this.backgroundMusic.Play();
                    }
                    this.bgFadeIn();
                }
                else if (sceneName == "scene_3")
                {
                    if (this.backgroundMusic.clip != this.night)
                    {
                        this.backgroundMusic.Stop();
                        this.backgroundMusic.clip = this.night;
                        this.backgroundMusic.Play();
                    }
                    this.bgFadeIn();
                }
                else if (sceneName == "scene_4")
                {
                    if (this.backgroundMusic.clip != this.rainy)
                    {
                        this.backgroundMusic.Stop();
                        this.backgroundMusic.clip = this.rainy;
                        this.backgroundMusic.Play();
                    }
                    this.bgFadeIn();
                }
                else if (sceneName == "scene_5")
                {
                    if (this.backgroundMusic.clip != this.cave)
                    {
                        this.backgroundMusic.Stop();
                        this.backgroundMusic.clip = this.cave;
                        this.backgroundMusic.Play();
                    }
                    this.bgFadeIn();
                }
                else if (sceneName == "scene_6")
                {
                    if (this.backgroundMusic.clip != this.temple)
                    {
                        this.backgroundMusic.Stop();
                        this.backgroundMusic.clip = this.temple;
                        this.backgroundMusic.Play();
                    }
                    this.bgFadeIn();
                }
            }
        } else if (this.ads)
        {
            // Runs every frame while ads is true. When ads clears, the track comes back at full
            // volume without a fade.
            this.stopMusic();
        }
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Unity reports the Android back button as Escape, so pressing back quits the app from
            // any scene.
            Application.Quit();
        }
    }

    /// <summary>
    /// The step scales with Time.deltaTime: at 60 frames per second each call adds about 0.0067.
    /// Update calls it every frame, so the volume ramps up gradually and does not jump.
    /// </summary>
    public void bgFadeIn()
    {
        if(this.backgroundMusic.volume < 1)
        {
            this.backgroundMusic.volume += 0.4f * Time.deltaTime;
        }
    } 

    /// <summary>
    /// Mirror of bgFadeIn. Update calls it every frame while sound is off, so the track keeps
    /// playing and only its volume falls.
    /// </summary>
    public void bgFadeOut()
    {
        if (this.backgroundMusic.volume > 0)
        {
            this.backgroundMusic.volume -= 0.4f * Time.deltaTime;
        }

    }

    /// <summary>
    /// Adds reward to the balance and gives each active, living hero skill points based on its
    /// level. coins is set to current_coins first, so the Update counter then counts up from the
    /// old balance to the new one.
    /// </summary>
    public void giveReward(int reward)
    {
        this.miscEffects.clip = this.coinsfx;
        if (this.fxActive == true)
        {
            this.miscEffects.Play();
        }
        this.coins = this.current_coins;
        // Cap at 99999999: with 99999000 coins and a reward of 5000, the sum 100004000 is over the
        // cap, so the balance becomes 99999999.
        if ((this.coins + reward) > 99999999)
        {
            this.current_coins = 99999999;
        }
        else
        {
            this.current_coins += reward;
        }
        // The balance is saved only once firstTime is false. Before that, the reward stays in the
        // fields until another method writes currentCoins.
        if(!this.firstTime)
        {
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
        }
        int knightSpGain = 0;
        // Each pass overwrites knightSpGain, so only the last pass counts: knightSpGain =
        // 2*(knightLvl-10)-1 = 2*knightLvl-21. At level 9 or below the loop never runs and it
        // stays 0.
        for (int i = 0; i < this.knightLvl - 9; i++)
        {
            int prev = i - 1;
            int next = i;
            knightSpGain =  prev + next;
        }
        // Worked numbers. At level 3, knightSpGain is 0 and becomes 1. At level 15 it is 9. At
        // level 70 it is 119, then 11, then 22. At level 600 it is 1179, then 11, then 44. A value of
        // exactly 100 falls through unchanged.
        if (knightSpGain < 1)
        {
            knightSpGain = 1;
        }
        else if(knightSpGain > 100 && knightSpGain < 1000)
        {
            knightSpGain = knightSpGain / 10;
            knightSpGain = knightSpGain * 2;
        } else if(knightSpGain >= 1000)
        {
            knightSpGain = knightSpGain / 100;
            knightSpGain = knightSpGain * 4;
        }

        // knightDeath comes from Update's per-frame copy. HeroKnight must exist whenever the
        // knight is active and alive, because the result of Find is used directly.
        if (this.knightActive && !this.knightDeath)
        {
            GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().increaseSp(knightSpGain);
        }

        int archerSpGain = 0;
        // Same last-pass rule as the knight: archerSpGain = 2*archerLvl-21 when archerLvl is 10 or
        // more.
        for (int i = 0; i < this.archerLvl - 9; i++)
        {
            int prev = i - 1;
            int next = i;
            archerSpGain = prev + next;
        }
        // Worked numbers for the archer: level 60 gives 99, kept as it is; level 61 gives 101,
        // then 10, then 20; level 511 gives 1001, then 10, then 40.
        if (archerSpGain < 1)
        {
            archerSpGain = 1;
        }
        else if (archerSpGain > 100 && archerSpGain < 1000)
        {
            archerSpGain = archerSpGain / 10;
            archerSpGain = archerSpGain * 2;
        }
        else if (archerSpGain >= 1000)
        {
            archerSpGain = archerSpGain / 100;
            archerSpGain = archerSpGain * 4;
        }

        // archerDeath starts true, so the archer gets nothing here until Update has read its
        // object at least once.
        if (this.archerActive && !this.archerDeath)
        {
            GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().increaseSp(archerSpGain);
        }
        
        int mageSpGain = 0;
        // Same last-pass rule: mageSpGain = 2*mageLvl-21 when mageLvl is 10 or more.
        for (int i = 0; i < this.mageLvl - 9; i++)
        {
            int prev = i - 1;
            int next = i;
            mageSpGain = prev + next;
        }
        // At level 10 the loop runs once with i at 0 and gives -1, which becomes 1; level 11 gives
        // 1 directly.
        if (mageSpGain < 1)
        {
            mageSpGain = 1;
        } else if (mageSpGain > 100 && mageSpGain < 1000)
        {
            mageSpGain = mageSpGain / 10;
            mageSpGain = mageSpGain * 2;
        }
        else if (mageSpGain >= 1000)
        {
            mageSpGain = mageSpGain / 100;
            mageSpGain = mageSpGain * 4;
        }

        // Each hero's gain depends only on that hero's level; the weapon levels play no part here.
        if (this.mageActive && !this.mageDeath)
        {
            GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().increaseSp(mageSpGain);
        }
    }
    /// <summary>
    /// Fixed 1000-coin grant with the same cap as giveReward, so 99999500 becomes 99999999. It
    /// plays no sound and does not write currentCoins, so the grant is saved only when a later
    /// method writes that key.
    /// </summary>
    public void addReward()
    {
        this.coins = this.current_coins;
        if ((this.coins + 1000) > 99999999)
        {
            this.current_coins = 99999999;
        }
        else
        {
            this.current_coins += 1000;
        }
    }

    /// <summary>
    /// The cost is checked against current_coins. With 50 coins, a cost of 50 leaves 0 and the spin
    /// is paid; with a cost of 51, nothing changes. Unlike the upgrades, it plays no sound.
    /// </summary>
    public void spinSlots(int cost)
    {
        int finalCost = this.current_coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
        }
    }

    /// <summary>
    /// Checks the cost against coins, the animated counter, then charges the real balance and saves
    /// it. Each successful purchase also restores the knight through restoreKnightsLife, which
    /// needs HeroKnight in the scene.
    /// </summary>
    public void knightLvlUp(int cost)
    {
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            // 999 becomes 1000, the highest level this allows.
            if (this.knightLvl <= 999)
            {
                this.knightLvl++;
            }
            PlayerPrefs.SetInt("knightLvl", this.knightLvl);
            this.restoreKnightsLife();
            if(this.fxActive == true)
            {
                this.backgroundEffects.clip = this.upgrade;
                this.backgroundEffects.Play();
            }
        }
    }


    /// <summary>
    /// During the first run it also tells the tutorial, which needs a TutorialTab object in the
    /// scene while firstTime is true.
    /// </summary>
    public void swordLvlUp(int cost)
    {
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            this.swordLvl++;
            PlayerPrefs.SetInt("swordLvl", this.swordLvl);
            if (this.firstTime == true)
            {
                GameObject.Find("TutorialTab").GetComponent<TutorialBehavior>().swordUpforFirstTime();
            }
            if (this.fxActive == true)
            {
                this.backgroundEffects.clip = this.upgrade;
                this.backgroundEffects.Play();
            }
        }
    }


    /// <summary>
    /// Charges a fee based on the hero's level. Only the exact strings Knight, Archer and Mage
    /// match; any other name charges 0 but still saves and plays the sound. The loop's last pass
    /// sets tax = (2*level-3)*10, so level 3 costs 30 and level 10 costs 170.
    /// </summary>
    public void restoreCost(string name)
    {
        int tax = 0;
        if (name == "Knight")
        {
            for (int i = 0; i < this.knightLvl; i++)
            {
                int prev = i - 1;
                int next = i;
                tax = (prev + next) * 10;
            }
        }
        if (name == "Archer")
        {
            for (int i = 0; i < this.archerLvl; i++)
            {
                int prev = i - 1;
                int next = i;
                tax = (prev + next) * 10;
            }
        }
        if (name == "Mage")
        {
            for (int i = 0; i < this.mageLvl; i++)
            {
                int prev = i - 1;
                int next = i;
                tax = (prev + next) * 10;
            }
        }
        // coins is set to current_coins and both drop by tax, so the display changes at once.
        this.coins = this.current_coins;
        this.current_coins -= tax;
        this.coins -= tax;
        PlayerPrefs.SetInt("currentCoins", this.current_coins);
        if (this.fxActive == true)
        {
            this.backgroundEffects.clip = this.upgrade;
            this.backgroundEffects.Play();
        }
    }


    /// <summary>
    /// Needs a HeroKnight object in the scene, because the result of Find is used directly.
    /// </summary>
    public void restoreKnightsLife()
    {
        GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().restoreLife();
    }

    /// <summary>
    /// Charges and saves archerActive even when heroContainer is missing. The archer object is
    /// turned on through HeroContainerBehavior, and the sound plays only when the container was
    /// found.
    /// </summary>
    public void hireArcher(int cost)
    {
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            this.archerActive = true;
            PlayerPrefs.SetInt("archerActive", 1);
            if (heroContainer)
            {
                this.heroContainer.GetComponent<HeroContainerBehavior>().activateArcher();
                if (this.fxActive == true)
                {
                    this.backgroundEffects.clip = this.upgrade;
                    this.backgroundEffects.Play();
                }
            }
        }
    }

    /// <summary>
    /// Same flow as knightLvlUp: check against coins, charge, save, raise the level up to 1000,
    /// then restore the archer, which needs HeroArcher in the scene.
    /// </summary>
    public void archerLvlUp(int cost)
    {   
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            if (this.archerLvl <= 999)
            {
            this.archerLvl++;
            }
            PlayerPrefs.SetInt("archerLvl", this.archerLvl);
            this.restoreArchersLife();
            if (this.fxActive == true)
            {
                this.backgroundEffects.clip = this.upgrade;
                this.backgroundEffects.Play();
            }
        }
    }


    /// <summary>
    /// Same charge-and-save flow as swordLvlUp, without the tutorial step.
    /// </summary>
    public void bowLvlUp(int cost)
    {
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            this.bowLvl++;
            PlayerPrefs.SetInt("bowLvl", this.bowLvl);
            if (this.fxActive == true)
            {
                this.backgroundEffects.clip = this.upgrade;
                this.backgroundEffects.Play();
            }
        }
    }

    public void restoreArchersLife()
    {
        GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().restoreLife();
    }

    /// <summary>
    /// Mirror of hireArcher for the mage: the charge and flag are saved first, then
    /// HeroContainerBehavior turns on the mage if the container was found.
    /// </summary>
    public void hireMage(int cost)
    {
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            this.mageActive = true;
            PlayerPrefs.SetInt("mageActive", 1);
            if (heroContainer)
            {
                this.heroContainer.GetComponent<HeroContainerBehavior>().activateMage();
                if (this.fxActive == true)
                {
                    this.backgroundEffects.clip = this.upgrade;
                    this.backgroundEffects.Play();
                }
            }
        }
    }

    /// <summary>
    /// Same flow as knightLvlUp for the mage; restoreMagesLife needs HeroMage in the scene.
    /// </summary>
    public void mageLvlUp(int cost)
    {
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            if (this.mageLvl <= 999)
            {
                this.mageLvl++;
            }
            PlayerPrefs.SetInt("mageLvl", this.mageLvl);
            this.restoreMagesLife();
            if (this.fxActive == true)
            {
                this.backgroundEffects.clip = this.upgrade;
                this.backgroundEffects.Play();
            }
        }
    }


    /// <summary>
    /// Same charge-and-save flow as bowLvlUp, for the staff level.
    /// </summary>
    public void staffLvlUp(int cost)
    {
        int finalCost = this.coins - cost;
        if (finalCost >= 0)
        {
            this.coins = this.current_coins;
            this.current_coins -= cost;
            this.coins -= cost;
            PlayerPrefs.SetInt("currentCoins", this.current_coins);
            this.staffLvl++;
            PlayerPrefs.SetInt("staffLvl", this.staffLvl);
            if (this.fxActive == true)
            {
                this.backgroundEffects.clip = this.upgrade;
                this.backgroundEffects.Play();
            }
        }
    }

    public void restoreMagesLife()
    {
        GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().restoreLife();
    }

    /// <summary>
    /// The three skill sounds, the upgrade sound and the button sound share backgroundEffects, so
    /// starting one cuts off any of them still playing. The coin sound uses miscEffects and is not
    /// cut off.
    /// </summary>
    public void swordmanSkillSfx()
    {
        if (this.fxActive == true)
        {
            this.backgroundEffects.clip = this.swordSound;
            this.backgroundEffects.Play();
        }
    }

    public void archerSkillSfx()
    {
        if (this.fxActive == true)
        {
            this.backgroundEffects.clip = this.bowSound;
            this.backgroundEffects.Play();
        }
    }

    public void mageSkillSfx()
    {
        if (this.fxActive == true)
        {
            this.backgroundEffects.clip = this.staffSound;
            this.backgroundEffects.Play();
        }
    }
    /// <summary>
    /// Stops playback and clears bgPlaying, so Update starts the scene's track again through its
    /// play*Bg helper once ads is cleared.
    /// </summary>
    public void stopMusic()
    {
        this.backgroundMusic.Stop();
        this.bgPlaying = false;
    }

    /// <summary>
    /// Only clears ads. The next Update with LevelDetails present and sound on restarts the scene's
    /// track, because stopMusic left bgPlaying false.
    /// </summary>
    public void playMusic()
    {
        this.ads = false;
    }

    /// <summary>
    /// Each play*Bg helper sets the volume to 1 and starts its clip from the beginning. Setting
    /// bgPlaying true makes Update compare clips on later frames instead of calling a helper again.
    /// </summary>
    private void playIntroBg()
    {
        this.bgPlaying = true;
        backgroundMusic.volume = 1;
        this.backgroundMusic.clip = this.intro;
        this.backgroundMusic.Play();
    }
    private void playSunnyBg()
    {
        this.bgPlaying = true;
        this.backgroundMusic.volume = 1;
        this.backgroundMusic.clip = this.sunny;
        this.backgroundMusic.Play();
    }

    private void playNightBg()
    {
        this.bgPlaying = true;
        this.backgroundMusic.volume = 1;
        this.backgroundMusic.clip = this.night;
        this.backgroundMusic.Play();
    }

    private void playRainyBg()
    {
        this.bgPlaying = true;
        this.backgroundMusic.volume = 1;
        this.backgroundMusic.clip = this.rainy;
        this.backgroundMusic.Play();
    }

    private void playCaveBg()
    {
        this.bgPlaying = true;
        this.backgroundMusic.volume = 1;
        this.backgroundMusic.clip = this.cave;
        this.backgroundMusic.Play();
    }

    private void playTempleBg()
    {
        this.bgPlaying = true;
        this.backgroundMusic.volume = 1;
        this.backgroundMusic.clip = this.temple;
        this.backgroundMusic.Play();
    }

}
