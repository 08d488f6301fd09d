using UnityEngine;

public class HeroContainerBehavior : MonoBehaviour
{
    public GameObject archer;
    public GameObject mage;

    public void activateArcher(){
        if(archer){
            archer.SetActive(true);
        }
    }

    public void activateMage(){
        if(mage){
            mage.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
       // Re-enables archer and mage on every frame their flags are set; nothing here turns them
       // off.
       GameObject variables = GameObject.Find("HeroVariables");
       bool archerActive = variables.GetComponent<HeroVariables>().archerActive;
       bool mageActive = variables.GetComponent<HeroVariables>().mageActive;

       if(archerActive){
            archer.SetActive(true);
       }
       if(mageActive){
            mage.SetActive(true);
       }
    }
}
