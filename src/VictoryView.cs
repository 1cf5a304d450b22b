/*
 * Runs the after-fight reward screen. Init stores the BattleResult, then Show slides the view in,
 * reads the character's pre-fight XP and level, resets the widgets and starts the GiveStuff
 * coroutine. GiveStuff animates the XP bar through any level-ups, flies one coin per gold to the
 * HUD, then reveals up to three loot slots before enabling the close button. The slot buttons call
 * PickUpItem and ViewItem by slot number. The animation only changes the display: Close is where
 * the XP and gold are granted to the character and refused items are passed to the inventory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UI screen that is shown after a fight is won.
/// </summary>
public class VictoryView : View {
	public GameObject coinPrefab;
	public GameObject coinHolder;

	public GameObject NoLootLabel;

	public UISprite darkScreen;
	public UISlider xpBar;
	public UISprite coin;
	public UILabel coinLabel;
	public UILabel xpLabel;
	public UILabel labelLevel;
	public UILabel xpToReach;
	public UILabel extraLabel;
	public UISprite newAbilitySprite;
	public GameObject newAbility;
	public ParticleSystem levelUpParticles1;
	public ParticleSystem levelUpParticles2;
	public ParticleSystem levelUpParticles3;
	public UISprite coinTotal;
	public UILabel maxHpLabl;

	public GameObject item1;
	public GameObject item2;
	public GameObject item3;

	public GameObject CloseButton;
	public GameObject SpeedUpButton;

	/// <summary>
	/// Seconds each flying coin lives. AddToTotal is scheduled at 1.05 times this, so the HUD count
	/// rises just after the coin disappears.
	/// </summary>
	float coinSpeed = 0.9f;

	private bool play = false;
	private int xpGain;
	private int coinGain;

	private int level;
	/// <summary>
	/// XP already earned inside the current level, and the XP between this level's threshold and
	/// the next; both are set by CalculateXpData.
	/// </summary>
	private int tempCurrentXp;
	private int xpSpan;
	private int xpNeededForCurrentLevel;

	private float currentTotal = 0;
	private float valueOneCoin = 0;

	private BattleResult battleResult;

	/// <summary>
	/// Slot n shows entry n-1. An entry is set to null once picked up, which HasUncollectedLoot
	/// relies on.
	/// </summary>
	List<Item> loot = new List<Item>();

	/// <summary>
	/// Holds items that were taken but refused by the inventory, and is handed over in Close.
	/// </summary>
	List<Item> overFlowLoot = new List<Item>(); //In case overflowing

	// Speed up
	float speedUpValue = 0.8f; // ~ < 1 is faster, ~ > 1 is slower
	float speedUpValueXp = 0.8f; // ~ < 1 is faster, ~ > 1 is slower

	/// <summary>
	/// Number of animation steps per XP point. InitScreen resets it to 5 and SpeedUp lowers it to
	/// 2.
	/// </summary>
	float forModifier = 5f;

	Queue<GameObject> coins = new Queue<GameObject>();
	
	public VictoryView() : base() {
	}

	public override void Init (object data, object secondaryData = null)
	{
		// Must run before Show, which reads battleResult. The cast throws if data is not a
		// BattleResult.
		this.battleResult = (BattleResult) data;
	}
	
	public override void Show() {

		// Starts 1000 units to the left and tweens to the origin over half a second.
		transform.localPosition = new Vector3 (-1000,0,0);
		TweenPosition.Begin (gameObject, 0.5f, new Vector3 (0,0,0));

		MonoSingleton<Hud>.Instance.ToogleButtons (false);

		// SetData must come first because InitScreen builds the level labels from the level it
		// stores.
		SetData();

		InitScreen();

		SpeedUpButton.SetActive (true);

		StartCoroutine(GiveStuff());
	}

	void InitScreen() {
		gameObject.SetActive(true);

		darkScreen.alpha = 1f;
		coinTotal.alpha = 0f;
		coin.alpha = 0f;

		InitItem(item1);
		InitItem(item2);
		InitItem(item3);

		darkScreen.gameObject.SetActive(false);

		CloseButton.SetActive(false);

		labelLevel.text = "Level " + level;

		NoLootLabel.SetActive(false);
		xpToReach.text = CharacterXpHandler.GetXpRequiredToReachLevel(level + 1) + " XP";

		maxHpLabl.gameObject.SetActive(false);
		maxHpLabl.text = "+ " + GameConstants.HealthIncreasePerLevel + " Max HP!";

		forModifier = 5f;
	}

	void InitItem(GameObject item) {
		// Slot widgets stay hidden until ShowItem fills them in.
		item.transform.Find("ViewButton/PicObject").gameObject.SetActive(false); // ViewButton
		item.transform.Find("Button").gameObject.SetActive(false); // Take button
		item.transform.Find("ViewButton").gameObject.SetActive(false); // View button

		item.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
	}

	void SetData() {
		// Character.Xp still excludes this fight's XP, since AddXP runs only in Close.
		CalculateXpData(Singleton<Character>.Instance.Level);
		// For example, with thresholds of 300 for the current level and 500 for the next, and 400
		// XP, tempCurrentXp is 100, xpSpan is 200 and the bar starts at 0.5.
		var xpProgress = (float)(tempCurrentXp) / (float)xpSpan;
		xpBar.value = xpProgress;
		xpGain = battleResult.Xp;
		coinGain = battleResult.Gold;
		valueOneCoin = GetValueOfOneCoin();
		level = Singleton<Character>.Instance.Level;

		// Loot is drawn for the defeated enemy, and only its first three entries ever get a slot.
		loot = Singleton<LootManager>.Instance.GetLoot(battleResult.enemyDefeated);

		xpLabel.text = Singleton<Character>.Instance.Xp + " XP";

		this.extraLabel.alpha = 0f;
		newAbilitySprite.alpha = 0f;
		newAbility.SetActive(false);
	}

	void CalculateXpData(int level) {
		var xpRequiredToReachLevel = CharacterXpHandler.GetXpRequiredToReachLevel(level + 1);
		xpNeededForCurrentLevel = CharacterXpHandler.GetXpRequiredToReachLevel(level);
		tempCurrentXp = Singleton<Character>.Instance.Xp - xpNeededForCurrentLevel;
		xpSpan = xpRequiredToReachLevel - xpNeededForCurrentLevel;
	}

	IEnumerator PlayEffect() {
		darkScreen.gameObject.SetActive(true);

		yield return new WaitForSeconds (.1f);

		yield return new WaitForSeconds(.7f);
		
		play = true;
	}

	/// <summary>
	/// Handles all the animations and special effects found in the victory view.
	/// </summary>
	IEnumerator GiveStuff() {
		bool leveledUp = false;

		yield return new WaitForSeconds(0.2f);

		yield return new WaitForSeconds(1f * speedUpValue);

		yield return new WaitForSeconds(1f * speedUpValue);

		// Progress is counted from the start of the current level, so the bar reads progress /
		// xpSpan; the label shows the XP before the fight plus what is given so far.
		float progress = tempCurrentXp; // How much xp has the player gotten on this level
		
		// Each XP point is split into forModifier steps. SpeedUp lowers forModifier mid-loop, so
		// each remaining step adds more; the count runs until the XP gained is given, the last
		// step cut to what is left, and the label ends on it.
		float given = 0f;
		while (given < xpGain) {
			yield return new WaitForSeconds(0.02f * speedUpValueXp);
			// At forModifier 5, each step adds 0.2 XP, so a 10 XP gain takes 50 steps. The final
			// step is clipped so that given ends exactly at xpGain.
			float step = Mathf.Min(1f / forModifier, xpGain - given);
			given += step;
			progress += step;
			xpLabel.text = ((int)(Singleton<Character>.Instance.Xp + given)) + " XP";
			xpBar.value = progress / xpSpan;

			// A full bar counts as one level-up. The bar then restarts at 0 against the next
			// level's span, so a large gain can trigger several level-ups.
			if (xpBar.value >= 1f) {
				level += 1;

				leveledUp = true;
				
				this.levelUpParticles1.Play();
				this.levelUpParticles2.Play();
				this.levelUpParticles3.Play();
				
				yield return new WaitForSeconds(0.6f * speedUpValue);

				labelLevel.text = "Level " + level;
				maxHpLabl.gameObject.SetActive(true);
				xpToReach.text = CharacterXpHandler.GetXpRequiredToReachLevel(level + 1) + " XP";
				
				yield return new WaitForSeconds(1.5f * speedUpValue);
				
				xpBar.value = 0;
				// Only xpSpan matters from here on, and it now measures the gap between level and
				// level + 1.
				CalculateXpData(level);
				progress = 0f;
			}

			if (speedUpValue == 1f) { // No speed-up
				int xpForDelay = xpGain / 500;
				yield return new WaitForSeconds(xpForDelay * speedUpValue);
			}
		}
		
		if (battleResult.NewMightAttack) {
		}
		else if(leveledUp) {
			// Only the level reached at the end is checked, so abilities tied to any levels passed
			// through on the way are not shown.
			var ability = Singleton<AbilityManager>.Instance.GetAbilityUnlockedByLevel(level);

			if (ability != null) {
				this.newAbility.SetActive(true);
				this.newAbilitySprite.spriteName = ability.SpriteName;

				TweenAlpha.Begin(extraLabel.gameObject, 0.5f, 1f, 0f);
				TweenAlpha.Begin(newAbilitySprite.gameObject, 0.5f, 1f, 0f);
			}
		}

		yield return new WaitForSeconds(0.3f * speedUpValue);

		MonoSingleton<Hud>.Instance.ToogleCoins(true);

		coinLabel.text = coinGain.ToString();

		int currentNumber = coinGain;
		TweenAlpha.Begin(coin.gameObject, 1f, 1f, 0f);
		
		yield return new WaitForSeconds(0.2f * speedUpValue);
		yield return new WaitForSeconds(1.5f * speedUpValue);

		// The HUD's displayed gold count is reset before the coins start adding to it one by one.
		MonoSingleton<Hud>.Instance.ResetAddFakeGold();

		// Each coin spawns on the coin icon, flies to the HUD coin, is destroyed after coinSpeed,
		// and adds 1 through a delayed AddToTotal.
		for (int i = 0; i < coinGain; i++) {
			GameObject addedCoin = NGUITools.AddChild(coinHolder, coinPrefab);
			addedCoin.transform.localPosition = coin.transform.localPosition;
			addedCoin.GetComponent<CoinMovement>().Play(coinSpeed, MonoSingleton<Hud>.Instance.coin.transform.localPosition, coin.transform.localPosition);
			
			GameObject.Destroy(addedCoin, coinSpeed);
			currentNumber--;

			Invoke("AddToTotal", coinSpeed * 1.05f);
			
			coinLabel.text = currentNumber.ToString();

			yield return new WaitForSeconds(0.1f * speedUpValue);
		}

		yield return new WaitForSeconds (.5f * speedUpValue);

		coinLabel.text = "0";

		// Slots are revealed in order, one second apart. With no loot, the no-loot label is shown
		// instead.
		if (loot.Count > 0) {
			yield return new WaitForSeconds(1f * speedUpValue);
			ShowItem (1);
		}
		if (loot.Count > 1) {
			yield return new WaitForSeconds(1f * speedUpValue);
			ShowItem (2);
		}
		if (loot.Count > 2) {
			yield return new WaitForSeconds(1f * speedUpValue);
			ShowItem (3);
		}
		if (loot.Count == 0) {
			yield return new WaitForSeconds(1f * speedUpValue);
			NoLootLabel.SetActive(true);
		}

		CloseButton.SetActive(true);
		SpeedUpButton.gameObject.SetActive (false);
	}

	/// <summary>
	/// Below 20 gold each coin is worth 1. Otherwise it is 1 + (gold / 5) * 0.05; for example, 47
	/// gold gives 9 * 0.05, which is 1.45.
	/// </summary>
	float GetValueOfOneCoin() {
		if (coinGain < 20) {
			return 1f;
		}
		int modifier = coinGain / 5;
		return 1f + modifier*0.05f;
	}

	/// <summary>
	/// Called by name through Invoke, once for each coin spawned.
	/// </summary>
	void AddToTotal() {
		MonoSingleton<Hud>.Instance.AddFakeGold(1);
	}

	void ShowItem(int itemIndex) {

		GameObject itemObject = GetItemByIndex (itemIndex);
		// Slot numbers start at 1, while loot indices start at 0.
		Item item = loot [itemIndex - 1];

		UILabel itemLabel = itemObject.transform.Find("Label").gameObject.GetComponent<UILabel>();
		itemLabel.text = item.NameColorTagged;

		itemObject.transform.Find("ViewButton/PicObject").gameObject.SetActive(true);
		item.RenderItemInGui (itemObject.transform.Find("ViewButton/PicObject"));
		itemObject.transform.Find("Button").gameObject.SetActive(true);
		itemObject.transform.Find("ViewButton").gameObject.SetActive(true);
	}

	/// <summary>
	/// Called from player.
	/// </summary>
	/// <param name="itemGameObject">Item game object.</param>
	public void PickUpItem(GameObject itemGameObject) {
		// The slot object's name must be its slot number, "1" to "3". int.Parse throws on any
		// other text.
		int index = int.Parse (itemGameObject.name);

		GameObject itemObject = GetItemByIndex (index);

		
		itemObject.transform.Find("ViewButton/PicObject").gameObject.SetActive(false);
		TweenAlpha.Begin (itemObject.transform.Find ("Label").gameObject, 0.05f, 0f, 0.0f);
		itemObject.transform.Find("Button").gameObject.SetActive(false);
		itemObject.transform.Find("ViewButton").gameObject.SetActive(false);
		
		// A clone goes to the inventory. The slot is emptied whether or not the add succeeds, and
		// a refused item is kept for Close.
		Item item = (Item)loot [index - 1].Clone ();

		bool addedItemSuccessfully = Singleton<CharacterInventory>.Instance.TryAddItem (item);

		loot [index - 1] = null;

		if (!addedItemSuccessfully) {
			overFlowLoot.Add (item);
		}
	}

	/// <summary>
	/// Called from player.
	/// </summary>
	/// <param name="itemGameObject">Item game object.</param>
	public void ViewItem (GameObject itemGameObject) {
		int index = int.Parse (itemGameObject.name);
		Item item = loot [index - 1];
		
		MonoSingleton<ViewManager>.Instance.ActivateView (ViewType.CompareItem, item);
	}

	/// <summary>
	/// Any index other than 1 to 3 gives null.
	/// </summary>
	GameObject GetItemByIndex(int index) {
		if (index == 1) {
			return item1;
		}
		else if (index == 2) {
			return item2;
		}
		else if (index == 3) {
			return item3;
		}
		
		return null;
	}
	
	public void PressCloseButton() {
		// The confirm pop-up appears only while at least one slot still holds an item; Close runs
		// only if the player confirms.
		if (HasUncollectedLoot ()) {
			ConfirmPopUp confirmPopUp = new ConfirmPopUp ();
			
			confirmPopUp.text = "You have uncollected loot. Leave anyway?";
			
			confirmPopUp.OnConfirm = () => {
				MonoSingleton<ViewManager>.Instance.HideView (ViewType.ConfirmPopUp);
				Close ();
			};
			
			confirmPopUp.OnDecline = () => {
				MonoSingleton<ViewManager>.Instance.HideView (ViewType.ConfirmPopUp);
			};
			
			MonoSingleton<ViewManager>.Instance.ActivateView (ViewType.ConfirmPopUp, confirmPopUp);
		}
		else {
			Close ();
		}
	}

	public override void Close () {
		if (overFlowLoot.Count > 0) {
			Singleton<CharacterInventory>.Instance.SetOverFlowItems (overFlowLoot);
		}

		// The XP and gold shown during the animation are granted only here.
		Singleton<Character>.Instance.AddXP (battleResult.Xp, true);
		Singleton<Character>.Instance.AddGold (battleResult.Gold);

		MonoSingleton<Hud>.Instance.ForceHideDynamicHud = false;

		base.Close ();

		FightInitializer.AfterVictoryScreen();
	}

	bool HasUncollectedLoot() {
		// Returns true at the first non-null entry, and false for an empty list or a list in which
		// every entry is null.
		if (loot.Count == 0) {
			return false;
		}

		foreach (Item item in loot) {
			if (item != null) {
				return true;
			}
		}

		return false;
	}

	public void SpeedUp() {
		SpeedUpButton.gameObject.SetActive (false);
		// Only waits that start after this call are shortened. The XP tick interval stays the
		// same, but each step now adds 0.5 XP instead of 0.2.
		speedUpValue = 0.12f;
		forModifier = 2f;
	}
}
