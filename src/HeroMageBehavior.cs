/*
 * Keeps one hero's combat numbers, attack loop and HP/SP display up to date. Start, and then every
 * FixedUpdate, rebuilds damage, maxLifes and maxSp from the mage and staff levels held on
 * HeroVariables, applies level-band multipliers and a staff bonus, and redraws the texts and bars.
 * lifes and sp carry over between ticks, and sp is also saved under the PlayerPrefs key mageSp.
 * Each FixedUpdate copies standing, range and is_chest from the knight and starts makeAttack when
 * standing in range; exitAnimation re-arms the cycle. Damage, revives, heals and the special skill
 * change lifes, sp and death from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroMageBehavior : MonoBehaviour {
    /// <summary>
    /// This object carries HeroVariables, which supplies the levels and shared flags. Start and
    /// FixedUpdate look it up by name when it is unassigned.
    /// </summary>
    public GameObject variables;
    public GameObject damageEffect;
	public GameObject slashEffect;
	public GameObject ownSlashEffect;
	public GameObject upgradeEffect;
    public GameObject restoreEffect;
    public GameObject healEffect;

    public GameObject spEffect;
    private Animator animator;
    /// <summary>
    /// Its HeroKnightBehavior supplies standing, range and is_chest. This hero copies them every
    /// FixedUpdate instead of tracking its own movement.
    /// </summary>
    public GameObject knight;
    public GameObject archer;
    /// <summary>
    /// Seconds from the start of an attack to the hit. Start copies it into attackTime, which
    /// makeAttack waits on.
    /// </summary>
    private float basicTime = 1.1f;
    public bool standing = false;
    /// <summary>
    /// FixedUpdate sets this when an attack starts. While it is set, no new attack begins until
    /// exitAnimation, a revive or a loss of range clears it.
    /// </summary>
    public bool attacking = false;
    private float attackTime = 0.0f;
    public int lvl;
    public int staff_lvl;
    public int damage;
    public int staff_damage;
    public int maxLifes;
    public int lifes;
    public int sp;
    public int maxSp;
	/// <summary>
	/// The killing hit in dealDamage sets this. While it is set, FixedUpdate writes no AnimState,
	/// so state 3 stays.
	/// </summary>
	public bool death = false;
    public bool range;
    public bool chest;
    /// <summary>
    /// Set for four seconds after restoreHero.
    /// </summary>
    public bool invise = false;
    /// <summary>
    /// Guards makeAttack so that only one waiting coroutine runs at a time. It is cleared by
    /// exitAnimation, or when an attack is dropped.
    /// </summary>
    private bool called = false;

    public RectTransform hpBar;
    public RectTransform spBar;
    public Text hpTxt;
    public Text spTxt;
    public Text lvlTxt;
    public Text dmgTxt;

    public AudioSource audio;
    public AudioClip swing;

    // Use this for initialization
    void Start () {
        // An Inspector value wins; otherwise the object is found by name. It must exist before the
        // level reads below.
        if(!variables) {

            variables = GameObject.Find("HeroVariables");
        }
        lvl = variables.GetComponent<HeroVariables>().mageLvl;
        staff_lvl = variables.GetComponent<HeroVariables>().staffLvl;
        // Each pass overwrites staff_damage, so the last pass, i = staff_lvl - 1, decides the
        // result, which is 2·staff_lvl - 3: staff level 6 gives 4 + 5 = 9. At staff_lvl 0 the loop
        // is skipped and the field keeps its current value.
        if (staff_lvl != 0) {
            for (int i = 0; i < staff_lvl; i++) {
                int prev = i - 1;
                int next = i;
                int extra = 0;
                if (i == staff_lvl - 2 && (prev + next) > 0) {
                    extra = prev + next;
                }
                staff_damage = prev + next;
                staff_damage += extra;              
            }
        }
        // Staff level 1 yields -1 + 0 = -1, which this clamps to 0.
        if (staff_damage < 0) {
            staff_damage = 0;
        }
        // Base damage uses the same last-pass scheme: level 6 ends at 4 + 5 = 9.
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
                int extra = 0;
                if (i == lvl - 2 && (prev + next) > 0) {
                    extra = prev + next;
                }
                damage = prev + next;
                damage += extra;
            }
        }
        // maxLifes also ends at 2·lvl - 3 before the ×5 below, so level 6 gives 9 · 5 = 45.
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes = maxLifes * 5;
        lifes = maxLifes;
        // maxSp uses the base damage, before the multiplier and staff bonus further down, so
        // reordering these blocks changes it. The factor starts at 7 and rises by 2 every ten
        // levels, up to 25 from level 90: level 6 gives 9 · 7 = 63.
        if (lvl < 10) {
            maxSp = damage * 7;
        }
        else if (lvl >= 10 && lvl < 20) {
            maxSp = damage * 9;
        }
        else if (lvl >= 20 && lvl < 30) {
            maxSp = damage * 11;
        }
        else if (lvl >= 30 && lvl < 40) {
            maxSp = damage * 13;
        }
        else if (lvl >= 40 && lvl < 50) {
            maxSp = damage * 15;
        }
        else if (lvl >= 50 && lvl < 60) {
            maxSp = damage * 17;
        }
        else if (lvl >= 60 && lvl < 70) {
            maxSp = damage * 19;
        }
        else if (lvl >= 70 && lvl < 80) {
            maxSp = damage * 21;
        }
        else if (lvl >= 80 && lvl < 90) {
            maxSp = damage * 23;
        }
        else if (lvl >= 90) {
            maxSp = damage * 25;
        }
        // PlayerPrefs.GetInt returns 0 when mageSp was never saved, so a fresh game starts with
        // empty SP.
        sp = PlayerPrefs.GetInt("mageSp");
        // The skill is flagged as ready only when the bar is exactly full.
        if (sp == maxSp) {
            variables.GetComponent<HeroVariables>().mageAbility = true;
        }
        else {
            variables.GetComponent<HeroVariables>().mageAbility = false;
        }
        // Each band applies a multiplier and then adds the level itself, while below level 5 the
        // base stays as it is. Level 6 gives 9 · 2 + 6 = 24.
        if(lvl >= 5 && lvl <= 10) {
            damage = damage * 2;
            damage = damage + lvl;
        }
        else if(lvl > 10 && lvl <= 20) {
            damage = damage * 3;
            damage = damage + lvl;
        }
        else if (lvl > 20 && lvl <= 30) {
            damage = damage * 4;
            damage = damage + lvl;
        }
        else if (lvl > 30 && lvl <= 40) {
            damage = damage * 5;
            damage = damage + lvl;
        }
        else if (lvl > 40 && lvl <= 50) {
            damage = damage * 6;
            damage = damage + lvl;
        }
        else if (lvl > 50 && lvl <= 60) {
            damage = damage * 7;
            damage = damage + lvl;
        }
        else if (lvl > 60 && lvl <= 70) {
            damage = damage * 8;
            damage = damage + lvl;
        }
        else if (lvl > 70 && lvl <= 80) {
            damage = damage * 9;
            damage = damage + lvl;
        }
        else if (lvl > 80 && lvl <= 90) {
            damage = damage * 10;
            damage = damage + lvl;
        }
        else if (lvl > 90 && lvl <= 100) {
            damage = damage * 20;
            damage = damage + lvl;
        }
        else if (lvl > 100 && lvl <= 200) {
            damage = damage * 30;
            damage = damage + lvl;
        }
        else if (lvl > 200 && lvl <= 300) {
            damage = damage * 40;
            damage = damage + lvl;
        }
        else if (lvl > 300 && lvl <= 400) {
            damage = damage * 50;
            damage = damage + lvl;
        }
        else if (lvl > 400 && lvl <= 500) {
            damage = damage * 60;
            damage = damage + lvl;
        }
        else if (lvl > 500 && lvl <= 600) {
            damage = damage * 70;
            damage = damage + lvl;
        }
        else if (lvl > 600 && lvl <= 700) {
            damage = damage * 80;
            damage = damage + lvl;
        }
        else if (lvl > 700 && lvl <= 800) {
            damage = damage * 90;
            damage = damage + lvl;
        }
        else if (lvl > 800 && lvl <= 900) {
            damage = damage * 90;
            damage = damage + lvl;
        }
        else if (lvl > 900) {
            damage = damage * 99;
            damage = damage + lvl;
        }
        // Staff bonus bands start at three times for staff levels 5 to 10, and below 5 the bonus
        // is not multiplied. Staff level 6 gives 9 · 3 = 27, so a level 6 mage with a level 6
        // staff deals 24 + 27 = 51.
        if (staff_lvl >= 5 && staff_lvl <= 10) {
            staff_damage = staff_damage * 3;
        } else if (staff_lvl > 10 && staff_lvl <= 20) {
            staff_damage = staff_damage * 4;
        } else if (staff_lvl > 20 && staff_lvl <= 30) {
            staff_damage = staff_damage * 5;
        } else if (staff_lvl > 30 && staff_lvl <= 40) {
            staff_damage = staff_damage * 6;
        } else if (staff_lvl > 40 && staff_lvl <= 50) {
            staff_damage = staff_damage * 7;
        } else if (staff_lvl > 50 && staff_lvl <= 60) {
            staff_damage = staff_damage * 8;
        } else if (staff_lvl > 60 && staff_lvl <= 70) {
            staff_damage = staff_damage * 9;
        } else if (staff_lvl > 70 && staff_lvl <= 80) {
            staff_damage = staff_damage * 10;
        } else if (staff_lvl > 80 && staff_lvl <= 90) {
            staff_damage = staff_damage * 11;
        } else if (staff_lvl > 90 && staff_lvl <= 100) {
            staff_damage = staff_damage * 12;
        } else if (staff_lvl > 100 && staff_lvl <= 200) {
            staff_damage = staff_damage * 20;
        } else if (staff_lvl > 200 && staff_lvl <= 300) {
            staff_damage = staff_damage * 30;
        } else if (staff_lvl > 300 && staff_lvl <= 400) {
            staff_damage = staff_damage * 40;
        } else if (staff_lvl > 400 && staff_lvl <= 500) {
            staff_damage = staff_damage * 50;
        } else if (staff_lvl > 500 && staff_lvl <= 600) {
            staff_damage = staff_damage * 60;
        } else if (staff_lvl > 600 && staff_lvl <= 700) {
            staff_damage = staff_damage * 70;
        } else if (staff_lvl > 700 && staff_lvl <= 800) {
            staff_damage = staff_damage * 80;
        } else if (staff_lvl > 800 && staff_lvl <= 900) {
            staff_damage = staff_damage * 90;
        } else if (staff_lvl > 900) {
            staff_damage = staff_damage * 99;
        }
        damage += staff_damage;
        if (damage > 9999) { damage = 9999; }
        // The displayed level is the stored level minus 2, so a stored 3 shows as 1.
        lvlTxt.text = "" + (lvl - 2);
        dmgTxt.text = "" + damage;
        hpTxt.text = "" + lifes + "/" + maxLifes ;
        spTxt.text = "" + sp + "/" + maxSp;
        int hp_x_size = 0;
        int sp_x_size = 0;
        // A full bar is 176 units wide, and integer division scales the rest: 30 of 45 lifes gives
        // 5280 / 45 = 117. A zero or negative value draws an empty bar, and is reset to 0 only
        // after the text above has already shown it.
        if (lifes > 0) {
            hp_x_size = ((lifes * 176) / maxLifes);
        } else { lifes = 0; }
        if (sp > 0) {
            sp_x_size = ((sp * 176) / maxSp);
        } else { sp = 0; }
        hpBar.sizeDelta = new Vector2(hp_x_size, hpBar.sizeDelta.y);
        spBar.sizeDelta = new Vector2(sp_x_size, spBar.sizeDelta.y);
        attackTime = basicTime;
        standing = knight.GetComponent<HeroKnightBehavior>().standing;
        // The Animator is cached only at the end of Start, and every animation call below relies
        // on it.
        animator = GetComponent<Animator>();
    }
    /// <summary>
    /// Resets to AnimState 0 and clears both attack flags. This lets the next FixedUpdate with
    /// standing and range start a new attack.
    /// </summary>
    public void exitAnimation() {
        animator.SetInteger("AnimState", 0);
        attacking = false;
        called = false;
    }
    /// <summary>
    /// Waits attackTime, then hits once if the hero is still in range, not facing a chest and
    /// alive. After a hit, attacking and called stay set, so the loop pauses until exitAnimation or
    /// a loss of range clears them.
    /// </summary>
    IEnumerator makeAttack() {
        if (!called) {
            called = true;
            yield return new WaitForSeconds(attackTime);
            if (range && !chest) {
                if (!death) {
                    animator.SetInteger("AnimState", 2);
                    // FindGameObjectWithTag returns one object tagged Enemy, which must exist and
                    // carry EnemyBehavior when the hit lands.
                    GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
                    string heroName = "Mage";
                    enemy.GetComponent<EnemyBehavior>().dealDamage(damage, heroName);
                } else {
                    // If the hero is dead, the wait guard is lifted but attacking stays set, so
                    // nothing restarts until a revive clears it.
                    called = false;
                }
            } else {
                // Out of range or at a chest, both flags drop, and FixedUpdate may start over on
                // its next tick.
                called = false;
                attacking = false;
            }
        }
    }
    /// <summary>
    /// The parameter hides the field damage, which holds this hero's own attack value. Hits are
    /// ignored while the hero is dead.
    /// </summary>
    public void dealDamage(int damage) {
        if (!death) {
            // A hit that would leave 0 or less still subtracts, so lifes can go below zero, for
            // example 45 - 50 = -5. FixedUpdate then draws an empty bar and resets lifes to 0.
            if (lifes - damage > 0) {
                lifes = lifes - damage;
            } else {
                lifes -= damage;
                death = true;
                animator.SetInteger("AnimState", 3);
            }
            // The damage number and slash effect show on every hit, the killing one included.
            damageEffect.GetComponent<DamageTextbar>().showDamage(damage);
            slashEffect.active = true;
        }
    }
    /// <summary>
    /// Recomputes maxLifes from the current mageLvl as (2·lvl - 3) · 5 and refills lifes to it.
    /// </summary>
    public void restoreLife() {
        lvl = variables.GetComponent<HeroVariables>().mageLvl;
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes = maxLifes * 5;
        lifes = maxLifes;
        upgradeEffect.active = true;
    }
    /// <summary>
    /// Clamps at maxSp and saves the result at once: sp 60 with maxSp 63, plus 10, gives 63.
    /// </summary>
    public void increaseSp(int value) {
        if (sp + value <= maxSp) {
            sp = sp + value;
        }else {
            sp = maxSp;
        }
        PlayerPrefs.SetInt("mageSp", sp);
    }
    /// <summary>
    /// Charges the revive through HeroVariables.restoreCost before healing. It then clears death
    /// and attacking and grants four seconds of invise.
    /// </summary>
    public void restoreHero() {
        string heroName = "Mage";
        variables.GetComponent<HeroVariables>().restoreCost(heroName);
        restoreLife();
        death = false;
        attacking = false;
        invise = true;
        animator.SetInteger("AnimState", 0);
        StartCoroutine(removeInvise());
        restoreEffect.active = true;
    }
    IEnumerator removeInvise() {
        yield return new WaitForSeconds(4f);
        invise = false;
    }
    /// <summary>
    /// Does nothing unless sp is exactly maxSp. It then empties and saves sp, heals the knight and
    /// archer only when HeroVariables marks them active, and fully heals this hero.
    /// </summary>
    public void specialSkillAbility() {
        if (sp == maxSp) {
            sp = 0;
            PlayerPrefs.SetInt("mageSp", sp);
            if (variables.GetComponent<HeroVariables>().knightActive) {
                knight.GetComponent<HeroKnightBehavior>().restoreLifeByMage();
            }
            if (variables.GetComponent<HeroVariables>().archerActive) {
                archer.GetComponent<HeroArcherBehavior>().restoreLifeByMage();
            }
            restoreLife();
            healEffect.active = true;
            variables.GetComponent<HeroVariables>().mageSkillSfx();
        }
    }
    /// <summary>
    /// This revive charges nothing itself. damage gets only the base value, 2·lvl - 3, and the next
    /// FixedUpdate rebuilds the full figure with multipliers and staff bonus.
    /// </summary>
    public void restoreHeroByPrise() {
        death = false;
        attacking = false;
        lvl = variables.GetComponent<HeroVariables>().mageLvl;
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
                int extra = 0;
                if (i == lvl - 2) {
                    extra = prev + next;
                }
                damage = prev + next;
                damage += extra;
            }
        }
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes = maxLifes * 5;
        lifes = maxLifes;
        healEffect.active = true;
    }
    /// <summary>
    /// Fills and saves SP, so the next FixedUpdate flags the skill as ready.
    /// </summary>
    public void restoreSpByPrise() {
        sp = maxSp;
        PlayerPrefs.SetInt("mageSp", sp);
        spEffect.active = true;
    }
    /// <summary>
    /// The effect always shows, but the swing sound plays only when HeroVariables.fxActive is set.
    /// </summary>
    public void showOwnSlashEffect() {
        ownSlashEffect.active = true;
        if (variables.GetComponent<HeroVariables>().fxActive) {
            audio.clip = swing;
            audio.Play();
        }
    }
    /// <summary>
    /// Runs the attack state machine, then rebuilds every derived stat and the display on each
    /// physics tick, so level changes in HeroVariables show without a restart.
    /// </summary>
    void FixedUpdate () {
        standing = knight.GetComponent<HeroKnightBehavior>().standing;
        range = knight.GetComponent<HeroKnightBehavior>().range;
        chest = knight.GetComponent<HeroKnightBehavior>().is_chest;
        // Standing and idle means AnimState 0. In range the attack starts once, because attacking
        // is set before the coroutine and later ticks skip this branch.
        if (standing && !attacking && !death) {
            animator.SetInteger("AnimState", 0);
            if (!attacking && range) {
                attacking = true;
                StartCoroutine(makeAttack());
            }
        } else {
            // While moving and alive, an attack in progress is dropped only when range is lost,
            // and AnimState becomes 1.
            if (!standing && !death) {
                if (attacking && !range) {
                    attacking = false;
                    called = false;
                }
                animator.SetInteger("AnimState", 1);
            }
        }
        // Levels are refreshed only when variables is already set, so on the tick it is found the
        // previous levels are used.
        if(!variables) { 
            variables = GameObject.Find("HeroVariables");
        }else {
            lvl = variables.GetComponent<HeroVariables>().mageLvl;
            staff_lvl = variables.GetComponent<HeroVariables>().staffLvl;
        }
        // staff_bonus is local, so the stored staff_damage is left untouched here.
        int staff_bonus = 0;
        if (staff_lvl != 0) {
            for (int i = 0; i < staff_lvl; i++) {
                int prev = i - 1;
                int next = i;
                int extra = 0;
                if (i == staff_lvl - 2) {
                    extra = prev + next;
                }
                staff_bonus = prev + next;
                staff_bonus += extra;
            }
        }

        if (staff_bonus < 0) {
            staff_bonus = 0;
        }
        // These loops give the same last-pass results as in Start: base damage and maxLifes/5 both
        // end at 2·lvl - 3. lifes is not touched, so a level change raises the maximum without
        // healing.
        if(lvl != 0) {
            for(int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
                int extra = 0;
                if(i == lvl - 2) {
                    extra = prev + next;
                }
                damage = prev + next;
                damage += extra;
            }
        }
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
               maxLifes = prev + next;
            }
        }
        maxLifes = maxLifes * 5;
        // maxSp again comes from the base damage, before the multipliers.
        if (lvl < 10) {
            maxSp = damage * 7;
        }
        else if (lvl >= 10 && lvl < 20) {
            maxSp = damage * 9;
        }
        else if (lvl >= 20 && lvl < 30) {
            maxSp = damage * 11;
        }
        else if (lvl >= 30 && lvl < 40) {
            maxSp = damage * 13;
        }
        else if (lvl >= 40 && lvl < 50) {
            maxSp = damage * 15;
        }
        else if (lvl >= 50 && lvl < 60) {
            maxSp = damage * 17;
        }
        else if (lvl >= 60 && lvl < 70) {
            maxSp = damage * 19;
        }
        else if (lvl >= 70 && lvl < 80) {
            maxSp = damage * 21;
        }
        else if (lvl >= 80 && lvl < 90) {
            maxSp = damage * 23;
        }
        else if (lvl >= 90) {
            maxSp = damage * 25;
        }
        // sp is kept within 0 to maxSp, so a lower maxSp after a level change trims sp. The
        // trimmed value is not saved here.
        if (sp > maxSp) {
            sp = maxSp;
        } else if (sp < 0) {
            sp = 0;
        }
        if (sp == maxSp) {
            variables.GetComponent<HeroVariables>().mageAbility = true;
        } else {
            variables.GetComponent<HeroVariables>().mageAbility = false;
        }
        // These are the same band multipliers as in Start, and none applies below level 5.
        if (lvl >= 5 && lvl <= 10) {
            damage = damage * 2;
            damage = damage + lvl;
        }
        else if (lvl > 10 && lvl <= 20) {
            damage = damage * 3;
            damage = damage + lvl;
        }
        else if (lvl > 20 && lvl <= 30) {
            damage = damage * 4;
            damage = damage + lvl;
        }
        else if (lvl > 30 && lvl <= 40) {
            damage = damage * 5;
            damage = damage + lvl;
        }
        else if (lvl > 40 && lvl <= 50) {
            damage = damage * 6;
            damage = damage + lvl;
        }
        else if (lvl > 50 && lvl <= 60) {
            damage = damage * 7;
            damage = damage + lvl;
        }
        else if (lvl > 60 && lvl <= 70) {
            damage = damage * 8;
            damage = damage + lvl;
        }
        else if (lvl > 70 && lvl <= 80) {
            damage = damage * 9;
            damage = damage + lvl;
        }
        else if (lvl > 80 && lvl <= 90) {
            damage = damage * 10;
            damage = damage + lvl;
        }
        else if (lvl > 90 && lvl <= 100) {
            damage = damage * 20;
            damage = damage + lvl;
        }
        else if (lvl > 100 && lvl <= 200) {
            damage = damage * 30;
            damage = damage + lvl;
        }
        else if (lvl > 200 && lvl <= 300) {
            damage = damage * 40;
            damage = damage + lvl;
        }
        else if (lvl > 300 && lvl <= 400) {
            damage = damage * 50;
            damage = damage + lvl;
        }
        else if (lvl > 400 && lvl <= 500) {
            damage = damage * 60;
            damage = damage + lvl;
        }
        else if (lvl > 500 && lvl <= 600) {
            damage = damage * 70;
            damage = damage + lvl;
        }
        else if (lvl > 600 && lvl <= 700) {
            damage = damage * 80;
            damage = damage + lvl;
        }
        else if (lvl > 700 && lvl <= 800) {
            damage = damage * 90;
            damage = damage + lvl;
        }
        else if (lvl > 800 && lvl <= 900) {
            damage = damage * 90;
            damage = damage + lvl;
        }
        else if (lvl > 900) {
            damage = damage * 99;
            damage = damage + lvl;
        }
        // The staff bands match Start and are applied to the local staff_bonus.
        if (staff_lvl >= 5 && staff_lvl <= 10) {
            staff_bonus = staff_bonus * 3;
        } else if (staff_lvl > 10 && staff_lvl <= 20) {
            staff_bonus = staff_bonus * 4;
        } else if (staff_lvl > 20 && staff_lvl <= 30) {
            staff_bonus = staff_bonus * 5;
        } else if (staff_lvl > 30 && staff_lvl <= 40) {
            staff_bonus = staff_bonus * 6;
        } else if (staff_lvl > 40 && staff_lvl <= 50) {
            staff_bonus = staff_bonus * 7;
        } else if (staff_lvl > 50 && staff_lvl <= 60) {
            staff_bonus = staff_bonus * 8;
        } else if (staff_lvl > 60 && staff_lvl <= 70) {
            staff_bonus = staff_bonus * 9;
        } else if (staff_lvl > 70 && staff_lvl <= 80) {
            staff_bonus = staff_bonus * 10;
        } else if (staff_lvl > 80 && staff_lvl <= 90) {
            staff_bonus = staff_bonus * 11;
        } else if (staff_lvl > 90 && staff_lvl <= 100) {
            staff_bonus = staff_bonus * 12;
        } else if (staff_lvl > 100 && staff_lvl <= 200) {
            staff_bonus = staff_bonus * 20;
        } else if (staff_lvl > 200 && staff_lvl <= 300) {
            staff_bonus = staff_bonus * 30;
        } else if (staff_lvl > 300 && staff_lvl <= 400) {
            staff_bonus = staff_bonus * 40;
        } else if (staff_lvl > 400 && staff_lvl <= 500) {
            staff_bonus = staff_bonus * 50;
        } else if (staff_lvl > 500 && staff_lvl <= 600) {
            staff_bonus = staff_bonus * 60;
        } else if (staff_lvl > 600 && staff_lvl <= 700) {
            staff_bonus = staff_bonus * 70;
        } else if (staff_lvl > 700 && staff_lvl <= 800) {
            staff_bonus = staff_bonus * 80;
        } else if (staff_lvl > 800 && staff_lvl <= 900) {
            staff_bonus = staff_bonus * 90;
        } else if (staff_lvl > 900) {
            staff_bonus = staff_bonus * 99;
        }
        damage += staff_bonus;
        if (damage > 9999) { damage = 9999; }
        lvlTxt.text = "" + (lvl - 2);
        dmgTxt.text = "" + damage;
        hpTxt.text = "" + lifes + "/" + maxLifes;
        spTxt.text = "" + sp + "/" + maxSp;
        int hp_x_size = 0;
        int sp_x_size = 0;
        // Uses the same 176-unit scaling as in Start, and lifes is reset to 0 only after the text
        // has shown it.
        if (lifes > 0) {
            hp_x_size = ((lifes * 176) / maxLifes);
        } else { lifes = 0; }
        if (sp > 0) {
            sp_x_size = ((sp * 176) / maxSp);
        } else { sp = 0; }
        hpBar.sizeDelta = new Vector2(hp_x_size, hpBar.sizeDelta.y);
        spBar.sizeDelta = new Vector2(sp_x_size, spBar.sizeDelta.y);
        if (lifes < 0) {
            lifes = 0;
        }
    }
}
