/*
 * Keeps a horizontal snap scroller of skin pages in step with the store. The current page index
 * becomes ActualSubSkinTab, the store refills its AllSkinElements drums, and the indicator dots
 * and arrow buttons follow the page. Awake, Start and OnEnable all jump to page 1, so the menu
 * opens on the second page.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

namespace Menu.Store
{
    public class AllSkinElementsHandler : MonoBehaviour
    {
        public Image[] Points;
        public Sprite[] sprPoints;

        public HorizontalScrollSnap SnapController;

        
        private void Awake()
        {
            SnapController = GetComponent<HorizontalScrollSnap>();
            SnapController.GoToScreen(1);
        }

        private void Start()
        {
            ChangePointsStatus();
            ChangeButtonsStatus();

            SnapController.GoToScreen(1);
            OnChangedTab();
        }

        private void OnEnable()
        {
            if (SnapController == null)
            {
                // Falls back to the component here in case OnEnable runs before Awake has assigned
                // it.
                SnapController = GetComponent<HorizontalScrollSnap>();
            }
            SnapController.GoToScreen(1);
            MI_Menu.Link.Store.ActualSubSkinTab = (MI_MenuStore.eSubSkinTab)SnapController.CurrentPage;
        }

        /// <summary>
        /// The page index is cast straight to eSubSkinTab, so the page order must match the enum
        /// order.
        /// </summary>
        public void OnChangedTab()
        {
            MI_Menu.Link.Store.ActualSubSkinTab = (MI_MenuStore.eSubSkinTab)SnapController.CurrentPage;
            MI_Menu.Link.Store.UI.FillDrums(MI_MenuStore.eDrumTab.AllSkinElements);
            ChangePointsStatus();
            ChangeButtonsStatus();
        }

        void ChangeButtonsStatus()
        {
            SnapController.NextButton.SetActive(true);
            SnapController.PrevButton.SetActive(true);

            // Next is hidden on the last page and Prev on the first. With a single page, both are
            // hidden.
            if (SnapController.CurrentPage == SnapController.ChildObjects.Length -1)
            {
                SnapController.NextButton.SetActive(false);
            }
            if (SnapController.CurrentPage == 0)
            {
                SnapController.PrevButton.SetActive(false);
            }
        }

        private void ChangePointsStatus()
        {
            for (int i = 0; i < Points.Length; i++)
            {
                // The dot whose index equals the current tab gets sprPoints[1]; every other dot
                // gets sprPoints[0].
                if ((int)MI_Menu.Link.Store.ActualSubSkinTab == i)
                {
                    Points[i].sprite = sprPoints[1];

                }
                else
                {
                    Points[i].sprite = sprPoints[0];
                }
            }
        }
    }
}
