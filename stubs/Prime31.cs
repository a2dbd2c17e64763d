// Stand-in for Prime31's Etcetera plug-in: there is no native dialog here, so the alert is printed.
using UnityEngine;

namespace Prime31 {
	public static class EtceteraAndroid {
		public static void showAlert(string title, string message, string positiveButton){
			Debug.Log("Alert: " + title + " " + message + " [" + positiveButton + "]");
		}
	}
}
