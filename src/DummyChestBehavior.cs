/*
 * A chest that either opens on request or disappears on its own. Opening drops coins for the
 * current mob level. Otherwise it disappears eight seconds after startDeathTimer and asks
 * EnemySpawner for a new enemy. Both ways play the EnemyExplosion effect and deactivate the chest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DummyChestBehavior : MonoBehaviour {
    float lifetime = 8f;
    public GameObject variables;
    public Button openBtn;
    public bool started;
    // Use this for initialization
    void Start () {
        if(!variables) {

            variables = GameObject.Find("HeroVariables");
        }
    }
    public void startDeathTimer() {
        if (!started) {
            StartCoroutine(destroyChest());
        }
    }
    IEnumerator destroyChest() {
        GameObject explosion = GameObject.Find("EnemyExplosion");
        yield return new WaitForSeconds(lifetime);
        explosion.GetComponent<AnimationBreaker>().StartBasicAttackEffect();
        gameObject.active = false;
    GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>().spawnNewEnemy();
    }
    public void openChest() {
        GameObject.Find("EnemyExplosion").GetComponent<AnimationBreaker>().StartBasicAttackEffect();
        gameObject.active = false;
        // The number of coins follows HeroVariables.mobLvl, and the coins appear at the
        // CoinBehavior object's position rather than at the chest.
        int lvl = variables.GetComponent<HeroVariables>().mobLvl;
        GameObject.Find("CoinBehavior").GetComponent<CoinBehavior>().coinsDrop(lvl);
        GameObject.Find("TutorialTab").GetComponent<TutorialBehavior>().dummyChestOpened();
    }
}
