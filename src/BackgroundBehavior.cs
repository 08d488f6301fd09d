/*
 * Scrolls the _MainTex texture offset of this object's material every frame so the background
 * moves while the party advances. Update reads the knight's range and death flags, the archer and
 * mage death flags, and the active flags on the HeroVariables object. It adds speed times frame
 * time to the stored offset only when the knight is not in range and at least one active hero is
 * alive. The running offset is kept in a field, so scrolling picks up from where it stopped.
 */
using UnityEngine;

public class BackgroundBehavior : MonoBehaviour
{
    public Vector2 speed = Vector2.zero;
    /// <summary>
    /// Accumulated texture offset, starting from the material's current offset. With speed (0.5, 0)
    /// it moves 0.5 texture units per second of scrolling.
    /// </summary>
    private Vector2 offset = Vector2.zero;
    public GameObject variables;
    public GameObject Knight;
    public GameObject Archer;
    public GameObject Mage;
    private Material material;

    // Use this for initialization
    private void Start()
    {
        // Reading Renderer.material gives this renderer its own material instance, so these offset
        // changes affect only this background.
        material = GetComponent<Renderer>().material;
        offset = material.GetTextureOffset("_MainTex");
        if (!variables){ variables = GameObject.Find("HeroVariables"); }
    }

    // Update is called once per frame
    private void Update()
    {
        // Looked up again each frame in case the HeroVariables object was absent earlier. Knight,
        // Archer and Mage must still be assigned, because their components are read every frame
        // whether or not those allies are active.
        if (!variables){ variables = GameObject.Find("HeroVariables"); }
        
        bool knightRange = Knight.GetComponent<HeroKnightBehavior>().range;
        bool knightDeath = Knight.GetComponent<HeroKnightBehavior>().death;
        
        // Counts only the allies that HeroVariables marks active. The knight is not counted, so
        // the value is 0, 1 or 2.
        int allyCount = 0;
        bool archerActive = variables.GetComponent<HeroVariables>().archerActive;
        bool archerDeath = Archer.GetComponent<HeroArcherBehavior>().death;
        
        bool mageActive = variables.GetComponent<HeroVariables>().mageActive;
        bool mageDeath = Mage.GetComponent<HeroMageBehavior>().death;
            
        if (archerActive){ allyCount += 1; }
        if (mageActive){ allyCount += 1; }
        
        // While the knight is in range of an enemy or chest, scrolling stops whatever the rest of
        // the party is doing.
        if (!knightRange){
            if (allyCount == 0 && !knightDeath){
                offset += speed * Time.deltaTime;
                material.SetTextureOffset("_MainTex", offset);
            }
            // With one active ally, the three branches together scroll unless the knight and that
            // ally are both dead.
            if (allyCount == 1){
                if (archerActive && !mageActive) {
                    if (!knightDeath && archerDeath){
                        offset += speed * Time.deltaTime;
                        material.SetTextureOffset("_MainTex", offset);
                    }
                    else if (knightDeath && !archerDeath){
                        offset += speed * Time.deltaTime;
                        material.SetTextureOffset("_MainTex", offset);
                    }
                    else if (!knightDeath && !archerDeath){
                        offset += speed * Time.deltaTime;
                        material.SetTextureOffset("_MainTex", offset);
                    }
                }
                if (mageActive && !archerActive) {
                    if (!knightDeath && mageDeath){
                        offset += speed * Time.deltaTime;
                        material.SetTextureOffset("_MainTex", offset);
                    }
                    else if (knightDeath && !mageDeath){
                        offset += speed * Time.deltaTime;
                        material.SetTextureOffset("_MainTex", offset);
                    }
                    else if (!knightDeath && !mageDeath){
                        offset += speed * Time.deltaTime;
                        material.SetTextureOffset("_MainTex", offset);
                    }
                }
            }
            // With both allies active, the background scrolls if the knight lives, or if the
            // knight is dead and at least one ally lives. The later checks all require the knight
            // dead, so at most one step runs per frame.
            if (allyCount == 2) {
                if (!knightDeath){
                    offset += speed * Time.deltaTime;
                    material.SetTextureOffset("_MainTex", offset);
                }
                if (knightDeath && !archerDeath && !mageDeath){
                    offset += speed * Time.deltaTime;
                    material.SetTextureOffset("_MainTex", offset);
                }
                if (knightDeath && archerDeath && !mageDeath){
                    offset += speed * Time.deltaTime;
                    material.SetTextureOffset("_MainTex", offset);
                }
                if (knightDeath && !archerDeath && mageDeath){
                    offset += speed * Time.deltaTime;
                    material.SetTextureOffset("_MainTex", offset);
                }
            }
        }
    }
}
