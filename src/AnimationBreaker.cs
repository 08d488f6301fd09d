/*
 * Switches the attached Animator's AnimState integer between 1 and 0, and hides or destroys its
 * own game object when asked; Start caches the Animator.
 */
using UnityEngine;

public class AnimationBreaker : MonoBehaviour {
    private Animator animator;
    void Start () {
        animator = GetComponent<Animator>();
	}
	public void StartBasicAttackEffect() {
        animator.SetInteger("AnimState", 1);
    }
    public void ExitBasicAttackEffect() {
        animator.SetInteger("AnimState", 0);
    }
    public void hideEffect() {
        gameObject.active = false;
    }
    public void destroyEffect() {
        Destroy(gameObject);
    }
}
