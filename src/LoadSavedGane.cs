using UnityEngine;

public class LoadSavedGane : MonoBehaviour
{
    public GameObject manager;

    // Start is called before the first frame update
    void Start()
    {
        // Resumes the saved game as soon as this scene starts; manager must carry StartGame.
        manager.GetComponent<StartGame>().ContinueGame();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
