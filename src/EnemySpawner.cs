/*
 * Spawns enemies and chests at one position. The first calls instantiate one of each enemy prefab
 * into a pool, and later calls reactivate pooled ones at random. count tracks spawns per mob
 * level; passing mobUpgrader raises the dungeon and mob level and writes it back to HeroVariables.
 * maxMobsPerStage caps the number of enemies, after which a single boss appears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemySpawner : MonoBehaviour
{
    public GameObject variables;

    public GameObject[] enemies;
    public GameObject boss;
    public GameObject chest;
    public Transform spawnPos;

    public List<GameObject> objectPool;
    public List<GameObject> chestPool;

    int variations;

    public int count;
    public int mobUpgrader;

    public int defaultMobLvl;
    public int mobLvl;
    public int maxMobsPerStage;
    public bool bossTime;

    public Text currentDungeon;
    public int dungeonLvl;
    int prev;

    // Start is called before the first frame update
    void Start()
    {
        ///// Find HeroVariables if null
        if(!variables){
            variables = GameObject.Find("HeroVariables");
        }
        dungeonLvl = PlayerPrefs.GetInt("dungeonLvl");
        currentDungeon.text = "LVL: "+dungeonLvl;
        mobLvl = variables.GetComponent<HeroVariables>().mobLvl;
        // Only the last pass counts, so mobUpgrader ends as 2*mobLvl-3; for example, mobLvl 4
        // gives 5. When mobLvl is 0 the loop never runs and the previous value stays.
        for(int i = 0; i < mobLvl; i++){
            int prev = i-1;
            int current = i;
            mobUpgrader = prev + current;
        }
        // Uses the same pattern, so maxMobsPerStage ends as 6*mobLvl-3; for example, mobLvl 4
        // gives 21.
        for(int i = 0; i < (mobLvl*3); i++){
            int prev = i-1;
            int current = i;
            maxMobsPerStage = prev + current;
        }
        spawnNewEnemy();
    }

    public void spawnNewEnemy(){
        count++;
        // Moving up a level recomputes the threshold; for example, going from mobLvl 4 to 5 raises
        // mobUpgrader from 5 to 7.
        if(count > mobUpgrader){
            count = 0; /// reset count
            dungeonLvl++;
            currentDungeon.text = "LVL: "+dungeonLvl;
            mobLvl++;
            for(int i = 0; i < mobLvl; i++){
                int prev = i-1;
                int current = i;
                mobUpgrader = prev + current;
            }
            variables.GetComponent<HeroVariables>().mobLvl = mobLvl;
        }
         // Reuse branch: once the pool holds at least one mob per prefab, objects are reactivated
         // at the spawn point instead of being created.
         if(objectPool.Count >= enemies.Length && maxMobsPerStage > 0){
                if(variations == enemies.Length){
                     // A count of 3 or 10 places a chest instead of an enemy. A pooled chest is
                     // reused from index 0, with started cleared so its timer can run again.
                     if(count == 3 || count == 10){
                        if(chestPool.Count > 0){
                            chestPool[0].SetActive(true);
                            chestPool[0].transform.position = new Vector3(spawnPos.position.x, spawnPos.position.y, 0);
                            chestPool[0].GetComponent<ChestBehavior>().started = false;
                        }else{
                            GameObject newChest = Instantiate(chest, new Vector3(spawnPos.position.x, spawnPos.position.y, 0), Quaternion.identity);
                            chestPool.Add(newChest);
                        }
                     // Randommize Enemies
                     }else{
                        int rand =  Random.Range(0, objectPool.Count);
                         objectPool[rand].SetActive(true);
                         objectPool[rand].transform.position = new Vector3(spawnPos.position.x, spawnPos.position.y, 0);
                         objectPool[rand].GetComponent<EnemyBehavior>().restoreDamageTextbar();
                         maxMobsPerStage--;
                     }
                }
         }else{
            // Fill branch: each call instantiates the next prefab in order, until every variation
            // exists once.
            if(variations < enemies.Length && maxMobsPerStage > 0){
                    GameObject mob = Instantiate(enemies[variations], new Vector3(spawnPos.position.x, spawnPos.position.y, 0), Quaternion.identity);
                    objectPool.Add(mob);
                    variations++;
                    maxMobsPerStage--;
            }else if(maxMobsPerStage == 0 && !bossTime){
                //// Spawn Boss
                bossTime = true;
                // bossTime stops a second boss from being spawned.
                GameObject mob = Instantiate(boss, new Vector3(spawnPos.position.x, spawnPos.position.y, 0), Quaternion.identity);
                objectPool.Add(mob);

            }
         }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
