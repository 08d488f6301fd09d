/*
 * Holds a single scene name and nothing else.
 */
using UnityEngine;

public class NextSceneBehavior : MonoBehaviour
{
    public string next_scene;
}
