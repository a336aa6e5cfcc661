using UnityEngine;

/// <summary>
/// Each time waitTime seconds build up while in this state, it fires the trigger and plays the clip
/// once.
/// </summary>
public class PlaySoundClipSMB : StateMachineBehaviour
{
    public AudioSource audio;
    public AudioClip clip;
    public string parameterName;
    public bool isPlayed=false;
    private float t = 0;
    public float waitTime = 15;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        audio = animator.GetComponent<AudioSource>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        // The timer is not reset on state enter, so time carries over between visits.
        t+= Time.deltaTime;
        if (t > waitTime)
        {
            animator.SetTrigger(parameterName);
            PlayClip();
        }
    }
    void PlayClip()
    {
        audio.PlayOneShot(clip);
        t = 0;
    }
}
