/*
 * Marks its game object to survive scene loads as soon as it wakes.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
    private void Awake() {
        DontDestroyOnLoad(this);
    }
}
