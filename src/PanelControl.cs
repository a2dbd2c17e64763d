using UnityEngine;

public class PanelControl : MonoBehaviour {
	
	public bool Showed{
		get{return gameObject.activeSelf;}
	}
	
	public void Show(){
		gameObject.SetActive(true);
	}
	
	public void Hide(){
		gameObject.SetActive(false);
	}
}
