/*
 * Holds scene data; TutorialBehavior reads nextSceneName as the scene to load next.
 */
using UnityEngine;

public class LevelDetails : MonoBehaviour
{
    public int currentLevelNum; 
    public string currentSceneName = "";
    public string nextSceneName = "";
}
