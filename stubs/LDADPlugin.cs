// Stand-in for the LDAD full-screen ad plug-in: no ad network here; it prints the request. Instance
// is null where the plug-in is absent.
using UnityEngine;

public class LDADPlugin {
	public static LDADPlugin Instance = new LDADPlugin();

	public void DoShow(){
		Debug.Log("LDAD: full-screen ad shown");
	}
}
