// Stand-in for Unity UI Extensions: a scroller paging through the children of its object.
namespace UnityEngine.UI.Extensions
{
    public class ScrollSnap : MonoBehaviour
    {
        int currentPage;

        public void NextScreen()
        {
            if (currentPage < transform.childCount - 1)
            {
                currentPage++;
            }
            Debug.Log("ScrollSnap page " + (currentPage + 1) + " of " + transform.childCount);
        }

        public void PreviousScreen()
        {
            if (currentPage > 0)
            {
                currentPage--;
            }
            Debug.Log("ScrollSnap page " + (currentPage + 1) + " of " + transform.childCount);
        }
    }
}
