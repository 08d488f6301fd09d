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
       // off. The locals shadow the fields, hence this.
       GameObject variables = GameObject.Find("HeroVariables");
       bool archer = variables.GetComponent<HeroVariables>().archerActive;
       bool mage = variables.GetComponent<HeroVariables>().mageActive;

       if(archer){
            this.archer.SetActive(true);
       }
       if(mage){
            this.mage.SetActive(true);
       }
    }
}
