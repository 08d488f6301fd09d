/*
 * Runs an archer hero that follows a knight, works out its stats from level values held in
 * HeroVariables, shoots the first object tagged Enemy, takes damage, and handles revives, heals
 * and a special skill. Start and FixedUpdate build damage, maxLifes and maxSp in the same way and
 * then redraw the labels and bars; FixedUpdate repeats this on every physics step, so level
 * changes show up at once. SP is kept in PlayerPrefs under "archerSp", and whether it is full is
 * written back to HeroVariables.archerAbility. FixedUpdate sets attacking and starts makeAttack,
 * which the called flag guards; exitAnimation clears both flags so the next shot can start. The
 * special skill grants sharp arrows, which shorten the delay between shots until they run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroArcherBehavior : MonoBehaviour
{
    /// <summary>
    /// variables must carry a HeroVariables component, which supplies the levels, the fx switch,
    /// the archerAbility flag and the restore cost. The effect objects are only ever switched on
    /// here, never off.
    /// </summary>
    public GameObject variables, damageEffect, slashEffect, upgradeEffect, flameEffect, restoreEffect, healEffect, spEffect;
    Animator animator;

    /// <summary>
    /// knight must carry HeroKnightBehavior. FixedUpdate copies its standing, range and is_chest on
    /// every step, so the archer's movement and attacks follow it.
    /// </summary>
    public GameObject knight;

    public bool standing = false;
    public bool attacking = false;

    /// <summary>
    /// basicTime is the delay in seconds before each shot. attackTime drops to 0.2 while sharp
    /// shooting and goes back to basicTime otherwise.
    /// </summary>
    float basicTime = 0.9f;
    float attackTime;

    /// <summary>
    /// lvl and bow_lvl are copies read from HeroVariables. sp is saved under "archerSp".
    /// </summary>
    public int lvl, bow_lvl, damage, bow_damage, maxLifes, lifes, sp, maxSp;

    public bool death = false;
    public bool range = false;
    public bool chest = false;

    public bool invise = false;
    /// <summary>
    /// called guards makeAttack: a cycle started while another is pending does nothing. It is set
    /// when a cycle begins and cleared by exitAnimation or when a cycle is abandoned.
    /// </summary>
    bool called = false;

    public bool can_sharpshoot = false;
    /// <summary>
    /// sharp_arrows counts the shots left at the short delay. specialSkillAbility sets it to 12,
    /// and each shot that reaches a target takes one away.
    /// </summary>
    public int sharp_arrows;

    /// <summary>
    /// Both bars are resized to a width from 0 to 176 in proportion to current over maximum.
    /// </summary>
    public RectTransform hpBar, spBar;

    public Text hpTxt, spTxt, lvlTxt, dmgTxt;

    /// <summary>
    /// target is refreshed at the end of each FixedUpdate to whatever
    /// GameObject.FindGameObjectWithTag("Enemy") returns.
    /// </summary>
    GameObject target;
    public AudioSource audio;
    public AudioClip swing;

    void Start()
    {
        if (!variables)
        {
            // If nothing was assigned in the scene, the object is found by the name HeroVariables.
            // The reads below need it at once.
            variables = GameObject.Find("HeroVariables");
        }
        lvl = variables.GetComponent<HeroVariables>().archerLvl;
        bow_lvl = variables.GetComponent<HeroVariables>().bowLvl;

        animator = GetComponent<Animator>();

        if (bow_lvl != 0)
        {
            // Each pass overwrites bow_damage, so only the last pass, i = bow_lvl - 1, decides it:
            // bow_damage = 2*bow_lvl - 3. For bow_lvl 6, the last pass has first 4 and second 5,
            // giving 9. When bow_lvl is 0 the loop is skipped and the field keeps its earlier
            // value.
            for (int i = 0; i < bow_lvl; ++i) {
                int first = i - 1;
                int second = i;
                int extra_dmg = 0;
                if (i == bow_lvl - 2 && first + second > 0) {
                    extra_dmg = first + second;
                }
                bow_damage = (first + second);
                bow_damage += extra_dmg;
            }
        }
        // bow_lvl 1 runs a single pass with i = 0, which gives -1; that is raised to 0 here.
        if (bow_damage < 0) {
            bow_damage = 0;
        }
        if (lvl != 0)
        {
            // The base damage loop has the same shape, so the last pass leaves damage = 2*lvl - 3.
            // For example, lvl 5 gives 7.
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                int extra_dmg = 0;
                if (i == (lvl - 2) && (first + second > 0))
                {
                    extra_dmg = first + second;
                }
                damage = (first + second);
                damage += extra_dmg;
            }
        }
        if (lvl != 0)
        {
            // This loop leaves maxLifes at 2*lvl - 3 before it is multiplied by 5. For example,
            // lvl 5 gives 7, then 35.
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                maxLifes = (first + second);
            }
        }
        maxLifes *= 5;
        // Start fills health to the maximum. FixedUpdate only recomputes maxLifes and leaves lifes
        // alone.
        lifes = maxLifes;

        // maxSp uses the base damage, before the level and bow multipliers are applied. The factor
        // is 7 below level 10 and rises by 2 for each band of ten, up to 25 from level 90. For
        // example, lvl 5 gives 7*7 = 49, and lvl 15 gives 27*9 = 243.
        if (lvl < 10)
        {
            maxSp = damage * 7;
        }
        else if (lvl >= 10 && lvl < 20)
        {
            maxSp = damage * 9;
        }
        else if (lvl >= 20 && lvl < 30)
        {
            maxSp = damage * 11;
        }
        else if (lvl >= 30 && lvl < 40)
        {
            maxSp = damage * 13;
        }
        else if (lvl >= 40 && lvl < 50)
        {
            maxSp = damage * 15;
        }
        else if (lvl >= 50 && lvl < 60)
        {
            maxSp = damage * 17;
        }
        else if (lvl >= 60 && lvl < 70)
        {
            maxSp = damage * 19;
        }
        else if (lvl >= 70 && lvl < 80)
        {
            maxSp = damage * 21;
        }
        else if (lvl >= 80 && lvl < 90)
        {
            maxSp = damage * 23;
        }
        else if (lvl >= 90)
        {
            maxSp = damage * 25;
        }
        // A missing key reads as 0 by PlayerPrefs' default. The stored value is clamped into
        // 0..maxSp and the clamped value is saved back.
        sp = PlayerPrefs.GetInt("archerSp");
        if (sp > maxSp)
        {
            sp = maxSp;
            PlayerPrefs.SetInt("archerSp", sp);
        }else if(sp <= 0)
        {
            sp = 0;
            PlayerPrefs.SetInt("archerSp", sp);
        }
        // archerAbility is true only while the SP bar is exactly full. FixedUpdate keeps it up to
        // date.
        if (sp == maxSp)
        {
            variables.GetComponent<HeroVariables>().archerAbility = true;
        }
        else
        {
            variables.GetComponent<HeroVariables>().archerAbility = false;
        }

        // Levels below 5 keep the base damage. Higher bands multiply it and then add lvl. For
        // example, lvl 5 gives 7*2+5 = 19, and lvl 15 gives 27*3+15 = 96.
        if (lvl >= 5 && lvl <= 10)
        {
            damage *= 2;
            damage += lvl;
        }
        else if (lvl > 10 && lvl <= 20)
        {
            damage *= 3;
            damage += lvl;
        }
        else if (lvl > 20 && lvl <= 30)
        {
            damage *= 4;
            damage += lvl;
        }
        else if (lvl > 30 && lvl <= 40)
        {
            damage *= 5;
            damage += lvl;
        }
        else if (lvl > 40 && lvl <= 50)
        {
            damage *= 6;
            damage += lvl;
        }
        else if (lvl > 50 && lvl <= 60)
        {
            damage *= 7;
            damage += lvl;
        }
        else if (lvl > 60 && lvl <= 70)
        {
            damage *= 8;
            damage += lvl;
        }
        else if (lvl > 70 && lvl <= 80)
        {
            damage *= 9;
            damage += lvl;
        }
        else if (lvl > 80 && lvl <= 90)
        {
            damage *= 10;
            damage += lvl;
        }
        else if (lvl > 90 && lvl <= 100)
        {
            damage *= 20;
            damage += lvl;
        }
        else if (lvl > 100 && lvl <= 200)
        {
            damage *= 30;
            damage += lvl;
        }
        else if (lvl > 200 && lvl <= 300)
        {
            damage *= 40;
            damage += lvl;
        }
        else if (lvl > 300 && lvl <= 400)
        {
            damage *= 50;
            damage += lvl;
        }
        else if (lvl > 400 && lvl <= 500)
        {
            damage *= 60;
            damage += lvl;
        }
        else if (lvl > 500 && lvl <= 600)
        {
            damage *= 70;
            damage += lvl;
        }
        else if (lvl > 600 && lvl <= 700)
        {
            damage *= 80;
            damage += lvl;
        }
        else if (lvl > 700 && lvl <= 800)
        {
            damage *= 90;
            damage += lvl;
        }
        else if (lvl > 800 && lvl <= 900)
        {
            damage *= 90;
            damage += lvl;
        }
        else if (lvl > 900)
        {
            damage *= 99;
            damage += lvl;
        }

        //--------------level bow attack
        if (bow_lvl >= 5 && bow_lvl <= 10)
        {
            // bow_lvl below 5 leaves bow_damage unscaled, and no level is added here. For example,
            // bow_lvl 6 gives 9*3 = 27.
            bow_damage *= 3;
        }
        else if (bow_lvl > 10 && bow_lvl <= 20)
        {
            bow_damage *= 4;
        }
        else if (bow_lvl > 20 && bow_lvl <= 30)
        {
            bow_damage *= 5;
        }
        else if (bow_lvl > 30 && bow_lvl <= 40)
        {
            bow_damage *= 6;
        }
        else if (bow_lvl > 40 && bow_lvl <= 50)
        {
            bow_damage *= 7;
        }
        else if (bow_lvl > 50 && bow_lvl <= 60)
        {
            bow_damage *= 8;
        }
        else if (bow_lvl > 60 && bow_lvl <= 70)
        {
            bow_damage *= 9;
        }
        else if (bow_lvl > 70 && bow_lvl <= 80)
        {
            bow_damage *= 10;
        }
        else if (bow_lvl > 80 && bow_lvl <= 90)
        {
            bow_damage *= 11;
        }
        else if (bow_lvl > 90 && bow_lvl <= 100)
        {
            bow_damage *= 12;
        }
        else if (bow_lvl > 100 && bow_lvl <= 200)
        {
            bow_damage *= 20;
        }
        else if (bow_lvl > 200 && bow_lvl <= 300)
        {
            bow_damage *= 30;
        }
        else if (bow_lvl > 300 && bow_lvl <= 400)
        {
            bow_damage *= 40;
        }
        else if (bow_lvl > 400 && bow_lvl <= 500)
        {
            bow_damage *= 50;
        }
        else if (bow_lvl > 500 && bow_lvl <= 600)
        {
            bow_damage *= 60;
        }
        else if (bow_lvl > 600 && bow_lvl <= 700)
        {
            bow_damage *= 70;
        }
        else if (bow_lvl > 700 && bow_lvl <= 800)
        {
            bow_damage *= 80;
        }
        else if (bow_lvl > 800 && bow_lvl <= 900)
        {
            bow_damage *= 90;
        }
        else if (bow_lvl > 900)
        {
            bow_damage *= 99;
        }
        // The final damage is the scaled level damage plus the scaled bow damage, capped at 9999.
        // For example, 19 + 27 = 46.
        damage += bow_damage;

        if (damage > 9999)
        {
            damage = 9999;
        }
        //---------------------------update text and ui
        lvlTxt.text = (lvl - 2).ToString();
        dmgTxt.text = damage.ToString();
        hpTxt.text = lifes + "/" + maxLifes;
        spTxt.text = sp + "/" + maxSp;

        int barW = 0;
        int spW = 0;

        if (lifes > 0)
        {
            // The multiplication comes before the integer division, so the ratio is not cut to 0.
            // For example, 10 of 35 lives gives 1760/35 = 50 pixels. Zero or negative lives set
            // the width to 0 and lifes to 0.
            barW = lifes * (176) / maxLifes;
        }
        else
        {
            lifes = 0;
        }

        if (sp > 0)
        {
            spW = sp * (176) / maxSp;
        }
        else
        {
            sp = 0;
        }

        hpBar.sizeDelta = new Vector2(barW, hpBar.sizeDelta.y);
        spBar.sizeDelta = new Vector2(spW, spBar.sizeDelta.y);
        //---------------------------update text and ui

        attackTime = basicTime;
        
        // This is the first copy of the knight's state; FixedUpdate refreshes it on every step.
        standing = knight.GetComponent<HeroKnightBehavior>().standing;
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// This method returns the animator to state 0 and clears both attacking and called. After a
    /// shot that reached a target, this is the only shown place that clears called, so the next
    /// cycle waits for it.
    /// </summary>
    public void exitAnimation()
    {
        animator.SetInteger("AnimState", 0);
        attacking = false;
        called = false;
    }

    /// <summary>
    /// After waiting attackTime, the coroutine checks range, chest and death again, since they can
    /// change during the wait.
    /// </summary>
    IEnumerator makeAttack()
    {
        if (!called)
        {
            called = true;
            yield return new WaitForSeconds(attackTime);
            if (range && !chest)
            {
                if (!death)
                {
                    animator.SetInteger("AnimState", 2);

                    // With no target cached, this cycle only looks one up and deals no damage.
                    // called stays set.
                    if (!target)
                    {
                        target = GameObject.FindGameObjectWithTag("Enemy");
                    }
                    else
                    {
                        string name = "Archer";
                        // Damage is dealt with the current damage value under the "Archer" label.
                        // A sharp arrow is used up only on this path.
                        target.GetComponent<EnemyBehavior>().dealDamage(damage, name);
                        if (sharp_arrows > 0) {
                            sharp_arrows--;
                        }
                    }
                }
                else
                {
                    // A dead archer frees called but leaves attacking as it is.
                    called = false;
                }
            }
            else
            {
                // When out of range or at a chest, both flags are cleared so that FixedUpdate can
                // start a fresh cycle.
                called = false;
                attacking = false;
            }
        }
    }

    public void showOwnSlashEffect()
    {
        // The swing sound plays only while HeroVariables.fxActive is on.
        if (variables.GetComponent<HeroVariables>().fxActive)
        {
            audio.clip = swing;
            audio.Play();
        }
    }

    /// <summary>
    /// Hits are ignored while dead. A lethal hit can push lifes below 0, for example 10 - 12 = -2,
    /// which sets death and animator state 3. FixedUpdate's bar step then raises lifes to 0. Every
    /// hit taken while alive shows the damage number and the slash effect.
    /// </summary>
    public void dealDamage(int damage)
    {
        if (!death)
        {
            if ((lifes - damage) > 0)
            {
                lifes -= damage;
            }
            else
            {
                lifes -= damage;
                death = true;
                animator.SetInteger("AnimState", 3);
            }

            damageEffect.GetComponent<DamageTextbar>().showDamage(damage);// activar damagebar
            slashEffect.active = true;
        }
    }

    /// <summary>
    /// This rereads lvl and rebuilds maxLifes the same way Start does (5*(2*lvl - 3)), then refills
    /// health. It does not clear death; restoreHero does that.
    /// </summary>
    public void restoreLife()
    {
        lvl = variables.GetComponent<HeroVariables>().archerLvl;
        if (lvl != 0)
        {
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                maxLifes = (first + second);
            }
        }
        maxLifes *= 5;
        lifes = maxLifes;
        upgradeEffect.active = true;
    }

    /// <summary>
    /// Same refill as restoreLife, but it shows the heal effect instead of the upgrade effect.
    /// </summary>
    public void restoreLifeByMage()
    {
        lvl = variables.GetComponent<HeroVariables>().archerLvl;
        if (lvl != 0)
        {
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                maxLifes = (first + second);
            }
        }
        maxLifes *= 5;
        lifes = maxLifes;
        healEffect.active = true;
    }

    /// <summary>
    /// The sum is capped at maxSp and saved right away. For example, sp 40 with maxSp 49 plus 20
    /// gives 49.
    /// </summary>
    public void increaseSp(int value)
    {
        if((sp+value) <= maxSp)
        {
            sp += value;
        }
        else
        {
            sp = maxSp;
        }
        PlayerPrefs.SetInt("archerSp", sp);
    }

    /// <summary>
    /// The skill fires only on a full bar. It empties and saves SP and grants 12 sharp arrows. From
    /// then on FixedUpdate sets attackTime to 0.2 until the arrows reach 0.
    /// </summary>
    public void specialSkillAbility()
    {
        if (sp == maxSp)
        {
            sp = 0;
            PlayerPrefs.SetInt("archerSp", sp);
            sharp_arrows = 12;
            flameEffect.active = true;
            can_sharpshoot = true;
            variables.GetComponent<HeroVariables>().archerSkillSfx();
        }
    }

    /// <summary>
    /// The cost is charged through HeroVariables first, then health is refilled and the archer
    /// revived. invise stays set for 4 seconds, until removeInvise clears it.
    /// </summary>
    public void restoreHero()
    {
        string name = "Archer";
        variables.GetComponent<HeroVariables>().restoreCost(name);
        restoreLife();
        death = false;
        attacking = false;
        invise = true;
        animator.SetInteger("AnimState", 0);
        StartCoroutine(removeInvise());
        restoreEffect.active = true;
    }
    IEnumerator removeInvise()
    {
        yield return new WaitForSeconds(4);
        invise = false;
    }

    /// <summary>
    /// This revives and refills health without the cost or invise. The damage it computes is only
    /// the base value, and the next FixedUpdate replaces it with the full scaled damage.
    /// </summary>
    public void restoreHeroByPrise()
    {
        death = false;
        attacking = false;
        lvl = variables.GetComponent<HeroVariables>().archerLvl;
        if (lvl != 0)
        {
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                int extra_dmg = 0;
                if (i == (lvl - 2))
                {
                    extra_dmg = first + second;
                }
                damage = (first + second);
                damage += extra_dmg;
            }
        }

        if (lvl != 0)
        {
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                maxLifes = (first + second);
            }
        }
        maxLifes *= 5;
        lifes = maxLifes;
        healEffect.active = true;
    }

    /// <summary>
    /// This fills and saves SP, so the next FixedUpdate sets archerAbility to true.
    /// </summary>
    public void restoreSpByPrise()
    {
        sp = maxSp;
        PlayerPrefs.SetInt("archerSp", sp);
        spEffect.active = true;
    }

    void FixedUpdate()
    {
        // The archer moves and stops with the knight. When the knight stands and an enemy is in
        // range, one attack cycle begins. attacking stays true until exitAnimation, an abandoned
        // shot or the branch below clears it.
        standing = knight.GetComponent<HeroKnightBehavior>().standing;
        // range and is_chest are copied on every step, and makeAttack reads them after its wait.
        range = knight.GetComponent<HeroKnightBehavior>().range;
        chest = knight.GetComponent<HeroKnightBehavior>().is_chest;
        if (standing && !attacking && !death)
        {
            animator.SetInteger("AnimState", 0);
            if(!attacking && range)
            {
                attacking = true;
                StartCoroutine(makeAttack());
            }
        }
        else if (!standing && !death)
        {
            // While moving, a pending attack is dropped only when out of range. In range, the
            // cycle keeps running.
            if (attacking && !range)
            {
                attacking = false;
                called = false;
            }
            animator.SetInteger("AnimState", 1);
        }

        if (!variables)
        {
            // On the step that finds the object, lvl and bow_lvl keep their earlier values; they
            // are read on the steps after.
            variables = GameObject.Find("HeroVariables");
        }
        else
        {
            lvl = variables.GetComponent<HeroVariables>().archerLvl;
            bow_lvl = variables.GetComponent<HeroVariables>().bowLvl;
        }

        // The stats are rebuilt exactly as in Start, but here sp is not reread from PlayerPrefs, a
        // clamped sp is not saved, and lifes is not refilled.
        if (bow_lvl != 0)
        {
            for (int i = 0; i < bow_lvl; ++i) {
                int first = i - 1;
                int second = i;
                int extra_dmg = 0;
                if (i == bow_lvl - 2)
                {
                    extra_dmg = first + second;
                }
                bow_damage = (first + second);
                bow_damage += extra_dmg;
            }
        }
        if (bow_damage < 0) {
            bow_damage = 0;
        }

        if (lvl != 0)
        {
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                int extra_dmg = 0;
                if (i == (lvl - 2))
                {
                    extra_dmg = first + second;
                }
                damage = (first + second);
                damage += extra_dmg;
            }
        }
        if (lvl != 0)
        {
            for (int i = 0; i < lvl; ++i)
            {
                int first = i - 1;
                int second = i;
                maxLifes = (first + second);
            }
        }
        maxLifes *= 5;

        if (lvl < 10)
        {
            maxSp = damage * 7;
        }
        else if (lvl >= 10 && lvl < 20)
        {
            maxSp = damage * 9;
        }
        else if (lvl >= 20 && lvl < 30)
        {
            maxSp = damage * 11;
        }
        else if (lvl >= 30 && lvl < 40)
        {
            maxSp = damage * 13;
        }
        else if (lvl >= 40 && lvl < 50)
        {
            maxSp = damage * 15;
        }
        else if (lvl >= 50 && lvl < 60)
        {
            maxSp = damage * 17;
        }
        else if (lvl >= 60 && lvl < 70)
        {
            maxSp = damage * 19;
        }
        else if (lvl >= 70 && lvl < 80)
        {
            maxSp = damage * 21;
        }
        else if (lvl >= 80 && lvl < 90)
        {
            maxSp = damage * 23;
        }
        else if (lvl >= 90)
        {
            maxSp = damage * 25;
        }
        // This clamp changes sp in memory only; the stored "archerSp" stays unchanged until
        // something else saves it.
        if (sp > maxSp)
        {
            sp = maxSp;
        }
        else if (sp < 0)
        {
            sp = 0;
        }
        if (sp == maxSp)
        {
            variables.GetComponent<HeroVariables>().archerAbility = true;
        }
        else
        {
            variables.GetComponent<HeroVariables>().archerAbility = false;
        }

        if (lvl >= 5 && lvl <= 10)
        {
            damage *= 2;
            damage += lvl;
        }
        else if (lvl > 10 && lvl <= 20)
        {
            damage *= 3;
            damage += lvl;
        }
        else if (lvl > 20 && lvl <= 30)
        {
            damage *= 4;
            damage += lvl;
        }
        else if (lvl > 30 && lvl <= 40)
        {
            damage *= 5;
            damage += lvl;
        }
        else if (lvl > 40 && lvl <= 50)
        {
            damage *= 6;
            damage += lvl;
        }
        else if (lvl > 50 && lvl <= 60)
        {
            damage *= 7;
            damage += lvl;
        }
        else if (lvl > 60 && lvl <= 70)
        {
            damage *= 8;
            damage += lvl;
        }
        else if (lvl > 70 && lvl <= 80)
        {
            damage *= 9;
            damage += lvl;
        }
        else if (lvl > 80 && lvl <= 90)
        {
            damage *= 10;
            damage += lvl;
        }
        else if (lvl > 90 && lvl <= 100)
        {
            damage *= 20;
            damage += lvl;
        }
        else if (lvl > 100 && lvl <= 200)
        {
            damage *= 30;
            damage += lvl;
        }
        else if (lvl > 200 && lvl <= 300)
        {
            damage *= 40;
            damage += lvl;
        }
        else if (lvl > 300 && lvl <= 400)
        {
            damage *= 50;
            damage += lvl;
        }
        else if (lvl > 400 && lvl <= 500)
        {
            damage *= 60;
            damage += lvl;
        }
        else if (lvl > 500 && lvl <= 600)
        {
            damage *= 70;
            damage += lvl;
        }
        else if (lvl > 600 && lvl <= 700)
        {
            damage *= 80;
            damage += lvl;
        }
        else if (lvl > 700 && lvl <= 800)
        {
            damage *= 90;
            damage += lvl;
        }
        else if (lvl > 800 && lvl <= 900)
        {
            damage *= 90;
            damage += lvl;
        }
        else if (lvl > 900)
        {
            damage *= 99;
            damage += lvl;
        }

        //--------------level bow attack
        if (bow_lvl >= 5 && bow_lvl <= 10)
        {
            bow_damage *= 3;
        }
        else if (bow_lvl > 10 && bow_lvl <= 20)
        {
            bow_damage *= 4;
        }
        else if (bow_lvl > 20 && bow_lvl <= 30)
        {
            bow_damage *= 5;
        }
        else if (bow_lvl > 30 && bow_lvl <= 40)
        {
            bow_damage *= 6;
        }
        else if (bow_lvl > 40 && bow_lvl <= 50)
        {
            bow_damage *= 7;
        }
        else if (bow_lvl > 50 && bow_lvl <= 60)
        {
            bow_damage *= 8;
        }
        else if (bow_lvl > 60 && bow_lvl <= 70)
        {
            bow_damage *= 9;
        }
        else if (bow_lvl > 70 && bow_lvl <= 80)
        {
            bow_damage *= 10;
        }
        else if (bow_lvl > 80 && bow_lvl <= 90)
        {
            bow_damage *= 11;
        }
        else if (bow_lvl > 90 && bow_lvl <= 100)
        {
            bow_damage *= 12;
        }
        else if (bow_lvl > 100 && bow_lvl <= 200)
        {
            bow_damage *= 20;
        }
        else if (bow_lvl > 200 && bow_lvl <= 300)
        {
            bow_damage *= 30;
        }
        else if (bow_lvl > 300 && bow_lvl <= 400)
        {
            bow_damage *= 40;
        }
        else if (bow_lvl > 400 && bow_lvl <= 500)
        {
            bow_damage *= 50;
        }
        else if (bow_lvl > 500 && bow_lvl <= 600)
        {
            bow_damage *= 60;
        }
        else if (bow_lvl > 600 && bow_lvl <= 700)
        {
            bow_damage *= 70;
        }
        else if (bow_lvl > 700 && bow_lvl <= 800)
        {
            bow_damage *= 80;
        }
        else if (bow_lvl > 800 && bow_lvl <= 900)
        {
            bow_damage *= 90;
        }
        else if (bow_lvl > 900)
        {
            bow_damage *= 99;
        }
        damage += bow_damage;

        if (damage > 9999)
        {
            damage = 9999;
        }
        //---------------------------update text and ui
        lvlTxt.text = (lvl - 2).ToString();
        dmgTxt.text = (damage).ToString();
        hpTxt.text = lifes + "/" + (maxLifes);
        spTxt.text = sp + "/" + maxSp;

        int barW = 0;
        int spW = 0;

        if (lifes > 0)
        {
            barW = lifes * (176) / maxLifes;
        }
        else
        {
            lifes = 0;
        }

        if (sp > 0)
        {
            spW = sp * (176) / maxSp;
        }
        else
        {
            sp = 0;
        }

        hpBar.sizeDelta = new Vector2(barW, hpBar.sizeDelta.y);
        spBar.sizeDelta = new Vector2(spW, spBar.sizeDelta.y);
        if (lifes < 0)
        {
            lifes = 0;
        }
        //---------------------------update text and ui

        if (sharp_arrows > 0 && can_sharpshoot) {
            // Sharp shooting needs both arrows left and the flag from specialSkillAbility.
            attackTime = 0.2f;
        } else {
            attackTime = basicTime;
            // Once the arrows are gone the flag is cleared, so the short delay returns only after
            // the skill is used again.
            can_sharpshoot = false;
        }

        // This is null when no object is tagged Enemy, which makes makeAttack spend its next cycle
        // on a lookup instead of a shot.
        target = GameObject.FindGameObjectWithTag("Enemy");
    }
}
