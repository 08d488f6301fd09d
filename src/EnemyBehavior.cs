/*
 * Runs one enemy in a Unity battle: it sets the enemy's health and attack damage from the level in
 * a shared HeroVariables object, takes hits from the Knight, Archer and Mage, attacks them on a
 * timer and handles the enemy's death. Start sets provisional values. The first hit through
 * dealDamage or immediateSpecialAttack, while attacking is false, recomputes health from a level-
 * and name-based Fibonacci curve, shows the health UI and starts the startAttack, enemyAttack and
 * findHeroToAttack loop, which schedules itself again after each attack. Special attacks also set
 * stun for 5 seconds, which blocks the enemy's attacks and switches the animator state. When
 * health reaches zero, Death drops coins, spawns the next enemy or notifies the tutorial, and for
 * boss names updates saved counters in PlayerPrefs and may fade to the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// All state lives in fields shared by the Unity callbacks, the public hit methods and the
/// coroutines; attacking, death and stun are the flags that decide which of them act.
/// </summary>
public class EnemyBehavior : MonoBehaviour
{
    /// <summary>
    /// Scene object whose HeroVariables component supplies mobLvl, the three hero active flags and
    /// slot_machine; Start looks it up by name only when it is left unassigned.
    /// </summary>
    public GameObject variables;
    /// <summary>
    /// Popup for damage from the Knight; dealDamage skips it when unset, but the special attack
    /// methods and restoreDamageTextbar use it directly, so it must be assigned before those run.
    /// </summary>
    public GameObject damageEffect;
    /// <summary>
    /// Archer's counterpart of damageEffect, with the same assignment rule.
    /// </summary>
    public GameObject damageEffect_archer;
    /// <summary>
    /// Mage's counterpart of damageEffect, with the same assignment rule.
    /// </summary>
    public GameObject damageEffect_mage;
    /// <summary>
    /// Health bar whose width is lifes scaled to 320; Start replaces any inspector value with the
    /// EnemyHealthBar object found in the scene.
    /// </summary>
    public RectTransform hpBar;
    /// <summary>
    /// Shows name and health as NAME lifes/maxLifes; Start also replaces it by scene lookup.
    /// </summary>
    public Text hpTxt;
    
    /// <summary>
    /// Current health: Start sets a provisional value and the first hit recomputes it by name. A
    /// killing hit can push it below zero, and FixedUpdate clamps it back to 0.
    /// </summary>
    public int lifes;
    /// <summary>
    /// Health as set by the first hit and the divisor for the bar width, so it must be nonzero once
    /// attacking is true, because FixedUpdate divides by it every step from then on.
    /// </summary>
    public int maxLifes;
    /// <summary>
    /// False until the first hit; that hit only sets up stats and starts the attack loop, and later
    /// hits apply damage. Death and restoreDamageTextbar set it back to false.
    /// </summary>
    bool attacking;
    /// <summary>
    /// Seconds between enemy attacks; Start replaces zero with 3.
    /// </summary>
    public float attackTime;
    /// <summary>
    /// Delay in seconds between the first hit and the first enemy attack; Start replaces zero with
    /// 3.
    /// </summary>
    public float idleTime;
    /// <summary>
    /// Damage dealt to a hero per enemy attack, recomputed from mobLvl in Start and on every
    /// FixedUpdate.
    /// </summary>
    public int damage;
    /// <summary>
    /// While true the enemy's attacks are skipped and the animator shows state 2; special attacks
    /// set it and exitStunEffect clears it after 5 seconds.
    /// </summary>
    public bool stun;
    /// <summary>
    /// Set by the killing hit so that later hits deal nothing; restoreDamageTextbar clears it.
    /// </summary>
    public bool death;
    /// <summary>
    /// Compared with fixed names to choose the health curve and the outcome of death; an empty name
    /// becomes ENEMY on the first hit.
    /// </summary>
    public string mobName = "";

    /// <summary>
    /// Cached in Start and written only by Update.
    /// </summary>
    private Animator animator;

    /// <summary>
    /// Handles a normal hit from the hero given by name. The first hit while attacking is false
    /// only sets up health, UI and the attack loop and does not subtract its damage. Later hits
    /// subtract it, play the hit effect, show that hero's popup and slash effect, and start Death
    /// on the hit that brings lifes to zero or below.
    /// </summary>
    public void dealDamage(int damage, string name)
    {
        if (attacking)
        {
            // Hits after death are ignored, so Death is started only once per kill.
            if (!death)
            {
                // A hit that leaves more than 0 only subtracts: 8 lives and damage 3 leave 5,
                // while 3 lives and damage 3 leave 0 and take the else branch.
                if (lifes - damage > 0)
                {
                    lifes -= damage;
                    GetComponent<AnimationBreaker>().StartBasicAttackEffect();
                }
                else
                {
                    // lifes can go negative here, for example 2 - 5 = -3; the next FixedUpdate
                    // sets it back to 0.
                    lifes -= damage;
                    GetComponent<AnimationBreaker>().StartBasicAttackEffect();
                    // death is set before the coroutine starts, so hits that arrive during Death's
                    // 1-second wait are ignored.
                    death = true;
                    StartCoroutine(Death());
                }
                // Each popup is shown only when its reference is set; the slash effect is reached
                // through GameObject.Find by the hero's object name, so that object must exist in
                // the scene.
                if (name == "Knight" && damageEffect)
                {
                    damageEffect.GetComponent<DamageTextbar>().showDamage(damage);
                    GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().showOwnSlashEffect();
                }
                if (name == "Archer" && damageEffect_archer)
                {
                    damageEffect_archer.GetComponent<DamageTextbar>().showDamage(damage);
                    GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().showOwnSlashEffect();
                }
                if (name == "Mage" && damageEffect_mage)
                {
                    damageEffect_mage.GetComponent<DamageTextbar>().showDamage(damage);
                    GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().showOwnSlashEffect();
                }
            }
        }
        else
        {       //first attack
            // Set first so that every later call takes the damage branch; the setup below runs
            // once until attacking is cleared again.
            attacking = true;

            //Variables attributions
            int mobLvl = variables.GetComponent<HeroVariables>().mobLvl;

            //enemy damage calculations
            for (int i = 0; i < mobLvl; i++)
            {
                // Here damage is the method parameter, which hides the field of the same name, so
                // this loop changes only the local value. Each pass assigns 2*i - 1, and the last
                // pass leaves 2*mobLvl - 3, which is 7 at level 5.
                int prev = i - 1;
                int next = i;
                damage = prev + next;
            }

            //enemy lifes calculations
            int fib1life = 0; int fib2life = 1;

            // Regular mob names share one curve: one step fewer than normal mobs below level 18,
            // three fewer from 18 to 23, and five fewer from 24. Health therefore falls at the
            // thresholds: level 17 runs 16 steps for 1597, and level 18 runs 15 steps for 987.
            if (mobName == "SLIME")
            {
                if (mobLvl<18)
                {
                    for (int i = 0; i < mobLvl-1; i++)
                    {
                        // Each pass advances one Fibonacci step, so after n passes lifes is 1, 2,
                        // 3, 5, 8 for n = 1 to 5. With zero passes, such as SLIME at level 1,
                        // lifes keeps the value that Start gave it.
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl>=18 && mobLvl<24)
                {
                    // Level 20 runs 17 passes, which gives 2584.
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }else if (mobLvl >=24)
                {
                    // Level 24 runs 19 passes, which gives 6765, below the 10946 of level 23.
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }else if (mobName == "DUMMY DROPS")
            {
                // Same three-band curve as SLIME.
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "DROPS")
            {
                // Same three-band curve as SLIME.
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "GODOT")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "BATTO")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "GLINT")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "FLYBY")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "SLIMES")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "BOSS PORRO") //bosses lvl bonus
            {
                // Bosses take extra steps; mobLvl + 1 passes means level 5 gives 13 lives against
                // 8 for a normal mob.
                for (int i = 0; i < (mobLvl+1); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS WASP")
            {
                for (int i = 0; i < (mobLvl+1); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS NIGHTSNAKE")
            {
                // mobLvl + 2 passes: level 5 gives 21 lives.
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS OWLIN")
            {
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS KUMA")
            {
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS TAURUS")
            {
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else
            {
                // Any name not listed, including an empty one, gets mobLvl passes, which is the
                // same rule Start used: level 5 gives 8.
                for (int i = 0; i < mobLvl; i++)              //NORMAL MOBS
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }

            // maxLifes is copied before the clamp below, so it keeps the unclamped value that
            // later divides the bar width.
            maxLifes = lifes;

            // This runs after the health curve is chosen, so a blank name uses the normal-mob
            // curve, is displayed as ENEMY and stays ENEMY for the name checks in Death.
            if (mobName == "")
            {
                mobName = "ENEMY";
            }
            // lifes is below 1 here only when no pass ran and the earlier value was already below
            // 1.
            if (lifes < 1)
            {
                lifes = 0;
            }
            //update hp_txt       
            hpTxt.text = mobName + " " + lifes + "/" + maxLifes;

            //update hp bar
            // Precondition: maxLifes must be nonzero here. At level 5, for example, 8 of 8 lives
            // gives the full width of 320.
            hpBar.sizeDelta = new Vector2((lifes * 320) / maxLifes, hpBar.sizeDelta.y);

            // initialize idle->attack timer
            StartCoroutine(startAttack());
        }
    }

    /// <summary>
    /// Handles a special attack from the hero given by name. Unlike dealDamage, a first hit both
    /// sets up the enemy and applies specialdamage in the same call. Every call also stuns the
    /// enemy.
    /// </summary>
    public void immediateSpecialAttack(int specialdamage, string name)
    {
        if (!attacking)
        {       //first attack, but cool mechanic
            // The setup below repeats the first-hit setup in dealDamage line for line, so any
            // change to a health curve has to be made in both places to keep the two entry points
            // consistent.
            attacking = true;

            //Variables attributions
            int mobLvl = variables.GetComponent<HeroVariables>().mobLvl;

            //enemy damage calculations
            for (int i = 0; i < mobLvl; i++)
            {
                // No parameter is named damage here, so this loop writes the field: 2*mobLvl - 3,
                // which is 7 at level 5, until FixedUpdate recomputes and halves it on its next
                // step.
                int prev = i - 1;
                int next = i;
                damage = prev + next;
            }

            //enemy lifes calculations
            int fib1life = 0; int fib2life = 1;

            if (mobName == "SLIME")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "DUMMY DROPS")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "DROPS")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "GODOT")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "BATTO")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "GLINT")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "FLYBY")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "SLIMES")
            {
                if (mobLvl < 18)
                {
                    for (int i = 0; i < mobLvl - 1; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 18 && mobLvl < 24)
                {
                    for (int i = 0; i < mobLvl - 3; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
                else if (mobLvl >= 24)
                {
                    for (int i = 0; i < mobLvl - 5; i++)
                    {
                        lifes = fib1life + fib2life;
                        fib1life = fib2life;
                        fib2life = lifes;
                    }
                }
            }
            else if (mobName == "BOSS PORRO") //bosses lvl bonus
            {
                for (int i = 0; i < (mobLvl + 1); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS WASP")
            {
                for (int i = 0; i < (mobLvl + 1); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS NIGHTSNAKE")
            {
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS OWLIN")
            {
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS KUMA")
            {
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else if (mobName == "BOSS TAURUS")
            {
                for (int i = 0; i < (mobLvl + 2); i++)
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }
            else
            {
                for (int i = 0; i < mobLvl; i++)              //NORMAL MOBS
                {
                    lifes = fib1life + fib2life;
                    fib1life = fib2life;
                    fib2life = lifes;
                }
            }

            // maxLifes is set only here and in dealDamage, so it stays fixed for the rest of this
            // enemy's life.
            maxLifes = lifes;

            if (mobName == "")
            {
                mobName = "ENEMY";
            }
            if (lifes < 1)
            {
                lifes = 0;
            }
            //update hp_txt       
            hpTxt.text = mobName + " " + lifes + "/" + maxLifes;

            //update hp bar
            hpBar.sizeDelta = new Vector2((lifes * 320) / maxLifes, hpBar.sizeDelta.y);

            // The idle timer starts before the special damage below is applied, so it is started
            // even when this hit kills.
            StartCoroutine(startAttack());
        }

        // Every special attack stuns for 5 seconds, and the stun is set even if the enemy is
        // already dead. A new stun restarts the timer.
        stun = true;
        // StopCoroutine with a string stops only coroutines started with the same string, which is
        // why both calls use the name form.
        StopCoroutine("exitStunEffect");
        StartCoroutine("exitStunEffect");

        if (!death)
        {
            // Same kill rule as dealDamage: a result of 0 or less sets death and starts Death
            // once.
            if (lifes - specialdamage > 0)
            {
                lifes -= specialdamage;
                GetComponent<AnimationBreaker>().StartBasicAttackEffect();

            }
            else
            {
                lifes -= specialdamage;
                GetComponent<AnimationBreaker>().StartBasicAttackEffect();
                death = true;
                StartCoroutine(Death());
            }
            // Unlike dealDamage, the popups are used directly here, so each must be assigned; the
            // Archer gets only the number, with no slash effect call.
            if (name == "Knight")
            {
                damageEffect.GetComponent<DamageTextbar>().showDamage(specialdamage);
                GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().showOwnSlashEffect();
            }
            if (name == "Archer")
            {
                damageEffect_archer.GetComponent<DamageTextbar>().showDamage(specialdamage);
            }
            if (name == "Mage")
            {
                damageEffect_mage.GetComponent<DamageTextbar>().showDamage(specialdamage);
                GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().showOwnSlashEffect();
            }
        }
    }


    /// <summary>
    /// Special attack for an enemy that is already set up: it stuns for 5 seconds and applies
    /// damage but never runs the first-hit setup, so if it comes before any hit it works on the
    /// health that Start computed.
    /// </summary>
    public void dealSpecialAttack(int damage, string name)
    {
        // stun is set first, so the enemy is stunned even when death makes the rest do nothing.
        stun = true;
        // Stopping the pending timer before starting a new one leaves only the latest, so stun
        // ends 5 seconds after the last special hit.
        StopCoroutine("exitStunEffect");
        StartCoroutine("exitStunEffect");

        if (!death)
        {
            // Here damage is the parameter, not the field used for the enemy's own attacks.
            if (lifes - damage > 0)
            {
                lifes -= damage;
                GetComponent<AnimationBreaker>().StartBasicAttackEffect();
            }
            else
            {
                lifes -= damage;
                GetComponent<AnimationBreaker>().StartBasicAttackEffect();
                death = true;
                StartCoroutine(Death());
            }
            if (name == "Knight")
            {
                damageEffect.GetComponent<DamageTextbar>().showDamage(damage);
                GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().showOwnSlashEffect();
            }
            // The Archer gets only the popup here, with no slash effect.
            if (name == "Archer")
            {
                damageEffect_archer.GetComponent<DamageTextbar>().showDamage(damage);
            }
            if (name == "Mage")
            {
                damageEffect_mage.GetComponent<DamageTextbar>().showDamage(damage);
                GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().showOwnSlashEffect();
            }
        }
    }

    /// <summary>
    /// Clears stun after 5 seconds; it is always started and stopped by its string name, so that
    /// the special attack methods can cancel a pending one.
    /// </summary>
    IEnumerator exitStunEffect()
    {
        yield return new WaitForSeconds(5f);
        stun = false;
    }

    /// <summary>
    /// Started once per first hit; it waits idleTime before the first attack cycle.
    /// </summary>
    IEnumerator startAttack()
    {
        yield return new WaitForSeconds(idleTime);
        StartCoroutine(enemyAttack());
    }
    /// <summary>
    /// One cycle of the attack loop: it waits attackTime, counts the active heroes and passes the
    /// count to findHeroToAttack, which starts the next cycle. The loop does not check stun, death
    /// or attacking itself; stun is checked for each target.
    /// </summary>
    IEnumerator enemyAttack()
    {
        yield return new WaitForSeconds(attackTime);
        bool knightActive = variables.GetComponent<HeroVariables>().knightActive;
        bool archerActive = variables.GetComponent<HeroVariables>().archerActive;
        bool mageActive = variables.GetComponent<HeroVariables>().mageActive;
        // totalHeroes is 0 to 3 and becomes the exclusive upper bound of the random index.
        int totalHeroes = 0;

        if (knightActive)
        {
            totalHeroes += 1;
        }
        if (archerActive)
        {
            totalHeroes += 1;
        }
        if (mageActive)
        {
            totalHeroes += 1;
        }

        findHeroToAttack(totalHeroes);
    }

    /// <summary>
    /// Maps a random index below total to one hero and deals damage unless the enemy is stunned or
    /// that hero is dead or invisible. A blocked target is not replaced, so that cycle misses.
    /// Either way it starts enemyAttack again, so the loop goes on.
    /// </summary>
    private void findHeroToAttack(int total)
    {
        // The integer form of Random.Range excludes its upper bound. With all three heroes active,
        // 0 is the Knight, 1 splits evenly between Archer and Mage, and 2 is the Mage, so the Mage
        // is picked half the time, the Knight a third and the Archer a sixth.
        int random = UnityEngine.Random.Range(0, total);

        // Index 0 always means the Knight, whether or not knightActive is set; with only Archer
        // and Mage active, total is 2 and 0 still targets the Knight.
        if (random == 0) //knight
        {
            if (!stun)
            {
                // This local death holds the Knight's flag and hides the enemy's own death field
                // inside this block.
                bool death = GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().death;
                bool invisibility = GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().invise;
                if (!death && !invisibility)
                {
                    GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().dealDamage(damage);
                }
            }
        }
        else if (random == 1)
        {
            // Index 1 reads the flags again to decide who it means: the only active one of Archer
            // and Mage, or a coin flip when both are active.
            bool archerActive = variables.GetComponent<HeroVariables>().archerActive;
            bool mageActive = variables.GetComponent<HeroVariables>().mageActive;

            if (archerActive && !mageActive)
            {
                bool invisibility = GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().invise;
                if (!stun && !GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().death && !invisibility)
                {
                    GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().dealDamage(damage);
                }
            }
            else if (!archerActive && mageActive)
            {
                bool invisibility = GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().invise;
                if (!stun && !GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().death && !invisibility)
                {
                    GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().dealDamage(damage);
                }
            }
            else if (archerActive && mageActive)
            {
                // Two values only: 0 picks the Archer and 1 picks the Mage.
                int random2 = UnityEngine.Random.Range(0, 2);
                if (random2 == 0)       //archer
                {
                    bool invisibility = GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().invise;
                    if (!stun && !GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().death && !invisibility)
                    {
                        GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().dealDamage(damage);
                    }
                }
                else if (random2 == 1)          //mage
                {
                    bool invisibility = GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().invise;
                    if (!stun && !GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().death && !invisibility)
                    {
                        GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().dealDamage(damage);
                    }
                }
            }
        }
        else
        {
            // Index 2 occurs only when all three heroes are active.
            bool invisibility = GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().invise;
            if (!stun && !GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().death && !invisibility)    //this is ALWAYS mage, always has to be in the else
            {
                GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().dealDamage(damage);
            }
        }

        // Reached on every path, so the loop continues after misses and stuns.
        StartCoroutine(enemyAttack());
    }

    /// <summary>
    /// Runs once per kill. After 1 second it plays the explosion, hides this enemy, clears
    /// attacking, drops coins for the current level, and then either spawns the next enemy or, for
    /// DUMMY DROPS, notifies the tutorial. Boss names also update saved progress.
    /// </summary>
    IEnumerator Death()
    {
        // Found before the 1-second wait and used after it, so the EnemyExplosion object must
        // exist.
        GameObject explosion = GameObject.Find("EnemyExplosion");
        yield return new WaitForSeconds(1f);
        explosion.GetComponent <AnimationBreaker>().StartBasicAttackEffect();
        // The code below still runs after this line, because nothing below yields.
        this.gameObject.active = false;

        // Cleared so that the next hit on this component runs the first-hit setup again.
        attacking = false;

        //Define next enemy attributes
        int mobLvl = variables.GetComponent<HeroVariables>().mobLvl;
        // slot_machine changes only the BOSS PORRO outcome below.
        bool slot = variables.GetComponent<HeroVariables>().slot_machine;

        //Drop the coins
        GameObject.Find("CoinBehavior").GetComponent<CoinBehavior>().coinsDrop(mobLvl);

        //Spawn next enemy
        if (mobName != "DUMMY DROPS")
        {
            // Every other name, bosses included, spawns a next enemy before the boss handling
            // below.
            GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>().spawnNewEnemy();
        }else if (mobName == "DUMMY DROPS")
        {
            GameObject.Find("TutorialTab").GetComponent<TutorialBehavior>().dummyDropsKilled();
        }


        // PlayerPrefs.GetInt returns 0 for a missing key, so the first boss kill stores dungeonLvl
        // 3 and stageNum 1.
        if (mobName == "BOSS PORRO")
        {
            // Without slot_machine, Porro advances the counters but stays in the scene and passes
            // control to the tutorial instead of fading.
            if (!slot)  //no slot boss abilities!
            {
                int dungeon = PlayerPrefs.GetInt("dungeonLvl");
                PlayerPrefs.SetInt("dungeonLvl", dungeon + 3);
                int number = PlayerPrefs.GetInt("stageNum");
                PlayerPrefs.SetInt("stageNum", number + 1);

                GameObject.Find("TutorialTab").GetComponent<TutorialBehavior>().tellAboutCostAndSlots();

            }
            else
            {
                int dungeon = PlayerPrefs.GetInt("dungeonLvl");
                PlayerPrefs.SetInt("dungeonLvl", dungeon + 3);
                int number = PlayerPrefs.GetInt("stageNum");
                PlayerPrefs.SetInt("stageNum", number + 1);

                // The next scene name comes from LevelDetails and is set on Fading before FadeIn
                // is called.
                string nextLevel = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().nextSceneName;
                GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = nextLevel;
                GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
            }
        }
        // Each remaining boss does what Porro does with slot_machine set: dungeonLvl goes up by 3,
        // stageNum goes up by 1, and the scene fades to the next one.
        if (mobName == "BOSS WASP")
        {
            int dungeon = PlayerPrefs.GetInt("dungeonLvl");
            PlayerPrefs.SetInt("dungeonLvl", dungeon + 3);
            int number = PlayerPrefs.GetInt("stageNum");
            PlayerPrefs.SetInt("stageNum", number + 1);

            string nextLevel = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().nextSceneName;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = nextLevel;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
        }
        if (mobName == "BOSS NIGHTSNAKE")
        {
            int dungeon = PlayerPrefs.GetInt("dungeonLvl");
            PlayerPrefs.SetInt("dungeonLvl", dungeon + 3);
            int number = PlayerPrefs.GetInt("stageNum");
            PlayerPrefs.SetInt("stageNum", number + 1);

            string nextLevel = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().nextSceneName;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = nextLevel;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
        }
        if (mobName == "BOSS OWLIN")
        {
            int dungeon = PlayerPrefs.GetInt("dungeonLvl");
            PlayerPrefs.SetInt("dungeonLvl", dungeon + 3);
            int number = PlayerPrefs.GetInt("stageNum");
            PlayerPrefs.SetInt("stageNum", number + 1);

            string nextLevel = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().nextSceneName;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = nextLevel;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
        }
        if (mobName == "BOSS KUMA")
        {
            int dungeon = PlayerPrefs.GetInt("dungeonLvl");
            PlayerPrefs.SetInt("dungeonLvl", dungeon + 3);
            int number = PlayerPrefs.GetInt("stageNum");
            PlayerPrefs.SetInt("stageNum", number + 1);

            string nextLevel = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().nextSceneName;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = nextLevel;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
        }
        if (mobName == "BOSS TAURUS")
        {
            int dungeon = PlayerPrefs.GetInt("dungeonLvl");
            PlayerPrefs.SetInt("dungeonLvl", dungeon + 3);
            int number = PlayerPrefs.GetInt("stageNum");
            PlayerPrefs.SetInt("stageNum", number + 1);

            string nextLevel = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().nextSceneName;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = nextLevel;
            GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
        }


    }

    /// <summary>
    /// Resets death, attacking and stun so that the next hit is treated as a first hit, and hides
    /// all three damage popups; all three references must be assigned.
    /// </summary>
    public void restoreDamageTextbar()
    {
        death = false;
        attacking = false;
        stun = false;
        damageEffect.GetComponent<DamageTextbar>().hideDamage();
        damageEffect_archer.GetComponent<DamageTextbar>().hideDamage();
        damageEffect_mage.GetComponent<DamageTextbar>().hideDamage();
    }

    // Start is called before the first frame update
    void Start()
    {
        //Find vars
        if (!variables)
        {
            // Filled only when the inspector left it empty; every later read of mobLvl and the
            // hero flags goes through it.
            variables = GameObject.Find("HeroVariables");
        }

        //Animator vars
        animator = GetComponent<Animator>();

        //Hp UI find
        hpBar = GameObject.Find("EnemyHealthBar").GetComponent<RectTransform>();
        // The health UI is always taken from the scene by name, which overrides any inspector
        // value.
        hpTxt = GameObject.Find("hp_txt").GetComponent<UnityEngine.UI.Text>();

        //Attack time caution
        if (attackTime==0)
        {
            // A zero time is treated as unset and replaced by 3 seconds.
            attackTime = 3f;
        }
        if (idleTime==0)
        {
            idleTime = 3f;
        }

        //Variables attributions
        int mobLvl = variables.GetComponent<HeroVariables>().mobLvl;

        //enemy damage calculations
        for (int i = 0; i < mobLvl; i++)
        {
            // Each pass sets 2*i - 1, so after the loop damage is 2*mobLvl - 3; at mobLvl 0 the
            // loop does not run and the field keeps its previous value.
            int prev = i - 1;
            int next = i;
            damage = prev + next;
        }
        // damage/2 is integer division that truncates toward zero before rounding, so RoundToInt
        // receives a whole number: level 5 gives 7/2 = 3, and level 1 gives -1/2 = 0.
        damage = Mathf.RoundToInt(damage/2);
        if (damage<1)
        {
            // Level 1 ends here at 1, because -1/2 is 0.
            damage = 1;
        }

        //enemy lifes calculations
        int fib1life = 0; int fib2life = 1;
        // Provisional health from mobLvl Fibonacci steps, the normal-mob rule; maxLifes is not set
        // here, and the first hit recomputes both by name.
        for (int i = 0; i<mobLvl; i++)
        {
            lifes = fib1life + fib2life;
            fib1life = fib2life;
            fib2life = lifes;
        }

    }

    /// <summary>
    /// Runs on every physics step: it clamps negative health, recomputes damage from the current
    /// mobLvl, and, once the enemy has been hit, refreshes the health text and bar.
    /// </summary>
    void FixedUpdate()
    {
        // A killing hit can leave lifes negative; this sets it back to 0 for the display and for
        // later checks.
        if (lifes<0)
        {
            lifes = 0;
        }
        // Because damage is recomputed here every step, a change to mobLvl changes damage on the
        // next step without any setup call.
        int mobLvl = variables.GetComponent<HeroVariables>().mobLvl;

        //enemy damage calculations
        for (int i = 0; i < mobLvl; i++)
        {
            int prev = i - 1;
            int next = i;
            damage = prev + next;
        }
        damage = Mathf.RoundToInt(damage / 2);
        if (damage < 1)
        {
            damage = 1;
        }

        // Before the first hit maxLifes may not be set yet, so the UI refresh, which divides by
        // it, is skipped.
        if (attacking)
        {
            if (lifes < 1)
            {
                lifes = 0;
            }
            //update hp_txt       
            hpTxt.text = mobName + " " + lifes + "/" + maxLifes;

            //update hp bar
            // The bar width is lifes scaled to a full width of 320 using integer math. For
            // example, 5 of 8 lives gives 200.
            hpBar.sizeDelta = new Vector2((lifes * 320) / maxLifes, hpBar.sizeDelta.y);
        }
    }

    /// <summary>
    /// Runs every frame and sets AnimState from stun alone; this class never sets the attack state
    /// 1.
    /// </summary>
    private void Update()
    {

        //STATE 0 = IDLE
        //STATE 1 = ATTACK
        //STATE 2 = STUNNED
        if (stun)
        {
            animator.SetInteger("AnimState", 2);
        }
        else
        {
            animator.SetInteger("AnimState", 0);
        }
    }

}
