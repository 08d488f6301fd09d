using UnityEngine;

public class LogoTransition : MonoBehaviour
{
    Animator animator;
    // Use this for initialization
    void Start()
        {
        animator = GetComponent<Animator>();
        // Starts the logo animation after two seconds, then every ten seconds.
        InvokeRepeating("changeAnimationState", 2, 10.0f);
        }

    // Update is called once per frame
    void Update()
        {

        }

    void changeAnimationState()
        {
        animator.SetInteger("AnimState", 1);
        }

    /// <summary>
    /// Resets the animator to its idle state.
    /// </summary>
    public void backToIdle()
        {
        animator.SetInteger("AnimState", 0);
        }

}
