/*
 * Counts calls to ShowRecommendedMenu in a stored counter. While the stored show count is under 10
 * or the no-ads value equals a fixed number, it shows this panel on the 5th, 10th and 15th call
 * and hides the store model preview. Both buttons close the panel and bring the preview back.
 */
using UnityEngine;

public class MI_RecomendationGameMenu : MonoBehaviour {
		public void butTrySpore3D() {
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.elvarex.monsters.rampage.desert.rim");
				gameObject.SetActive(false);
				MI_Menu.Link.Store.ShowStoreMonster();
		}
		public void butCloseTrySpore3DMenu() {
				gameObject.SetActive(false);
				MI_Menu.Link.Store.ShowStoreMonster();
		}
		public void ShowRecommendedMenu() {
				PlayerPrefs.SetInt("Data_AdsBuyRecomGame", PlayerPrefs.GetInt("Data_AdsBuyRecomGame") + 1);
				if (PlayerPrefs.GetInt("Data_AdsBuyShowCount") < 10 || PlayerPrefs.GetInt("Data_NoAds") == 315) {
						if (PlayerPrefs.GetInt("Data_AdsBuyRecomGame") == 5 || PlayerPrefs.GetInt("Data_AdsBuyRecomGame") == 10 || PlayerPrefs.GetInt("Data_AdsBuyRecomGame") == 15) {
								gameObject.SetActive(true);
								MI_Menu.Link.Store.HideStoreMonster();
						}
				}
		}
}
