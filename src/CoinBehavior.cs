/*
 * Spawns a random handful of coin objects at this object's position and sends each toward a
 * randomly picked drop target, then pays a level-based reward to HeroVariables. The level picks a
 * band, and the band fixes how many coins drop and which coin prefabs can appear. Each coin gets
 * its target by name through CoinMover.setTargetPos. That method looks the object up again with
 * GameObject.Find, so the target names should be unique in the scene.
 */
using UnityEngine;

public class CoinBehavior : MonoBehaviour {
    /// <summary>
    /// These are the drop targets, and only their names are passed on. The array must hold at least
    /// one entry, since every coin indexes it with Random.Range(0, position.Length).
    /// </summary>
    public Transform[] position;
    public GameObject coin_silver;
    public GameObject coin_gold;
    public GameObject coin_silver_double;
    public GameObject coin_gold_double;
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so each count and roll below
    /// reaches at most one less than its second argument.
    /// </summary>
    public void coinsDrop(int lvl) {
        int randomCoins;
        // Levels below 10, zero and negatives included, drop 1 to 3 coins. Each coin is gold on a
        // roll of 2 out of 0 to 2, so about one in three, and silver otherwise.
        if (lvl < 10) {
            randomCoins = Random.Range(1, 4);
            for (int i = 0; i < randomCoins; i++) {
                int randomPos = Random.Range(0, position.Length);
                if (Random.Range(0, 3) == 2) {
                    GameObject obj = Instantiate(coin_gold, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else {
                    GameObject obj = Instantiate(coin_silver, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                }
            }
        } else if (lvl >= 10 && lvl < 50) {
            // Levels 10 to 49 drop 1 to 8 coins. Roll 1 gives gold, 2 gives double silver and 0
            // gives silver, a third each.
            randomCoins = Random.Range(1, 9);
            for (int i = 0; i < randomCoins; i++) {
                int randomPos = Random.Range(0, position.Length);
                int randomCoin = Random.Range(0, 3);
                if (randomCoin == 1) {
                    GameObject obj = Instantiate(coin_gold, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else if (randomCoin == 2) {
                    GameObject obj = Instantiate(coin_silver_double, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else {
                    GameObject obj = Instantiate(coin_silver, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                }
            }
        }else if (lvl >= 50 && lvl < 99) {
            // Levels 50 to 98 drop 4 to 11 coins, with a quarter chance each of silver, double
            // silver, double gold and gold.
            randomCoins = Random.Range(4, 12);
            for (int i = 0; i < randomCoins; i++) {
                int randomPos = Random.Range(0, position.Length);
                // Rolls 0 to 3; 0 drops single gold.
                int randomCoin = Random.Range(0, 4);
                if (randomCoin == 1) {
                    GameObject obj = Instantiate(coin_silver, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else if (randomCoin == 2) {
                    GameObject obj = Instantiate(coin_silver_double, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else if (randomCoin == 3) {
                    GameObject obj = Instantiate(coin_gold_double, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else {
                    GameObject obj = Instantiate(coin_gold, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                }
            }
        }else if (lvl >= 99) {
            // Level 99 and up drops 5 to 14 coins, using the same four-way roll as the band above.
            randomCoins = Random.Range(5, 15);
            for (int i = 0; i < randomCoins; i++) {
                int randomPos = Random.Range(0, position.Length);
                int randomCoin = Random.Range(0, 4);
                if (randomCoin == 1) {
                    GameObject obj = Instantiate(coin_silver, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else if (randomCoin == 2) {
                    GameObject obj = Instantiate(coin_silver_double, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else if (randomCoin == 3) {
                    GameObject obj = Instantiate(coin_gold_double, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                } else {
                    GameObject obj = Instantiate(coin_gold, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                    obj.GetComponent<CoinMover>().setTargetPos(position[randomPos].name);
                }
            }
        }
        int lvlReward = 0;
        // Each pass overwrites lvlReward, so only the last pass counts. Below level 5 that pass
        // has i = lvl - 2, which gives 2·lvl - 5: level 4 gives 1 + 2 = 3. At level 1 or lower the
        // loop does not run and the reward stays 0.
        if(lvl < 5) {
            for (int i = 0; i < lvl - 1; i++) {
                int prev = i - 1;
                int next = i;
                lvlReward = prev + next;
            }
        }else {
            // From level 5 the last pass has i = lvl - 1, which gives 2·(2·lvl - 3): level 10
            // gives (8 + 9) · 2 = 34.
            for (int i = 0; i < lvl; i++) {
                int prev = i - 1;
                int next = i;
                lvlReward = prev + next;
                lvlReward = lvlReward * 2;
            }
        }
        // The reward is paid after the coins are spawned, and the HeroVariables object is found by
        // name on every call.
        GameObject.Find("HeroVariables").GetComponent<HeroVariables>().giveReward(lvlReward);
    }
    void Start () {
		
	}
}
