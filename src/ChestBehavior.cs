/*
 * Manages a chest's life. Once its timer starts, the chest plays the EnemyExplosion effect, hides
 * itself and asks EnemySpawner for the next spawn after eight seconds. Opening it does the same at
 * once and also drops coins scaled from the hero's mob level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChestBehavior : MonoBehaviour
{
    public GameObject variables;
    float lifetime = 8f;

    public Button openBtn;

    public bool started;
    // Start is called before the first frame update
    void Start()
    {
        if(!variables){
            variables = GameObject.Find("HeroVariables");
        }
    }

    /// <summary>
    /// The started flag is cleared by EnemySpawner when it reuses a pooled chest.
    /// </summary>
    public void startDeathTimer(){
        if(!started){
            StartCoroutine(destroyChest());
        }
    }

    IEnumerator destroyChest(){
        GameObject explosion = GameObject.Find("EnemyExplosion");
        yield return new WaitForSeconds(lifetime);
        explosion.GetComponent<AnimationBreaker>().StartBasicAttackEffect();
        gameObject.SetActive(false);
        GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>().spawnNewEnemy();
    }

    public void openChest(){
        GameObject explosion = GameObject.Find("EnemyExplosion");
        explosion.GetComponent<AnimationBreaker>().StartBasicAttackEffect();
        gameObject.SetActive(false);

        // The coin drop is the mob level plus one; for example, level 3 drops 4.
        int lvl = variables.GetComponent<HeroVariables>().mobLvl;
        GameObject.Find("CoinBehavior").GetComponent<CoinBehavior>().coinsDrop(lvl+1);
        GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>().spawnNewEnemy();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
