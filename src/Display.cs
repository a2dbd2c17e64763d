/*
 * Shows pooled UI feedback during play, such as blood splatter, floating text, wave number,
 * power-up notices and "click to add" hints, plus a not-enough-coins panel. An instance copies its
 * inspector references into static fields in Start, so the static Show methods can be called from
 * anywhere. They spawn prefabs from the "UI" pool under a parent transform and then fix up scale
 * and local position.
 */
using UnityEngine;

public class Display : MonoBehaviour {
	public Transform bloodSplatter;
	public Transform textLabel;
	public Transform waveLabel,powerUp,labelParentGamePlaying,labelParentWeapon;
	public Transform clickToAdd,addBulletParent,addGrenadeParent,addCoinsParent;
	public Transform panelNotEnoughCoins;
	static Transform _bloodSplatter;
	static Transform _labelParentGamePlaying;
	static Transform _labelParentWeapon;
	static Transform _waveLabel;
	static Transform _textLabel;
	static Transform _powerUp;
	static Transform _clickToAdd,_addBulletParent,_addGrenadeParent,_addCoinsParent;
	static Transform _panelNotEnoughCoins;
	
	/// <summary>
	/// The static Show methods dereference these fields, so they fail until some instance has run
	/// Start. If several instances exist, the last Start to run sets the references.
	/// </summary>
	void Start(){
		_bloodSplatter = bloodSplatter;
		_labelParentGamePlaying = labelParentGamePlaying;
		_labelParentWeapon = labelParentWeapon;
		_textLabel = textLabel;
		_waveLabel = waveLabel;
		_powerUp = powerUp;
		_addBulletParent = addBulletParent;
		_addGrenadeParent = addGrenadeParent;
		_addCoinsParent = addCoinsParent;
		_clickToAdd = clickToAdd;
		_panelNotEnoughCoins = panelNotEnoughCoins;
	}

	public static void ShowBloodSplatter(){
		Transform spawned = PoolManager.Pools["UI"].Spawn(_bloodSplatter,_labelParentGamePlaying.position,Quaternion.identity);
		// Assigning parent keeps the world transform, so the local scale is reset to one
		// afterwards to undo any scaling from the new parent.
		spawned.parent = _labelParentGamePlaying;
		spawned.localScale = Vector3.one;
		// The offset is in the parent's local space: 320 units above its origin.
		spawned.localPosition = new Vector3(0,320,0);
	}
	
	public static void ShowText(string text, int yPos){
		Transform spawned = PoolManager.Pools["UI"].Spawn(_textLabel,_labelParentGamePlaying.position,Quaternion.identity);
		spawned.parent = _labelParentGamePlaying;
		spawned.localScale = Vector3.one;
		spawned.localPosition = new Vector3(0, yPos, 0);
		// The text goes on the first UILabel found under the spawned prefab.
		spawned.GetComponentInChildren<UILabel>().text = text;
	}
	
	public static void ShowWaveLabel(int waveCount){
		Transform spawned = PoolManager.Pools["UI"].Spawn(_waveLabel,_labelParentGamePlaying.position,Quaternion.identity);
		spawned.parent = _labelParentGamePlaying;
		spawned.localScale = Vector3.one;
		spawned.localPosition = new Vector3(0,320,0);
		spawned.GetComponentInChildren<UILabel>().text = "wAvE " + waveCount.ToString();
	}
	
	public static void ShowPowerUp(){
		Transform spawned = PoolManager.Pools["UI"].Spawn(_powerUp,_labelParentGamePlaying.position,Quaternion.identity);
		spawned.parent = _labelParentGamePlaying;
		spawned.localScale = Vector3.one;
		spawned.localPosition = new Vector3(0,320,0);
	}
	
	public static void ShowPanelNotEnoughCoins(){
		// This uses Instantiate rather than the pool, so each call creates a new panel. The z of
		// -50 sets its depth under the weapon label parent.
		GameObject spawned = Instantiate(_panelNotEnoughCoins.gameObject,_labelParentWeapon.position,Quaternion.identity) as GameObject;
		spawned.transform.parent = _labelParentWeapon;
		spawned.transform.localScale = Vector3.one;
		spawned.transform.localPosition = new Vector3(0,320,-50);
	}
	
	public static void ShowAddBulletHint(){
		GameObject oldHint = GameObject.FindGameObjectWithTag("ClickToAdd");
		// A hint is spawned only when no object tagged ClickToAdd exists. If the prefab carries
		// that tag, the three hint methods share a single hint at a time.
		if(oldHint == null){
			Transform spawned = PoolManager.Pools["UI"].Spawn(_clickToAdd,_addBulletParent.position,Quaternion.identity);
			spawned.parent = _addBulletParent;
			spawned.localScale = Vector3.one;
		}
	}
	
	public static void ShowAddGrenadeHint(){
		GameObject oldHint = GameObject.FindGameObjectWithTag("ClickToAdd");
		if(oldHint == null){
			Transform spawned = PoolManager.Pools["UI"].Spawn(_clickToAdd,_addGrenadeParent.position,Quaternion.identity);
			spawned.parent = _addGrenadeParent;
			spawned.localScale = Vector3.one;
		}
	}
	
	public static void ShowAddCoinsHint(){
		GameObject oldHint = GameObject.FindGameObjectWithTag("ClickToAdd");
		if(oldHint == null){
			Transform spawned = PoolManager.Pools["UI"].Spawn(_clickToAdd,_addCoinsParent.position,Quaternion.identity);
			spawned.parent = _addCoinsParent;
			spawned.localScale = Vector3.one;
		}
	}
}
