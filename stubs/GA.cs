// Stand-in for the GameAnalytics SDK: events are printed, nothing is sent.
using UnityEngine;

public class GA {
	public static readonly GA API = new GA();
	public readonly Events Design = new Events(), Business = new Events();

	public class Events {
		public void NewEvent(string eventName){
			Debug.Log("GA event: " + eventName);
		}

		public void NewEvent(string eventName, string currency, int amount){
			Debug.Log("GA business event: " + eventName + " " + amount + " " + currency);
		}
	}
}
