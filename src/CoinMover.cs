/*
 * Moves a spawned coin toward a named target at speed units per second. Once it arrives it waits
 * one second, spawns the Explosion prefab at its spot and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class CoinMover : MonoBehaviour {
    public GameObject Explosion;
    public GameObject targetPos;
    public int speed;
    public bool moveCoin;
    bool disappear;
    public void setTargetPos(string name) {
        targetPos = GameObject.Find(name);
        moveCoin = true;
    }
    IEnumerator destroyCoin() {
        yield return new WaitForSeconds(1);
        Instantiate(Explosion, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update () {
		// targetPos is read before moveCoin, so setTargetPos must run before the first Update. The
		// disappear flag keeps the destroy coroutine from starting twice.
		if(transform.position != targetPos.transform.position && moveCoin) {
            transform.position = Vector3.MoveTowards(transform.position, targetPos.transform.position, speed * Time.deltaTime);
        }else if(!disappear) {
            disappear = true;
            StartCoroutine(destroyCoin());
        }
	}
}
