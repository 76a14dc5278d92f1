using System.Collections;
using UnityEngine;

//Animations for background(Main Menu Balls)
public class BackgroundAnimatorControl : MonoBehaviour
{
    [SerializeField]
    float initDelay=2f;
    [SerializeField]
    float delay = 8f;
    private Animator animator;

    //number of animation mechanisms
    private int parameters;
    private float stateDuration;

    void Awake()
    {

        animator = GetComponent<Animator>();

        if (animator)
        {
            parameters = animator.parameterCount;
        }

    }

    void Start()
    {
        //plays animation after certain time
        Invoke("PlayRandomClipAsync", initDelay);
    }

    //Coroutine
    private void PlayRandomClipAsync()
    {
        StartCoroutine(PlayRandomClip());
    }

    //random animation from the existing ones
    IEnumerator PlayRandomClip()
    {

        // Random.Range with ints excludes the upper bound, so with 3 parameters trig is 1 to 3.
        int trig = Random.Range(0, parameters) + 1; //the first anim starts from 1
        if(parameters!=0)
        animator.SetTrigger("PlayAnim" + trig);

        //wait until the animator gets into Animation state
        yield return null;
        stateDuration = animator.GetCurrentAnimatorStateInfo(0).length;

        //wait until the animation is finished
        yield return new WaitForSeconds(stateDuration);

        //add optional delay between animations
        yield return new WaitForSeconds(delay);

        //launch the next animation
        PlayRandomClipAsync();
    }
}
