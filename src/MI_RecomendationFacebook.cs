/*
 * Adds countrate to a stored counter on each ShowRecommendedMenu call and shows this panel only
 * when the total lands exactly on three or five times countrate; e.g. countrate 2 shows it at 6
 * and 10. Both buttons hide it.
 */
using UnityEngine;

public class MI_RecomendationFacebook : MonoBehaviour {
		public void butTryFacebook() {
				MI_Menu.Link.Main.ClickOnFacebookbutton();
				gameObject.SetActive(false);
		}
		public void butCloseFacebook() {
				gameObject.SetActive(false);
		}
		public void ShowRecommendedMenu(int countrate) {
				PlayerPrefs.SetInt("Data_AdsBuyRecomFacebook", PlayerPrefs.GetInt("Data_AdsBuyRecomFacebook") + (countrate));
				if (PlayerPrefs.GetInt("Data_AdsBuyRecomFacebook") == countrate * 3 || PlayerPrefs.GetInt("Data_AdsBuyRecomFacebook") == countrate * 5) {
						MarkController.Link.clickOnButClose();
						gameObject.SetActive(true);
				}
		}
}
