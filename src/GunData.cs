/*
 * Holds one shop gun's upgrade levels and derived stats, and keeps them in PlayerPrefs under keys
 * built from gunName. Each stat is found by linear interpolation across totalLevel levels,
 * numbered 0 to totalLevel-1. The Set methods recompute a stat, save it as a float and refresh its
 * labels. The Upgrade methods charge price/20 coins, raise and save one level, and then call the
 * matching Set method. Buy, Equip and UnEquip save the ownership flags that LoadParamaters reads
 * back on Awake.
 */
using UnityEngine;

public class GunData : MonoBehaviour {
	public string gunName;
	public int price;

	public int totalLevel;
	public Vector2 fireRateRange;
	public Vector2 damageRange;
	public Vector2 reloadingRange;
	public Vector2 magzineRange;
	/// <summary>
	/// Each level ranges from 0 to totalLevel-1, and the Upgrade methods clamp it to that range.
	/// </summary>
	int lvFireRate,lvDamage,lvReloading,lvMagzine;
	
	public int LvFireRate{
		get{return lvFireRate;}
	}
	public int LvDamage{
		get{return lvDamage;}
	}
	public int LvReloading{
		get{return lvReloading;}
	}
	public int LvMagzine{
		get{return lvMagzine;}
	}

	public UILabel labelFireRate,labelDamage,labelReloading,labelMagzine,labelGunName;
	public UILabel labelBuyPrice;
	public UILabel labelUpgradeFireRate,labelUpgradeDamage,labelUpgradeReloading,labelUpgradeMagzine;

	float fireRate,damage,reloading;
	public float FireRate{
		get{return fireRate;}
	}
	public float Damage{
		get{return damage;}
	}
	public float Reloading{
		get{return reloading;}
	}
	int magzine;
	public int Magzine{
		get{return magzine;}
	}

	bool bought;
	public bool Bought{
		get{return bought;}
	}

	bool equiped;
	public bool Equiped{
		get{return equiped;}
	}

	// Use this for initialization
	void Awake () {

		labelGunName.text = gunName;

		// Saved levels must be loaded before the Set calls, which turn them into stats.
		LoadParamaters();

		SetFireRate();
		SetDamage();
		SetReloading();
		SetMagzine();

		if(DataManager.debugging){
			// Reset runs after loading, so in debugging every Awake clears this gun's saved
			// progress.
			Reset();
		}

	}

	void Update(){
		// The price label is rebuilt every frame, so it follows any change in language or price.
		labelBuyPrice.text = LanguageManager.GetText("BtnBuy") + "   " + price;
	}

	void LoadParamaters(){
		lvFireRate = PlayerPrefs.GetInt(gunName + "_LvFireRate", 0);
		lvDamage = PlayerPrefs.GetInt(gunName + "_LvDamage", 0);
		lvReloading = PlayerPrefs.GetInt(gunName + "_LvReloading", 0);
		lvMagzine = PlayerPrefs.GetInt(gunName + "_LvMagzine", 0);

		bought = PlayerPrefs.GetInt(gunName + "Bought", 0) == 1?true:false;
		equiped = PlayerPrefs.GetInt(gunName + "Equiped", 0) == 1?true:false;
	}

	void Reset(){
		lvFireRate = lvDamage = lvMagzine = lvReloading = 0;
		PlayerPrefs.SetInt(gunName + "_LvFireRate", 0);
		PlayerPrefs.SetInt(gunName + "_LvDamage", 0);
		PlayerPrefs.SetInt(gunName + "_LvReloading", 0);
		PlayerPrefs.SetInt(gunName + "_LvMagzine", 0);

		PlayerPrefs.SetInt(gunName + "Bought", 0);
		PlayerPrefs.SetInt(gunName + "Equiped", 0);

		bought = false;
		equiped = false;
		
		SetFireRate();
		SetDamage();
		SetReloading();
		SetMagzine();
	}

	public void SetFireRate(){
		// Example: fireRateRange (1,5) with totalLevel 5 gives a step of 1, and level 2 gives a
		// fire rate of 3.0.
		float unitFireRate = (fireRateRange.y - fireRateRange.x) / (totalLevel - 1);
		fireRate = (fireRateRange.x + lvFireRate * unitFireRate);
		PlayerPrefs.SetFloat(gunName + "FireRate", fireRate);
		labelFireRate.text = fireRate.ToString("0.0");
		if(labelUpgradeFireRate){
			// The upgrade label shows the per-level step and the cost, price/20 in integer
			// division, so a price of 250 costs 12 coins.
			labelUpgradeFireRate.text = "+" + unitFireRate.ToString("0.0") + "   " + (price/20).ToString();
		}
	}

	public void SetDamage(){
		float unitDamage = (damageRange.y - damageRange.x) / (totalLevel - 1);
		damage = (damageRange.x + lvDamage * unitDamage);
		PlayerPrefs.SetFloat(gunName + "Damage", damage);
		labelDamage.text = damage.ToString("0.0");
		if(labelUpgradeDamage){
			labelUpgradeDamage.text = "+" + unitDamage.ToString("0.0") + "   " + (price/20).ToString();
		}
	}

	public void SetReloading(){
		// Reloading goes down with level: x is the level-0 time and y the top-level time. For
		// (3,1) with totalLevel 5 the step is 0.5, and level 2 gives 2.0.
		float unitReloading = (reloadingRange.x - reloadingRange.y) / (totalLevel - 1);
		reloading = (reloadingRange.x - lvReloading * unitReloading);
		PlayerPrefs.SetFloat(gunName + "Reloading", reloading);
		labelReloading.text = reloading.ToString("0.0");
		if(labelUpgradeReloading){
			labelUpgradeReloading.text = "-" + unitReloading.ToString("0.0") + "   " + (price/20).ToString();
		}
	}

	public void SetMagzine(){
		float unitMagzine = (magzineRange.y - magzineRange.x) / (totalLevel - 1);
		// The int cast truncates. For (10,30) with totalLevel 4 the step is 6.67, so level 1 gives
		// 16.
		magzine = (int)(magzineRange.x + lvMagzine * unitMagzine);
		// The whole-number magazine size is saved with SetFloat, not SetInt.
		PlayerPrefs.SetFloat(gunName + "Magzine", magzine);
		labelMagzine.text = magzine.ToString("0");
		if(labelUpgradeMagzine){
			labelUpgradeMagzine.text = "+" + unitMagzine.ToString("0") + "   " + (price/20).ToString();
		}
	}

	public void UpgradeFireRate(out bool reachMaxLevel){
		reachMaxLevel = false;
		if(DataManager.coins >= (price / 20)){
			// The += raises the field first, and then Clamp limits the result to the top level.
			lvFireRate = Mathf.Clamp(lvFireRate += 1, 0, totalLevel - 1);
			PlayerPrefs.SetInt(gunName + "_LvFireRate", lvFireRate);
			DataManager.ReduceCoin(price / 20);
			
			// reachMaxLevel tells the caller that this stat has reached its top level.
			if(lvFireRate >= (totalLevel - 1)){
				reachMaxLevel = true;
			}
			
			SetFireRate();
		}
		else{
			Display.ShowPanelNotEnoughCoins();
		}
	}
	
	public void UpgradeDamage(out bool reachMaxLevel){
		reachMaxLevel = false;
		if(DataManager.coins >= (price / 20)){
			
			lvDamage = Mathf.Clamp(lvDamage += 1, 0, totalLevel - 1);
			PlayerPrefs.SetInt(gunName + "_LvDamage", lvDamage);
			DataManager.ReduceCoin(price / 20);
			if(lvDamage >= (totalLevel - 1)){
				reachMaxLevel = true;
			}
			
			SetDamage();
		}
		else{
			Display.ShowPanelNotEnoughCoins();
		}
	}

	public void UpgradeReloading(out bool reachMaxLevel){
		reachMaxLevel = false;
		if(DataManager.coins >= (price / 20)){
		
			lvReloading = Mathf.Clamp(lvReloading += 1, 0, totalLevel - 1);	
			PlayerPrefs.SetInt(gunName + "_LvReloading", lvReloading);
			DataManager.ReduceCoin(price / 20);
			if(lvReloading >= (totalLevel - 1)){
				reachMaxLevel = true;
			}

			SetReloading();
		}
		else{
			Display.ShowPanelNotEnoughCoins();
		}
	}
	
	public void UpgradeMagzine(out bool reachMaxLevel){
		reachMaxLevel = false;
		if(DataManager.coins >= (price / 20)){
			
			lvMagzine = Mathf.Clamp(lvMagzine += 1, 0, totalLevel - 1);
			PlayerPrefs.SetInt(gunName + "_LvMagzine", lvMagzine);
			DataManager.ReduceCoin(price / 20);
			if(lvMagzine >= (totalLevel - 1)){
				reachMaxLevel = true;
			}
			
			SetMagzine();
		}
		else{
			Display.ShowPanelNotEnoughCoins();
		}
	}

	public void Buy(out bool successful){
		// Buying needs the full price, whereas each upgrade needs only price/20.
		if(DataManager.coins >= price){
			bought = true;
			PlayerPrefs.SetInt(gunName + "Bought", 1);
			DataManager.ReduceCoin(price);
			successful = true;
		}
		else{
			Display.ShowPanelNotEnoughCoins();
			successful = false;
		}
	}
	
	public void Equip(){
		// Only this gun's flag is set here; no other gun is unequipped.
		equiped = true;
		PlayerPrefs.SetInt(gunName + "Equiped", 1);
		print("Equip: " + gunName);
	}

	public void UnEquip(){
		if(equiped){
			equiped = false;
			PlayerPrefs.SetInt(gunName + "Equiped", 0);
			print("Unequip: " + gunName);
		}
	}
}
