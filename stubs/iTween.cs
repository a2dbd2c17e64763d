// Stand-in for the iTween tweening library: ValueTo, run by the frame loop on simulated time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	float elapsed;

	public static Hashtable Hash(params object[] args){
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// After "delay", over "time" seconds, sends "onupdate" the value between "from" and "to" (of
	/// from's type), then "oncomplete", to the target.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args){
		target.AddComponent<iTween>().args = args;
	}

	void Update(){
		elapsed += Time.deltaTime;
		float delay = Convert.ToSingle(args["delay"] ?? 0), time = Convert.ToSingle(args["time"]);
		if (elapsed < delay) return;
		float done = time > 0 ? Mathf.Clamp((elapsed - delay) / time, 0f, 1f) : 1;
		float from = Convert.ToSingle(args["from"]), value = from + (Convert.ToSingle(args["to"]) - from) * done;
		if (args["onupdate"] != null) gameObject.SendMessage((string)args["onupdate"], args["from"] is int ? (object)(int)Math.Round(value) : value);
		if (done < 1) return;
		if (args["oncomplete"] != null) gameObject.SendMessage((string)args["oncomplete"]);
		Destroy(this);
	}
}
