using UnityEngine;

/// <summary>
/// The guns in hand: gunDatas and guns are in the same order, and the first is the starting gun
/// every player has.
/// </summary>
public class GunManager : MonoBehaviour {
	
	public GunData[] gunDatas;
	public Gun[] guns;
	public Transform grenade;
	public Transform throwPoint;
	static GunData[] _gunDatas;
	static Gun[] _guns;
	static Transform _grenade;
	static Transform _throwPoint;
	
	public static GunData myGunData;
	public static Gun myGun;
	
	void Awake(){
		_gunDatas = gunDatas;
		_guns = guns;
		_grenade = grenade;
		_throwPoint = throwPoint;
	}
	
	void Start(){
		int index = 0;
		for(int i = 0; i < _gunDatas.Length; i++){
			if(_gunDatas[i].Equiped){
				index = i;
			}
		}
		EquipGun(index);
	}
	
	/// <summary>
	/// Only a bought gun, or the first, is equipped; the others are unequipped and put away.
	/// </summary>
	public static void EquipGun(int index){
		if(index != 0 && !_gunDatas[index].Bought){
			return;
		}
		for(int i = 0; i < _guns.Length; i++){
			if(i != index){
				_gunDatas[i].UnEquip();
			}
			_guns[i].gameObject.SetActive(i == index);
		}
		_gunDatas[index].Equip();
		myGunData = _gunDatas[index];
		myGun = _guns[index];
		myGun.Reset();
	}
	
	public static void ThrowGrenade(){
		if(DataManager.grenadeCount > 0){
			PoolManager.Pools["Pool"].Spawn(_grenade, _throwPoint.position, _throwPoint.rotation);
			DataManager.AddGrenadeCount(-1);
		}
		else{
			Display.ShowAddGrenadeHint();
		}
	}
}
