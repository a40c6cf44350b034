/*
 * Drives the store screen: it moves the player's model into a preview spot, switches between drum
 * tabs of weapons, abilities and skin parts, and turns the single main button into Play, Use or
 * Buy. StoreDrum events arriving through the static GameInterfaceDelegates set ActualDrum and the
 * button label. ClickOnBuyOrPlayButton then reads ActualDrum and ActualDrumTab to do one of three
 * things: start a game, equip an owned item, or park the item in ActualWannaBuyElement and ask
 * Dialog for confirmation. When funds are short, ShowNoEnoughMenu fills the NoEnoughMoney sub
 * menu. Sub menus are GameObjects in SubMenu indexed by eSubMenu, and showing one hides the
 * preview cameras.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using TMPro;

public class MI_MenuStore : MonoBehaviour, IMenu {
		public Player Player;
		/// <summary>
		/// Toggled as one group to show or hide the model preview: Show, ShowStoreMonster and
		/// HideAllSubMenu enable every entry, while Hide, HideStoreMonster and ShowSubMenu disable
		/// them.
		/// </summary>
		public GameObject[] PlayerStoreCamera;
		/// <summary>
		/// Show reparents the player model here at zero local offset, unit scale and a -90 degree
		/// turn around Y.
		/// </summary>
		public Transform parentForPlayer;

		public MI_StoreUI UI;
		public MI_StoreInfoDialog Dialog;
		public MI_StoreAds StoreAds;
		public MI_SubMenuInAppPurchase subPurchaseMenu;

		/// <summary>
		/// Each value doubles as an index into UI.PanelDrums and as the tabID passed to
		/// ShowSkinPanelTab, so this order must match the panels.
		/// </summary>
		public enum eDrumTab {
				AllSkinElements,
				Weapons,
				Satellites,
				Misc,
				Abilities,
				Hats,
				Bodies,
				Clothes
		}
		public eDrumTab ActualDrumTab;

		/// <summary>
		/// Values double as indexes into Player.Skin.TryOnSkinElement and are cast to
		/// MonsterSkin.eSkinElement when prefabs are looked up.
		/// </summary>
		public enum eSubSkinTab {
				ForeLimbs,
				Body,
				HindLimbs
		}
		public eSubSkinTab ActualSubSkinTab;

		/// <summary>
		/// Drum whose element is currently selected, or null; set by the selection event and
		/// cleared only when that same drum reports a deselect.
		/// </summary>
		public StoreDrum ActualDrum;
		/// <summary>
		/// Item awaiting confirmation; assigned only right before a purchase Dialog.Show, and only
		/// when the player can afford it.
		/// </summary>
		public IDrumElement ActualWannaBuyElement;
		/// <summary>
		/// Parameter chosen in ClickOnBuyImproveParams, kept for the confirmation dialog that
		/// follows.
		/// </summary>
		public ImproveParams.ImproveParamTypes ActualWannaBuyImproParams;

		#region SubMenu
		public enum eSubMenu {
				NoEnoughMoney,
				InAppPurchase,
				CurrencyExchange
		}

		public enum eInAppPurchaseMenu {
				Lootboxes,
				DNAOrLvlPoints
		}

		public MI_SubMenuInAppPurchase subInAppPurchases;
		/// <summary>
		/// Indexed by casting eSubMenu, so the list order must be NoEnoughMoney, InAppPurchase,
		/// CurrencyExchange.
		/// </summary>
		public List<GameObject> SubMenu = new List<GameObject>();
		#endregion

		void Awake() {
				// Requires an object tagged Player carrying a Player component to exist when this
				// wakes.
				Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
				// The delegates are static and keep a reference to this component, so OnDestroy
				// removes the same three handlers to stop calls into a destroyed object.
				GameInterfaceDelegates.OnDrumSelectedElement += OnDrumSelectedElement;
				GameInterfaceDelegates.OnDrumDeselectedElement += OnDrumDeselectedElement;
				GameInterfaceDelegates.OnDrumChangedElement += OnDrumChangedElement;
				Debug.Log("weapons num is " + 1);
		}

		void OnDestroy() {
				GameInterfaceDelegates.OnDrumSelectedElement -= OnDrumSelectedElement;
				GameInterfaceDelegates.OnDrumDeselectedElement -= OnDrumDeselectedElement;
				GameInterfaceDelegates.OnDrumChangedElement -= OnDrumChangedElement;
		}
		public void Show() {
				Debug.Log("2020-----MI_MenuStore--------Show--");
				gameObject.SetActive(true);
				if (MI_Menu.Link.player != null) {
						MI_Menu.Link.player.Skin.UpdateSkin(false);
				}
				foreach (var item in PlayerStoreCamera) {
						item.SetActive(true);
				}
				UI.UpdateAllTextSkinParams();
				// Reparenting before resetting the local transform places the model relative to
				// parentForPlayer wherever it stood before.
				Player.gameObject.transform.SetParent(parentForPlayer);
				Player.gameObject.transform.localPosition = Vector3.zero;
				Player.gameObject.transform.localScale = Vector3.one;
				Player.gameObject.transform.localEulerAngles = new Vector3(0, -90, 0);
		}
		public void Hide() {
				Debug.Log("2020-----MI_MenuStore--------Hide--");
				gameObject.SetActive(false);
				HideStoreMonster();
				// Re-applies the saved weapon, so a weapon only previewed in the Weapons drum does
				// not stay on the model after leaving.
				if (Player != null && Player.Weapon != null) {
						Player.Weapon.ChangeWeaponType(Player.WeaponData.GetSelectedWeapon().Type, Player.WeaponData.GetSelectedWeapon().ViewID);
				}
		}
		public void ShowSkinPanelTab(int tabID) {
				// If the same tab's panel is already visible, nothing is redone, and the current
				// selection is kept.
				if ((int)ActualDrumTab == tabID && UI.PanelDrums[tabID].DrumTabPanel.activeSelf) { return; }//return because same panel
				HideAllSkinPanelTab();
				// Runs before ActualDrumTab changes, so the refill inside
				// DeselectActualDrumElement uses the tab being left.
				DeselectActualDrumElement();//deselect because another skin tab
				UI.PanelDrums[tabID].DrumTabPanel.SetActive(true);
				UI.PanelDrums[tabID].DrumButton.sprite = UI.sprActiveButton;
				UI.FillDrums((eDrumTab)tabID);
				ActualDrumTab = (eDrumTab)tabID;
				UI.ResetSkinParamsImpactText();
				UI.SetButtonText("PLAY");

				// The Abilities description is taken from the first drum of that panel.
				if (tabID == (int)eDrumTab.Abilities) {
						UI.AcceptTextAbilityDescription(UI.PanelDrums[tabID].Drum[0]);
				} else if (tabID == (int)eDrumTab.AllSkinElements) {
						// The combined skin tab is filled once per sub skin tab, with
						// ActualSubSkinTab set to each of the three in turn, and Body is left as
						// the active sub tab.
						for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<eSubSkinTab>(); i++) {
								ActualSubSkinTab = (eSubSkinTab)i;
								UI.FillDrums((eDrumTab)tabID);
						}
						ActualSubSkinTab = eSubSkinTab.Body;
				} else if (tabID == (int)eDrumTab.Hats) {
						UI.FillDrums((eDrumTab)tabID);
				} else if (tabID == (int)eDrumTab.Bodies) {
						UI.FillDrums((eDrumTab)tabID);
				} else if (tabID == (int)eDrumTab.Clothes) {
						UI.FillDrums((eDrumTab)tabID);
				}

				// Same weapon restore as in Hide, undoing any preview from the tab being left.
				if (Player != null && Player.Weapon != null) {
						Player.Weapon.ChangeWeaponType(Player.WeaponData.GetSelectedWeapon().Type, Player.WeaponData.GetSelectedWeapon().ViewID);
				}
		}
		public void HideAllSkinPanelTab() {
				Debug.Log("2020-----MI_MenuStore--------HideAllSkinPanelTab--");
				foreach (var element in UI.PanelDrums) {
						element.DrumTabPanel.SetActive(false);
						element.DrumButton.sprite = UI.sprActiveInButton;
				}
		}
		/// <summary>
		/// Refreshes the skin, hides the store, shows AllMenu[0], then drops the try-on of any
		/// element still selected in ActualDrum.
		/// </summary>
		public void BackToMenu() {
				Debug.Log("2020-----MI_MenuStore--------BackToMenu--");
				Player.Skin.UpdateSkin(false);
				Hide();
				MI_Menu.Link.AllMenu[0].Show();
				if (ActualDrum != null) {
						ActualDrum.DeselectTryOnElement(ActualDrum.GetActualSelectElement());
				}
		}

		/// <summary>
		/// Every tab branch follows the same ladder. With no drum or a worn element, the button
		/// means Play: it returns to the menu and starts Classic mode. An owned element is put on.
		/// Otherwise availability and then cost are checked before showing the confirmation dialog
		/// or the no-money sub menu. Buying paths return early; only the equip paths fall through
		/// to the deselect at the end.
		/// </summary>
		public void ClickOnBuyOrPlayButton() {
				Debug.Log("2020-----MI_MenuStore--------ClickOnBuyOrPlayButton--");
				if (ActualDrumTab == eDrumTab.Abilities) {
						#region ClickOnBuyOrPlayButton_Abilities
						if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
								//Play and skip menu in abilities store tab
								BackToMenu();
								MI_Menu.Link.GameMode.ChooseGameMode("Classic");
								return;
						}

						// The drum index is cast straight to Abilities.eType, so drum order must
						// match that enum; the same index also reads PoolAbilitiesData and
						// AbilityStatus.
						if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
								Player.Abilities.SelectAbility((Abilities.eType)ActualDrum.GetActualSelectElement());
						} else {
								//buy
								if (!ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
										Dialog.Show("This ability is not available. Please buy all previous abilities to unlock it", 2, false, true);
										return;
								}
								AbilitiesElement element_abilities = PrefabsAbilities.Link.PoolAbilitiesData[ActualDrum.GetActualSelectElement()];
								if (Player.Abilities.AbilityStatus[ActualDrum.GetActualSelectElement()] == 1) {
										return;
								}
								if (Player.PlayerData.GetPlayerDNA() >= element_abilities.CostDNA) {
										ActualWannaBuyElement = element_abilities;
										Dialog.Show("Do you really want to buy this ability for <color=#0180b5cc>" + ActualDrum.GetDNACostActualSelectedElement() + "</color> <sprite name=DNAIcon>?", 1, true, true);
								} else {
										ShowNoEnoughMenu(element_abilities.CostDNA, 0);
								}
								return;
						}

						#endregion
				} else if (ActualDrumTab == eDrumTab.Weapons) {
						#region ClickOnBuyOrPlayButton_Weapons
						Debug.Log("Weapons buy work");
						if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
								//Play and skip menu in gun store tab
								BackToMenu();
								MI_Menu.Link.GameMode.ChooseGameMode("Classic");
								return;
						}

						if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
								// dataElement at the selected index holds the WeaponType;
								// equipping changes the model and saves the choice, which Hide and
								// ShowSkinPanelTab later re-apply.
								Weapons.WeaponType data_weapons = (Weapons.WeaponType)ActualDrum.dataElement[ActualDrum.GetActualSelectElement()];
								Player.Weapon.ChangeWeaponType(data_weapons.Type, data_weapons.ViewID);
								Player.WeaponData.SaveSelectedWeapon(data_weapons);
								UI.UpdateAllTextSkinParams();
						} else {
								//buy
								if (!ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
										Dialog.Show("This gun is not available. Please buy all previous weapons to unlock it", 2, false, true);
										return;
								}
								Weapons.WeaponType data_weapons = (Weapons.WeaponType)ActualDrum.dataElement[ActualDrum.GetActualSelectElement()];
								if (data_weapons.GetStatus() == StoreDrum.eElementStatus.Bought) {
										return;
								}
								// Weapons need both DNA and level points; the no-money menu is
								// opened with the DNA cost and currency 0.
								if (Player.PlayerData.GetPlayerDNA() >= ActualDrum.GetDNACostActualSelectedElement() && Player.PlayerData.GetPlayerLVLPoints() >= data_weapons.GetLVLPointsCost()) {
										ActualWannaBuyElement = data_weapons;
										Dialog.Show("Do you really want to buy this weapon for <color=#0180b5cc>" + ActualDrum.GetDNACostActualSelectedElement() + "</color> <sprite name=DNAIcon>", 1, true, true);
								} else {
										ShowNoEnoughMenu(ActualDrum.GetDNACostActualSelectedElement(), 0);
								}
								return;
						}
						#endregion
				} else if (ActualDrumTab == eDrumTab.Hats) {
						#region ClickOnBuyOrPlayButton_Hats
						// The Hats tab reads and prices the ForeLimbs slot of the try-on array;
						// Bodies uses Body and Clothes uses HindLimbs.
						int ID = (int)eSubSkinTab.ForeLimbs;
						ActiveMonsterSkinElement data = Player.Skin.TryOnSkinElement[(int)eSubSkinTab.ForeLimbs];
						if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
								//Play and skip menu in hats store tab
								BackToMenu();
								MI_Menu.Link.GameMode.ChooseGameMode("Classic");
								return;
						}

						if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
								Player.Skin.PutOnForeLimbs(data.SkinCategory, data.SkinType, data.SkinIndex);
								UI.UpdateAllTextSkinParams();
						} else {
								//buy
								if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
										MonsterSkinElement data_imported = PrefabsMonsterSkin.Link.GetElement(
														  data.SkinCategory, data.SkinType, (MonsterSkin.eSkinElement)ID, data.SkinIndex);

										// Price is round(CostDNA - CostDNA * discount); e.g.
										// CostDNA 1000 with discount 0.25 gives 1000 - 250 = 750,
										// which is both the affordability check and the shown
										// price.
										float discount = Player.LootboxData.GetSkinElementDiscountMul(data_imported.PartType,
												  new ActiveMonsterSkinElement(data_imported.Category, data_imported.Type, data_imported.Identifier));
										int publicPrice = Mathf.RoundToInt(data_imported.CostDNA - (data_imported.CostDNA * discount));

										if (Player.PlayerData.GetPlayerDNA() >= publicPrice) {
												ActualWannaBuyElement = data_imported;
												Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + publicPrice + "</color> <sprite name=DNAIcon>?", 1, true, true);
										} else {
												ShowNoEnoughMenu(publicPrice, 0);
										}
								} else {
										Dialog.Show("This item is not available. Please buy all previous forms to unlock it", 2, false, true);
								}
								return;
						}
						#endregion
				} else if (ActualDrumTab == eDrumTab.Bodies) {
						#region ClickOnBuyOrPlayButton_Bodies
						int ID = (int)eSubSkinTab.Body;
						ActiveMonsterSkinElement data = Player.Skin.TryOnSkinElement[(int)eSubSkinTab.Body];
						if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
								//Play and skip menu in bodies store tab
								BackToMenu();
								MI_Menu.Link.GameMode.ChooseGameMode("Classic");
								return;
						}

						if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
								Player.Skin.PutOnBody(data.SkinCategory, data.SkinType, data.SkinIndex);
								UI.UpdateAllTextSkinParams();
						} else {
								//buy
								if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
										MonsterSkinElement data_imported = PrefabsMonsterSkin.Link.GetElement(
														  data.SkinCategory, data.SkinType, (MonsterSkin.eSkinElement)ID, data.SkinIndex);

										float discount = Player.LootboxData.GetSkinElementDiscountMul(data_imported.PartType,
												  new ActiveMonsterSkinElement(data_imported.Category, data_imported.Type, data_imported.Identifier));
										int publicPrice = Mathf.RoundToInt(data_imported.CostDNA - (data_imported.CostDNA * discount));

										if (Player.PlayerData.GetPlayerDNA() >= publicPrice) {
												ActualWannaBuyElement = data_imported;
												Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + publicPrice + "</color> <sprite name=DNAIcon>?", 1, true, true);
										} else {
												ShowNoEnoughMenu(publicPrice, 0);
										}
								} else {
										Dialog.Show("This item is not available. Please buy all previous forms to unlock it", 2, false, true);
								}
								return;
						}
						#endregion
				} else if (ActualDrumTab == eDrumTab.Clothes) {
						#region ClickOnBuyOrPlayButton_Clothes
						int ID = (int)eSubSkinTab.HindLimbs;
						ActiveMonsterSkinElement data = Player.Skin.TryOnSkinElement[(int)eSubSkinTab.HindLimbs];
						if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
								//Play and skip menu in clothes store tab
								BackToMenu();
								MI_Menu.Link.GameMode.ChooseGameMode("Classic");
								return;
						}

						if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
								Player.Skin.PutOnHindLimbs(data.SkinCategory, data.SkinType, data.SkinIndex);
								UI.UpdateAllTextSkinParams();
						} else {
								//buy
								if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
										MonsterSkinElement data_imported = PrefabsMonsterSkin.Link.GetElement(
														  data.SkinCategory, data.SkinType, (MonsterSkin.eSkinElement)ID, data.SkinIndex);

										float discount = Player.LootboxData.GetSkinElementDiscountMul(data_imported.PartType,
												  new ActiveMonsterSkinElement(data_imported.Category, data_imported.Type, data_imported.Identifier));
										int publicPrice = Mathf.RoundToInt(data_imported.CostDNA - (data_imported.CostDNA * discount));

										if (Player.PlayerData.GetPlayerDNA() >= publicPrice) {
												ActualWannaBuyElement = data_imported;
												Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + publicPrice + "</color> <sprite name=DNAIcon>?", 1, true, true);
										} else {
												ShowNoEnoughMenu(publicPrice, 0);
										}
								} else {
										Dialog.Show("This item is not available. Please buy all previous forms to unlock it", 2, false, true);
								}
								return;
						}
						#endregion
				} else {
						#region ClickOnBuyOrPlayButton_Others
						// Covers AllSkinElements, Satellites and Misc: the combined tab uses the
						// active sub skin tab as its slot, and the others use their own tab
						// number, e.g. Misc gives 3.
						int ID = (ActualDrumTab == eDrumTab.AllSkinElements) ? (int)ActualSubSkinTab/*sub forelimbs, body and hind*/ : (int)ActualDrumTab;
						ActiveMonsterSkinElement data = Player.Skin.TryOnSkinElement[ID];
						// A SkinIndex of -1 means nothing is tried on in this slot, so the button
						// acts as Play.
						if (data.SkinIndex == -1 || ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
								//Play and skip menu in Others store tab
								BackToMenu();
								MI_Menu.Link.GameMode.ChooseGameMode("Classic");
								return;
						}

						if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
								// PutOnSelectedElement handles only AllSkinElements and Misc;
								// Satellites matches no case there and changes nothing.
								PutOnSelectedElement(data);
								UI.UpdateAllTextSkinParams();
						} else {
								//buy
								if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
										MonsterSkinElement data_imported = PrefabsMonsterSkin.Link.GetElement(
														  data.SkinCategory, data.SkinType, (MonsterSkin.eSkinElement)ID, data.SkinIndex);

										float discount = Player.LootboxData.GetSkinElementDiscountMul(data_imported.PartType,
												  new ActiveMonsterSkinElement(data_imported.Category, data_imported.Type, data_imported.Identifier));
										int publicPrice = Mathf.RoundToInt(data_imported.CostDNA - (data_imported.CostDNA * discount));

										if (Player.PlayerData.GetPlayerDNA() >= publicPrice) {
												ActualWannaBuyElement = data_imported;
												Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + publicPrice + "</color> <sprite name=DNAIcon>?", 1, true, true);
										} else {
												ShowNoEnoughMenu(publicPrice, 0);
										}
								} else {
										Dialog.Show("This item is not available. Please buy all previous forms to unlock it", 2, false, true);
								}
								return;
						}
						#endregion
				}
				// Reached only after equipping an owned element; clears the selection and refills
				// the current tab's drums.
				DeselectActualDrumElement();
		}
		/// <summary>
		/// Does nothing without a drum or a selected element; otherwise refills the drums of
		/// ActualDrumTab, then removes the try-on of the selected element.
		/// </summary>
		public void DeselectActualDrumElement() {
				if (ActualDrum == null) { return; }
				if (!ActualDrum.IsSelectedAnyElement()) { return; }
				UI.FillDrums(ActualDrumTab);
				ActualDrum.DeselectTryOnElement(ActualDrum.GetActualSelectElement());
		}

		/// <summary>
		/// Routes the element to the PutOn method for its slot: the combined tab picks by
		/// ActualSubSkinTab, Misc has its own, and any other tab does nothing.
		/// </summary>
		private void PutOnSelectedElement(ActiveMonsterSkinElement element) {
				Debug.Log("2020-----MI_MenuStore--------PutOnSelectedElement--");
				switch (ActualDrumTab) {
						case eDrumTab.AllSkinElements: {
										if (ActualSubSkinTab == eSubSkinTab.ForeLimbs) {
												Player.Skin.PutOnForeLimbs(element.SkinCategory, element.SkinType, element.SkinIndex);
										} else if (ActualSubSkinTab == eSubSkinTab.Body) {
												Player.Skin.PutOnBody(element.SkinCategory, element.SkinType, element.SkinIndex);
										} else if (ActualSubSkinTab == eSubSkinTab.HindLimbs) {
												Player.Skin.PutOnHindLimbs(element.SkinCategory, element.SkinType, element.SkinIndex);
										}
								}
								break;
						case eDrumTab.Misc: {
										Player.Skin.PutOnMisc(element.SkinCategory, element.SkinType, element.SkinIndex);
								}
								break;
				}
		}

		#region OnDrumSelected
		internal void OnDrumSelectedElement(StoreDrum drum) {
				Debug.Log("2020-----MI_MenuStore--------OnDrumSelectedElement--");
				ActualDrum = drum;
				// Stat impact text is skipped for Abilities and Satellites; abilities get their
				// description through OnDrumChangedElement instead.
				if (ActualDrumTab != eDrumTab.Abilities && ActualDrumTab != eDrumTab.Satellites) {
						//Dont accepted description for ability and bonus for satellites
						UI.AcceptTextSkinAndWeaponsParamsImpact(drum);
						if (ActualDrumTab != eDrumTab.Abilities) {
								UI.AcceptTextSkinParamsImpact(drum);
						}
				}

				// The label follows the element's state: worn gives PLAY, bought gives USE and
				// anything else BUY, matching the ladder in ClickOnBuyOrPlayButton.
				if (drum.IsElementWeared(drum.GetActualSelectElement())) {
						UI.SetButtonText("PLAY");
				} else if (drum.dataElement[drum.GetActualSelectElement()].GetStatus() == StoreDrum.eElementStatus.Bought) {
						UI.SetButtonText("USE");
				} else {
						UI.SetButtonText("BUY");
				}
		}

		internal void OnDrumDeselectedElement(StoreDrum drum) {
				Debug.Log("2020-----MI_MenuStore--------OnDrumDeselectedElement--");
				// A deselect from a drum other than ActualDrum leaves the current selection
				// intact, but the impact text is reset either way.
				if (drum == ActualDrum) {
						ActualDrum = null;
						UI.SetButtonText("PLAY");
				}
				UI.ResetSkinParamsImpactText();
		}

		internal void OnDrumChangedElement(StoreDrum drum) {
				Debug.Log("2020-----MI_MenuStore--------OnDrumChangedElement--");
				if (ActualDrumTab == eDrumTab.Abilities) {
						UI.AcceptTextAbilityDescription(drum);
				}
		}
		#endregion

		#region SubMenu
		public void ShowSubMenu(eSubMenu menuID) {
				Debug.Log("2020-----MI_MenuStore--------ShowSubMenu--");
				// HideAllSubMenu re-enables the preview cameras, so HideStoreMonster must come
				// after it to keep them off under the sub menu.
				HideAllSubMenu();
				SubMenu[(int)menuID].SetActive(true);
				HideStoreMonster();
		}
		public void ShowStoreMonster() {
				Debug.Log("2020-----MI_MenuStore--------ShowStoreMonster--");
				foreach (var item in PlayerStoreCamera) {
						item.SetActive(true);
				}
		}
		public void HideStoreMonster() {
				Debug.Log("2020-----MI_MenuStore--------HideStoreMonster--");
				foreach (var item in PlayerStoreCamera) {
						item.SetActive(false);
				}
		}
		/// <summary>
		/// A currencyid of 0 selects DNA and any other value selects level points; it also tells
		/// StoreAds which reward the video grants.
		/// </summary>
		public void ShowNoEnoughMenu(int needCost, int currencyid) {
				Debug.Log("2020-----MI_MenuStore--------ShowNoEnoughMenu--");
				StoreAds.rewardForAdsType = currencyid;
				ShowSubMenu(eSubMenu.NoEnoughMoney);
				MI_StoreSub_NoEnoughMoney NoEnoughMenu = SubMenu[(int)eSubMenu.NoEnoughMoney].GetComponent<MI_StoreSub_NoEnoughMoney>();
				string logoCost;
				if (currencyid == 0) {
						logoCost = "DNAIcon";
				} else {
						logoCost = "LVLIcon";
				}
				// A result of -1 shows the remaining wait instead of a reward: stored limit time
				// plus AdsRewardLimitTime minutes, minus now, in minutes. For example, a limit
				// stored 600 s ago with a 30 minute limit gives (1800 - 600) / 60 = 20.
				if (StoreAds.GetCountRewardForAds(currencyid) == -1) {
						NoEnoughMenu.SetButtonWatchVideoText("Watch video\n<size=15>(not available <color=#009000>" +
								(((PlayerPrefs.GetInt("Ads_LimitUnixTimeLVL") + (GameConstants.AdsRewardLimitTime * 60)) - TimeManager.GetUnixTime()) / 60) +
								"</color> min)</size>");
				} else {
						NoEnoughMenu.SetButtonWatchVideoText("Watch video\n<size=20>(Get " + StoreAds.GetCountRewardForAds(currencyid) + " <sprite name=" + logoCost + ">)</size>");
				}
				if (currencyid == 0) {
						NoEnoughMenu.SetButtonPurchaseText("Purchase\n<size=20>(Get 5000+ <sprite name=" + logoCost + ">)</size>");
				} else {
						NoEnoughMenu.SetButtonPurchaseText("Purchase\n<size=20>(Get 5+ <sprite name=" + logoCost + ">)</size>");
				}
				// Writes the needed amount, with the matching currency icon, into the child tagged
				// TextCost.
				Helper.FindComponentInChildWithTag<TextMeshProUGUI>(SubMenu[(int)eSubMenu.NoEnoughMoney].transform, "TextCost").text = needCost + " <sprite name=" + logoCost + ">";
		}

		/// <summary>
		/// Casts to eSubMenu; the value must be a valid index into SubMenu.
		/// </summary>
		public void ShowSubMenu(int menuID) {
				Debug.Log("2020-----MI_MenuStore--------ShowSubMenu--");
				ShowSubMenu((eSubMenu)menuID);
		}
		public void HideAllSubMenu() {
				Debug.Log("2020-----MI_MenuStore--------HideAllSubMenu--");
				foreach (var item in PlayerStoreCamera) {
						item.SetActive(true);
				}
				foreach (var menu in SubMenu) {
						menu.SetActive(false);
				}
		}
		#endregion

		#region Playerskins
		/// <summary>
		/// Only level points are checked, since ImproveParamCost is paid in that currency; short
		/// funds open the no-money menu with currencyid 1.
		/// </summary>
		public void ClickOnBuyImproveParams(int typeID) {
				Debug.Log("2020-----MI_MenuStore--------ClickOnBuyImproveParams--");
				if (Player.PlayerData.GetPlayerLVLPoints() >= Player.ImproveParam.ImproveParamCost) {
						ActualWannaBuyImproParams = (ImproveParams.ImproveParamTypes)typeID;
						string nameParam = string.Empty;
						switch (ActualWannaBuyImproParams) {
								case ImproveParams.ImproveParamTypes.Damage:
										nameParam = "Damage";
										break;
								case ImproveParams.ImproveParamTypes.MaxHealth:
										nameParam = "Health";
										break;
								case ImproveParams.ImproveParamTypes.Speed:
										nameParam = "Speed";
										break;
								case ImproveParams.ImproveParamTypes.WeaponDamage:
										nameParam = "Weapon Damage";
										break;
						}
						// The offered gain is GetImproveValue with last argument 1 minus the same
						// call with 0, rounded to one decimal place.
						string DifferenceCount = Math.Round(Player.ImproveParam.GetImproveValue(ActualWannaBuyImproParams, -999, 1) - Player.ImproveParam.GetImproveValue(ActualWannaBuyImproParams, -999, 0), 1) + string.Empty;
						Dialog.Show("Do you really want to improve <color=#0180b5cc>" + nameParam + "</color> by <color=#0180b5cc>" + DifferenceCount + "\n</color>for <color=#0180b5cc>" + Player.ImproveParam.ImproveParamCost
											+ "</color> <sprite name=LVLIcon>?", 3, true, true);
				} else {
						ShowNoEnoughMenu(Player.ImproveParam.ImproveParamCost, 1);
				}
		}
		#endregion

		#region Purchases
		/// <summary>
		/// Shows the store first so the sub menu opens inside an active store, then switches the
		/// purchase menu to tabID.
		/// </summary>
		public void OpenInAppPurchaseMenu(int tabID) {
				Debug.Log("2020-----MI_MenuStore--------OpenInAppPurchaseMenu--");
				Show();
				ShowSubMenu((int)eSubMenu.InAppPurchase);
				subPurchaseMenu.Show(tabID);
		}
		#endregion

		/// <summary>
		/// Predicts total impacts as if data replaced its own slot, keeping the player's other two
		/// limb or body parts, and adds the selected weapon's impact to each entry. There is one
		/// entry per MonsterSkin.ImpactParams value. Part types other than Body, ForeLimbs and
		/// HindLimbs return null.
		/// </summary>
		public int[] GetSkinElementImpacts(MonsterSkinElement data) {
				int[] bufferArray = new int[Helper.EnumUtil.GetCountEnumElements<MonsterSkin.ImpactParams>()];
				switch (data.PartType) {
						case MonsterSkin.eSkinElement.Body:
								ActiveMonsterSkinElement plus_skin = new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier);
								for (int i = 0; i < bufferArray.Length; i++) {
										bufferArray[i] = Player.Skin.GetImpactParam((MonsterSkin.ImpactParams)i, Player.Skin.GetForeLimbsIndex()
																	 , plus_skin, Player.Skin.GetHindLimbsIndex());
										bufferArray[i] += Player.Weapon.GetImpactParam((MonsterSkin.ImpactParams)i,
																(int)MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
																MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
								}
								break;
						case MonsterSkin.eSkinElement.ForeLimbs:
								plus_skin = new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier);
								for (int i = 0; i < bufferArray.Length; i++) {
										bufferArray[i] = Player.Skin.GetImpactParam((MonsterSkin.ImpactParams)i, plus_skin, Player.Skin.GetBodyIndex(),
												  Player.Skin.GetHindLimbsIndex());
										bufferArray[i] += Player.Weapon.GetImpactParam((MonsterSkin.ImpactParams)i,
																(int)MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
																MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
								}
								break;
						case MonsterSkin.eSkinElement.HindLimbs:
								plus_skin = new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier);
								for (int i = 0; i < bufferArray.Length; i++) {
										bufferArray[i] = Player.Skin.GetImpactParam((MonsterSkin.ImpactParams)i, Player.Skin.GetForeLimbsIndex(),
												  Player.Skin.GetBodyIndex(), plus_skin);
										bufferArray[i] += Player.Weapon.GetImpactParam((MonsterSkin.ImpactParams)i,
																(int)MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
																MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
								}
								break;
						default:
								{
										return null;
								}
				}
				return bufferArray;
		}
		/// <summary>
		/// Returns the improve value computed with newParams minus the current value for the same
		/// type.
		/// </summary>
		public float GetSkinElementDifferenceParams(ImproveParams.ImproveParamTypes type, int newParams) {
				Debug.Log("2020-----MI_MenuStore--------GetSkinElementDifferenceParams--");
				float oldParams = Player.ImproveParam.GetImproveValue(type);
				return Player.ImproveParam.GetImproveValue(type, newParams/*Main settings*/) - oldParams;
		}
}
