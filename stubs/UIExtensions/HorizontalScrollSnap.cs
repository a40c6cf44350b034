// Stand-in for UnityEngine.UI.Extensions.HorizontalScrollSnap (UI Extensions): pages side by side, scrolled one at a time; only the page in view shows.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public GameObject NextButton;
        public GameObject PrevButton;
        // Parent of the pages (the scroll view's content).
        public Transform Content;
        // Raised with the new page when GoToScreen or NextScreen/PreviousScreen (the arrow buttons' clicks) turn the page.
        public System.Action<int> OnSelectionChangeEndEvent;

        public int CurrentPage { get; private set; }

        public GameObject[] ChildObjects
        {
            get
            {
                GameObject[] pages = new GameObject[Content.childCount];
                for (int i = 0; i < pages.Length; i++)
                {
                    pages[i] = Content.GetChild(i).gameObject;
                }
                return pages;
            }
        }

        public void GoToScreen(int screenIndex)
        {
            if (screenIndex < 0 || screenIndex >= Content.childCount)
            {
                return;
            }
            bool turned = screenIndex != CurrentPage;
            CurrentPage = screenIndex;
            // Only the page in view is inside the viewport; the others can be neither seen nor tapped.
            for (int i = 0; i < Content.childCount; i++)
            {
                Content.GetChild(i).gameObject.SetActive(i == CurrentPage);
            }
            if (turned && OnSelectionChangeEndEvent != null)
            {
                OnSelectionChangeEndEvent(CurrentPage);
            }
        }

        public void NextScreen()
        {
            GoToScreen(CurrentPage + 1);
        }

        public void PreviousScreen()
        {
            GoToScreen(CurrentPage - 1);
        }
    }
}
