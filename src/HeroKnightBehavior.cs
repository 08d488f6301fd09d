/*
 * Runs the knight hero: its stats, its automatic melee attacks, and its health and special gauge
 * display. Stats come from the knight and sword levels on the HeroVariables object, computed in
 * Start and again in every FixedUpdate, so level changes apply at once. Trigger contact with
 * enemies or chests sets the standing and range flags. FixedUpdate then starts the makeAttack
 * coroutine, and the attacking flag holds back another until exitAnimation or leaving the trigger
 * clears it. The gauge is saved in PlayerPrefs under knightSp, and Update decides game over from
 * the knight's death together with whichever allies exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroKnightBehavior : MonoBehaviour {
    public GameObject variables;
    
    public GameObject damageEffect, slashEffect, ownSlashEffect, upgradeEffect, restoreEffect, 
    healEffect, spEffect, flameEffect;
    
    public Text enemyHp;

    /// <summary>
    /// Seconds between scheduling an attack in FixedUpdate and the hit landing in makeAttack.
    /// </summary>
    private float attackTime = 0.7f;

    private Animator animator;

    public bool standing, attacking;
    public bool is_chest;

    public int lvl, sword_lvl;
    public int damage, sword_damage, maxLifes, lifes;
    
    public int sp, maxSp;

    /// <summary>
    /// range is read by the background scroller, which stops while it is true. invise is raised for
    /// four seconds after a paid revive.
    /// </summary>
    public bool death, range, invise;

    public RectTransform hpBar, spBar;
    public Text hpTxt, spTxt, lvlTxt, dmgTxt;

    /// <summary>
    /// Armed by spending a full gauge. The next enemy contact or standing call to
    /// specialSkillAbility uses it for a double-damage hit and disarms it.
    /// </summary>
    public bool can_bash;

    /// <summary>
    /// Last enemy touched. makeAttack and specialSkillAbility hit this object, and leaving the
    /// trigger does not clear it.
    /// </summary>
    private GameObject target;

    public bool game_over;

    public AudioSource audio;
    public AudioClip swing;

    void Start () {
        if (!variables) { variables = GameObject.Find("HeroVariables"); }
        lvl = variables.GetComponent<HeroVariables>().knightLvl;
        sword_lvl = variables.GetComponent<HeroVariables>().swordLvl;
        
        animator = GetComponent<Animator>();
        
        // Only the last pass sets the value. With i = sword_lvl - 1 it becomes 2 * sword_lvl - 3,
        // so sword level 4 gives 5. Sword level 1 gives -1, which the next check clamps to 0.
        if (sword_lvl != 0) {
            for (int i = 0; i < sword_lvl; i++) {
                int prev = i-1;
                int next = i;
                int extra = 0;
                
                if (i == sword_lvl-2) {
                    if (prev+next > 0) {
                        extra = prev + next;
                    }
                }
                sword_damage = prev + next;
                sword_damage += extra;
            }
        }

        if (sword_damage < 0) {
            sword_damage = 0;
        }

        // Base damage follows the same rule, 2 * lvl - 3, so level 5 gives 7. At level 0 the loop
        // is skipped and damage keeps its earlier value.
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i-1;
                int next = i;
                int extra = 0;
                
                if (i == lvl-2) {
                    if (prev+next > 0) {
                        extra = prev + next;
                    }
                }
                damage = prev + next;
                damage += extra;
            }
        }
        
        
        // Health is the last pass's 2 * lvl - 3 times five, so level 5 gives 35. The knight starts
        // at full health.
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i-1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes *= 5;
        lifes = maxLifes;

        // The gauge size uses base damage before the level multiplier and sword bonus below are
        // applied. Level 5 gives 7 * 7 = 49.
        if (lvl < 10) {
            maxSp = damage * 7;
        } else if (lvl >= 10 && lvl < 20) {
            maxSp = damage * 9;
        } else if (lvl >= 20 && lvl < 30) {
            maxSp = damage * 11;
        } else if (lvl >= 30 && lvl < 40) {
            maxSp = damage * 13;
        } else if (lvl >= 40 && lvl < 50) {
            maxSp = damage * 15;
        } else if (lvl >= 50 && lvl < 60) {
            maxSp = damage * 17;
        } else if (lvl >= 60 && lvl < 70) {
            maxSp = damage * 19;
        } else if (lvl >= 70 && lvl < 80) {
            maxSp = damage * 21;
        } else if (lvl >= 80 && lvl < 90) {
            maxSp = damage * 23;
        } else if (lvl >= 90) {
            maxSp = damage * 25;
        }

        // The saved gauge is clamped into 0..maxSp and written back, so a value saved under a
        // larger cap cannot exceed the current one.
        sp = PlayerPrefs.GetInt("knightSp");

        if (sp > maxSp) { 
            sp = maxSp;
            PlayerPrefs.SetInt("knightSp", sp);
        } else if (sp <= 0) {
            sp = 0;
            PlayerPrefs.SetInt("knightSp", sp);
        }
        // HeroVariables.knightAbility mirrors whether the gauge is full.
        if (sp == maxSp){
            variables.GetComponent<HeroVariables>().knightAbility = true;
        } else {
            variables.GetComponent<HeroVariables>().knightAbility = false;
        }
        // Each level band multiplies base damage and adds the level, and below level 5 nothing
        // changes. Level 5 gives 7 * 2 + 5 = 19.
        if (lvl >=5 && lvl<=10)
        {
            damage *= 2;
            damage += lvl;
        } 
        else if (lvl>10 && lvl<=20){
            damage *= 3;
            damage += lvl;
        }
        else if (lvl >20 && lvl<=30){
            damage *= 4;
            damage += lvl;
        }
        else if (lvl>30 && lvl<=40){
            damage *= 5;
            damage += lvl;
        } 
        else if (lvl>40 && lvl<=50){
            damage *= 6;
            damage += lvl;
        }
        else if (lvl>50 && lvl<=60){
            damage *= 7;
            damage += lvl;
        }
        else if (lvl>60 && lvl<=70){
            damage *= 8;
            damage += lvl;
        }
        else if (lvl>70 && lvl<=80){
            damage *= 9;
            damage += lvl;
        } else if (lvl>80 && lvl<=90){
            damage *= 10;
            damage += lvl;
        } else if (lvl>90 && lvl<=100){
            damage *= 20;
            damage += lvl;
        } else if (lvl>100 && lvl<=200){
            damage *= 30;
            damage += lvl;
        } else if (lvl>200 && lvl<=300){
            damage *= 40;
            damage += lvl;
        } else if (lvl>300 && lvl<=400){
            damage *= 50;
            damage += lvl;
        } else if (lvl>400 && lvl<=500){
            damage *= 60;
            damage += lvl;
        } else if (lvl>500 && lvl<=600){
            damage *= 70;
            damage += lvl;
        } else if (lvl>600 && lvl<=700){
            damage *= 80;
            damage += lvl;
        } else if (lvl>700 && lvl<=800){
            damage *= 90;
            damage += lvl;
        } else if (lvl>800 && lvl<=900){
            damage *= 90;
            damage += lvl;
        } else if (lvl>900){
            damage *= 99;
            damage += lvl;
        }

        // Sword damage has its own band multipliers with no level added, and below sword level 5
        // it stays unscaled. Sword level 5 gives 7 * 3 = 21.
        if (sword_lvl >=5 && sword_lvl<=10)
        {
            sword_damage *= 3;
        } 
        else if (sword_lvl>10 && sword_lvl<=20){
            sword_damage *= 4;
        }
        else if (sword_lvl >20 && sword_lvl<=30){
            sword_damage *= 5;
        }
        else if (sword_lvl>30 && sword_lvl<=40){
            sword_damage *= 6;
        } 
        else if (sword_lvl>40 && sword_lvl<=50){
            sword_damage *= 7;
        }
        else if (sword_lvl>50 && sword_lvl<=60){
            sword_damage *= 8;
        }
        else if (sword_lvl>60 && sword_lvl<=70){
            sword_damage *= 9;
        }
        else if (sword_lvl>70 && sword_lvl<=80){
            sword_damage *= 10;
        } else if (sword_lvl>80 && sword_lvl<=90){
            sword_damage *= 11;
        } else if (sword_lvl>90 && sword_lvl<=100){
            sword_damage *= 12;
        } else if (sword_lvl>100 && sword_lvl<=200){
            sword_damage *= 20;
        } else if (sword_lvl>200 && sword_lvl<=300){
            sword_damage *= 30;
        } else if (sword_lvl>300 && sword_lvl<=400){
            sword_damage *= 40;
        } else if (sword_lvl>400 && sword_lvl<=500){
            sword_damage *= 50;
        } else if (sword_lvl>500 && sword_lvl<=600){
            sword_damage *= 60;
        } else if (sword_lvl>600 && sword_lvl<=700){
            sword_damage *= 70;
        } else if (sword_lvl>700 && sword_lvl<=800){
            sword_damage *= 80;
        } else if (sword_lvl>800 && sword_lvl<=900){
            sword_damage *= 90;
        } else if (sword_lvl>900){
            sword_damage *= 99;
        }
        
        // Level 5 with sword level 5 gives 19 + 21 = 40, and the total is capped at 9999 below.
        damage += sword_damage;
        
        if (damage > 9999)
        {
            damage = 9999;
        }
        
        // The level label shows two less than the stored level.
        lvlTxt.text = "" + (lvl-2);
        dmgTxt.text = "" + damage;
        hpTxt.text = "" + lifes + "/" + maxLifes;
        spTxt.text = "" + sp + "/" + maxSp;

        var hp_x_size = 0;
        var sp_x_size = 0;
        
        // Bars are at most 176 units wide, scaled by integer division. For example, 20 of 35
        // health gives 3520 / 35 = 100. A value of zero or below gives width 0 and skips the
        // division.
        if (lifes > 0){
            hp_x_size = lifes * 176 / maxLifes;
        } else {
            lifes = 0;
        }
        
        if (sp > 0 ){
            sp_x_size = sp * 176 / maxSp;
        } else {
            sp = 0;
        }

        hpBar.sizeDelta = new Vector2(hp_x_size, hpBar.sizeDelta.y);
        spBar.sizeDelta = new Vector2(sp_x_size, spBar.sizeDelta.y);
    }
    
    /// <summary>
    /// Enemy contact lands a hit at once, or the armed bash at double damage through
    /// immediateSpecialAttack. It then sets standing so FixedUpdate keeps attacking on a timer.
    /// </summary>
    void OnTriggerEnter2D(Collider2D target) {
        if (target.gameObject.tag == "Enemy"){
            standing = true;
            this.target = target.gameObject;
            string heroName = "Knight";
            if (!can_bash){
                target.GetComponent<EnemyBehavior>().dealDamage(damage, heroName);
            } else {
                int spAttack = damage * 2;
                target.GetComponent<EnemyBehavior>().immediateSpecialAttack(spAttack, heroName);
                can_bash = false;
            }
            range = true;
        }
        
        // A chest also halts the knight and starts the chest's own timer, but is_chest keeps
        // makeAttack from striking anything.
        if (target.gameObject.tag == "Chest"){
            target.GetComponent<ChestBehavior>().startDeathTimer();
            is_chest = true;
            standing = true;
            range = true;
        }

        // A dummy chest halts the knight like a chest, without starting any timer.
        if (target.gameObject.tag == "DummyChest"){
            is_chest = true;
            standing = true;
            range = true;
        }
    }
    
    /// <summary>
    /// Leaving any of these clears standing, range and attacking, so FixedUpdate switches to
    /// walking state 1 and the background scrolls again. Leaving an enemy also hides the damage
    /// text and empties the enemy health label.
    /// </summary>
    void OnTriggerExit2D(Collider2D target) {
        if (target.gameObject.tag == "Enemy"){
            attacking = false;
            standing = false;
            damageEffect.GetComponent<DamageTextbar>().hideDamage();
            range = false;
            enemyHp.text = "";
        }
        
        if (target.gameObject.tag == "Chest"){
            is_chest = false;
            attacking = false;
            standing = false;
            range = false;
        }
        if (target.gameObject.tag == "DummyChest"){
            is_chest = false;
            attacking = false;
            standing = false;
            range = false;
        }
    }

    /// <summary>
    /// Returns to state 0 and clears attacking. Until this or a trigger exit runs, FixedUpdate
    /// schedules no further attack.
    /// </summary>
    public void exitAnimation() {
        animator.SetInteger("AnimState", 0);
        attacking = false;
    }
    
    IEnumerator makeAttack(){
        yield return new WaitForSeconds(attackTime);
        
        // Conditions are checked again after the wait, because during it the enemy may have been
        // left, a chest touched or the knight killed.
        if (standing && !is_chest && !death){
            animator.SetInteger("AnimState", 2);
            
            // Hits the enemy the knight last touched.
            string heroName = "Knight";
            
            target.GetComponent<EnemyBehavior>().dealDamage(damage, heroName);
        }
    }

    /// <summary>
    /// The swing sound plays only when fxActive on HeroVariables is on.
    /// </summary>
    public void showOwnSlashEffect(){
        ownSlashEffect.active = true;
        if (variables.GetComponent<HeroVariables>().fxActive){
            audio.clip = swing;
            audio.Play();
        }
    }
    
    /// <summary>
    /// A hit that would bring health to 0 or below sets it to 0, marks death and plays state 3. The
    /// damage number and slash effect show in both cases, and nothing happens while the knight is
    /// already dead.
    /// </summary>
    public void dealDamage(int damage){
        if (!death){
            if (lifes - damage > 0) {
                lifes -= damage;
            } else {
                lifes = 0;
                death = true;
                animator.SetInteger("AnimState", 3);
            }
            damageEffect.GetComponent<DamageTextbar>().showDamage(damage);
            slashEffect.active = true;
        }
    }

    /// <summary>
    /// Recomputes maximum health from the current knight level and refills it. It does not clear
    /// death.
    /// </summary>
    public void restoreLife() {
        lvl = variables.GetComponent<HeroVariables>().knightLvl;
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i-1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes *= 5;
        lifes = maxLifes;
        
        upgradeEffect.active = true;
    }
    
    /// <summary>
    /// Same refill as restoreLife, shown with the heal effect instead.
    /// </summary>
    public void restoreLifeByMage() {
        lvl = variables.GetComponent<HeroVariables>().knightLvl;
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i-1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes *= 5;
        lifes = maxLifes;
        
        healEffect.active = true;
    }

    /// <summary>
    /// Adds to the gauge, stopping at maxSp, and saves it. For example, sp 40 plus 15 with maxSp 49
    /// gives 49.
    /// </summary>
    public void increaseSp(int value){
        if (sp+value <= maxSp) {
            sp += value;
        }
        else {
            sp = maxSp;
        }
        PlayerPrefs.SetInt("knightSp", sp);
    }

    /// <summary>
    /// A full gauge is spent to arm the bash. When standing against an enemy, the attack fires at
    /// once with double damage and uses the bash up.
    /// </summary>
    public void specialSkillAbility(){
        // Spending the full gauge and arming happen first, so when standing against an enemy the
        // second check fires in the same call. A bash armed earlier also fires here once the
        // knight is standing.
        if (sp == maxSp) {
            flameEffect.active = true;
            sp = 0;
            PlayerPrefs.SetInt("knightSp", sp);
            can_bash = true;
            variables.GetComponent<HeroVariables>().swordmanSkillSfx();
        }
        if (can_bash && standing){
            string heroName = "Knight";
            int spAttack = damage * 2;
            target.GetComponent<EnemyBehavior>().dealSpecialAttack(spAttack, heroName);
            can_bash = false;
        }
    }
    
    /// <summary>
    /// A paid revive: it charges through restoreCost, refills health, clears death and gives four
    /// seconds of invise.
    /// </summary>
    public void restoreHero(){
        string heroName = "Knight";
        variables.GetComponent<HeroVariables>().restoreCost(heroName);
        
        restoreLife();
        death = false;
        attacking = false;
        
        invise = true;
        animator.SetInteger("AnimState", 0);
        StartCoroutine(removeInvise());
        
        restoreEffect.active = true;
    }
    
    IEnumerator removeInvise(){
        yield return new WaitForSeconds(4.0f);
        invise = false;
    }

    /// <summary>
    /// Revives and refills health with no cost and no invise period.
    /// </summary>
    public void restoreHeroByPrise(){
        death = false;
        attacking = false;
        
        lvl = variables.GetComponent<HeroVariables>().knightLvl;
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i-1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes *= 5;
        lifes = maxLifes;
        
        healEffect.active = true;
    }
    
    /// <summary>
    /// Fills and saves the gauge. knightAbility follows on the next FixedUpdate.
    /// </summary>
    public void restoreSpByPrise(){
        sp = maxSp;
        PlayerPrefs.SetInt("knightSp", sp);
        spEffect.active = true;
    }
    
    /// <summary>
    /// While standing and alive with no attack pending, shows idle state 0 and starts one delayed
    /// attack. attacking is set first so later steps do not start another.
    /// </summary>
    void FixedUpdate(){
        if (standing && !attacking && !death){
            animator.SetInteger("AnimState", 0);
            
            if (!attacking){
                attacking = true;
                if(!death){
                    StartCoroutine(makeAttack());
                }
            }
        } else {
            // Not standing and not attacking shows walking state 1. A dead knight keeps whatever
            // state was last set, such as 3.
            if (!standing && !attacking && !death){
                animator.SetInteger("AnimState", 1);
            }
        }
        
        // Stats are rebuilt each step with the same formulas as Start, so changes to knightLvl or
        // swordLvl show at once. Current health is kept, not refilled.
        if (!variables) {
            variables = GameObject.Find("HeroVariables");
        } else {
            lvl = variables.GetComponent<HeroVariables>().knightLvl;
            sword_lvl = variables.GetComponent<HeroVariables>().swordLvl;
        }
        
        if (sword_lvl != 0) {
            for (int i = 0; i < sword_lvl; i++) {
                int prev = i-1;
                int next = i;
                int extra = 0;
                
                if (i == sword_lvl-2) {
                    if (prev+next > 0) {
                        extra = prev + next;
                    }
                }
                sword_damage = prev + next;
                sword_damage += extra;
            }
        }

        if (sword_damage < 0) {
            sword_damage = 0;
        }
        
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i-1;
                int next = i;
                int extra = 0;
                
                if (i == lvl-2) {
                    if (prev+next > 0) {
                        extra = prev + next;
                    }
                }
                damage = prev + next;
                damage += extra;
            }
        }
        
        if (lvl != 0) {
            for (int i = 0; i < lvl; i++) {
                int prev = i-1;
                int next = i;
                maxLifes = prev + next;
            }
        }
        maxLifes *= 5;

        if (lvl < 10) {
            maxSp = damage * 7;
        } else if (lvl >= 10 && lvl < 20) {
            maxSp = damage * 9;
        } else if (lvl >= 20 && lvl < 30) {
            maxSp = damage * 11;
        } else if (lvl >= 30 && lvl < 40) {
            maxSp = damage * 13;
        } else if (lvl >= 40 && lvl < 50) {
            maxSp = damage * 15;
        } else if (lvl >= 50 && lvl < 60) {
            maxSp = damage * 17;
        } else if (lvl >= 60 && lvl < 70) {
            maxSp = damage * 19;
        } else if (lvl >= 70 && lvl < 80) {
            maxSp = damage * 21;
        } else if (lvl >= 80 && lvl < 90) {
            maxSp = damage * 23;
        } else if (lvl >= 90) {
            maxSp = damage * 25;
        }
        
        // This clamp does not write PlayerPrefs. The saved gauge changes only where SetInt is
        // called.
        if (sp > maxSp) { 
            sp = maxSp;
        } else if (sp < 0) {
            sp = 0;
        }
        if (sp == maxSp){
            variables.GetComponent<HeroVariables>().knightAbility = true;
        } else {
            variables.GetComponent<HeroVariables>().knightAbility = false;
        }
        
        if (lvl >=5 && lvl<=10)
        {
            damage *= 2;
            damage += lvl;
        } 
        else if (lvl>10 && lvl<=20){
            damage *= 3;
            damage += lvl;
        }
        else if (lvl >20 && lvl<=30){
            damage *= 4;
            damage += lvl;
        }
        else if (lvl>30 && lvl<=40){
            damage *= 5;
            damage += lvl;
        } 
        else if (lvl>40 && lvl<=50){
            damage *= 6;
            damage += lvl;
        }
        else if (lvl>50 && lvl<=60){
            damage *= 7;
            damage += lvl;
        }
        else if (lvl>60 && lvl<=70){
            damage *= 8;
            damage += lvl;
        }
        else if (lvl>70 && lvl<=80){
            damage *= 9;
            damage += lvl;
        } else if (lvl>80 && lvl<=90){
            damage *= 10;
            damage += lvl;
        } else if (lvl>90 && lvl<=100){
            damage *= 20;
            damage += lvl;
        } else if (lvl>100 && lvl<=200){
            damage *= 30;
            damage += lvl;
        } else if (lvl>200 && lvl<=300){
            damage *= 40;
            damage += lvl;
        } else if (lvl>300 && lvl<=400){
            damage *= 50;
            damage += lvl;
        } else if (lvl>400 && lvl<=500){
            damage *= 60;
            damage += lvl;
        } else if (lvl>500 && lvl<=600){
            damage *= 70;
            damage += lvl;
        } else if (lvl>600 && lvl<=700){
            damage *= 80;
            damage += lvl;
        } else if (lvl>700 && lvl<=800){
            damage *= 90;
            damage += lvl;
        } else if (lvl>800 && lvl<=900){
            damage *= 90;
            damage += lvl;
        } else if (lvl>900){
            damage *= 99;
            damage += lvl;
        }

        if (sword_lvl >=5 && sword_lvl<=10)
        {
            sword_damage *= 3;
        } 
        else if (sword_lvl>10 && sword_lvl<=20){
            sword_damage *= 4;
        }
        else if (sword_lvl >20 && sword_lvl<=30){
            sword_damage *= 5;
        }
        else if (sword_lvl>30 && sword_lvl<=40){
            sword_damage *= 6;
        } 
        else if (sword_lvl>40 && sword_lvl<=50){
            sword_damage *= 7;
        }
        else if (sword_lvl>50 && sword_lvl<=60){
            sword_damage *= 8;
        }
        else if (sword_lvl>60 && sword_lvl<=70){
            sword_damage *= 9;
        }
        else if (sword_lvl>70 && sword_lvl<=80){
            sword_damage *= 10;
        } else if (sword_lvl>80 && sword_lvl<=90){
            sword_damage *= 11;
        } else if (sword_lvl>90 && sword_lvl<=100){
            sword_damage *= 12;
        } else if (sword_lvl>100 && sword_lvl<=200){
            sword_damage *= 20;
        } else if (sword_lvl>200 && sword_lvl<=300){
            sword_damage *= 30;
        } else if (sword_lvl>300 && sword_lvl<=400){
            sword_damage *= 40;
        } else if (sword_lvl>400 && sword_lvl<=500){
            sword_damage *= 50;
        } else if (sword_lvl>500 && sword_lvl<=600){
            sword_damage *= 60;
        } else if (sword_lvl>600 && sword_lvl<=700){
            sword_damage *= 70;
        } else if (sword_lvl>700 && sword_lvl<=800){
            sword_damage *= 80;
        } else if (sword_lvl>800 && sword_lvl<=900){
            sword_damage *= 90;
        } else if (sword_lvl>900){
            sword_damage *= 99;
        }
        
        damage += sword_damage;

        if (damage > 9999)
        {
            damage = 9999;
        }
        
        lvlTxt.text = "" + (lvl-2);
        dmgTxt.text = "" + damage;
        hpTxt.text = "" + lifes + "/" + maxLifes;
        spTxt.text = "" + sp + "/" + maxSp;

        var hp_x_size = 0;
        var sp_x_size = 0;
        
        if (lifes > 0){
            hp_x_size = lifes * 176 / maxLifes;
        } else {
            lifes = 0;
        }
        
        if (sp > 0 ){
            sp_x_size = sp * 176 / maxSp;
        } else {
            sp = 0;
        }

        hpBar.sizeDelta = new Vector2(hp_x_size, hpBar.sizeDelta.y);
        spBar.sizeDelta = new Vector2(sp_x_size, spBar.sizeDelta.y);

        if (lifes < 0) {
            lifes = 0;
            death = true;
            animator.SetInteger("AnimState", 3);
        }
    }

    void Update(){
        
        // Allies are looked up by name every frame, and an ally that is not found counts as dead.
        GameObject Archer = GameObject.Find("HeroArcher");
        GameObject Mage = GameObject.Find("HeroMage");
        
        bool archerDeath = true;
        bool mageDeath = true;
        if (Archer) { archerDeath = Archer.GetComponent<HeroArcherBehavior>().death; }
        if (Mage) { mageDeath = Mage.GetComponent<HeroMageBehavior>().death; }

        // Game Over

        if (!Archer && !Mage){
            // Game over needs the knight dead and every ally present dead. For example, with only
            // the archer present and alive, the archer branch sets it false.
            game_over = death;
        } else {
            game_over = false;
        }
        
        if (Archer && !Mage){
            if (death && archerDeath){
                game_over = death;
            } else {
                game_over = false;
            }
        }
        
        if (!Archer && Mage){
            if (death && mageDeath){
                game_over = death;
            } else {
                game_over = false;
            }
        }
        
        if (Archer && Mage){
            if (death && archerDeath  && mageDeath){
                game_over = death;
            } else {
                game_over = false;
            }
        }
    }
}
