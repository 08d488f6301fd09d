using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    Animator animator;

    public GameObject Gun;
    Animator gunAnimator;

    public GameObject dustPrefab;
    bool allowDust;
    /// <summary>
    /// Gun must be assigned and carry an Animator. Otherwise this throws when the object wakes.
    /// </summary>
    void Awake()
    {
        animator = GetComponent<Animator>();
        gunAnimator = Gun.GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Keeps body and gun in step by writing the same "AnimState" integer to both animators.
    /// </summary>
    private void ChangeAnimationState(int value)
    {
        animator.SetInteger("AnimState", value);
        gunAnimator.SetInteger("AnimState", value);

    }
}
