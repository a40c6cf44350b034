// Stand-in for UnityEngine.UI.Extensions.HorizontalScrollSnap (UI Extensions): pages side by side, scrolled one at a time.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public GameObject NextButton;
        public GameObject PrevButton;
        // Parent of the pages (the scroll view's content).
        public Transform Content;
        // Raised with the new page when NextScreen/PreviousScreen (the arrow buttons' clicks) turn the page.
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
            if (screenIndex >= 0 && screenIndex < Content.childCount)
            {
                CurrentPage = screenIndex;
            }
        }

        public void NextScreen()
        {
            TurnTo(CurrentPage + 1);
        }

        public void PreviousScreen()
        {
            TurnTo(CurrentPage - 1);
        }

        void TurnTo(int page)
        {
            int old = CurrentPage;
            GoToScreen(page);
            if (CurrentPage != old && OnSelectionChangeEndEvent != null)
            {
                OnSelectionChangeEndEvent(CurrentPage);
            }
        }
    }
}
