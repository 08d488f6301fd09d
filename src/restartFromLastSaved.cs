using UnityEngine;

/// <summary>
/// Loads the saved game as soon as this object starts. restartGame must carry a StartGame
/// component.
/// </summary>
public class restartFromLastSaved : MonoBehaviour
{
    public GameObject restartGame;

    // Start is called before the first frame update
    void Start()
    {
        restartGame.GetComponent<StartGame>().ContinueGame();
    }
}
