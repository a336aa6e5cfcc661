using UnityEngine;
using UnityEngine.AI;

public class Prisoners : MonoBehaviour
{
    public bool canRun;
    Animator animator;
    private NavMeshAgent agent;
    public Transform destination;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    public void Update()
    {
        // While canRun is set, the path is re-requested every frame so a moving destination is
        // still followed.
        if(canRun)
        {
            agent.SetDestination(destination.position);
            animator.SetBool("run", true);
        }
       
    }
}
