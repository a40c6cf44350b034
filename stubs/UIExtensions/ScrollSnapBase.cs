// Stand-in for UnityEngine.UI.Extensions.ScrollSnapBase (UI Extensions): pages scrolled one at a time.
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    public class ScrollSnapBase : MonoBehaviour
    {
        public GameObject NextButton;
        public GameObject PrevButton;
        // Parent of the pages (the scroll view's content); its own transform when not set.
        public Transform Content;
        // Raised with the new page when NextScreen/PreviousScreen turn the page (the inspector wiring of the real package).
        public System.Action<int> OnSelectionChangeEndEvent;

        public int CurrentPage { get; private set; }

        public GameObject[] ChildObjects
        {
            get
            {
                Transform parent = Content != null ? Content : transform;
                List<GameObject> pages = new List<GameObject>();
                for (int i = 0; i < parent.childCount; i++)
                {
                    pages.Add(parent.GetChild(i).gameObject);
                }
                return pages.ToArray();
            }
        }

        public void GoToScreen(int screenIndex)
        {
            if (screenIndex >= 0 && screenIndex < ChildObjects.Length)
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
