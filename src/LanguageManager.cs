using System.Collections.Generic;
using UnityEngine;

public class LanguageManager {
	
	static Dictionary<string, string> texts;
	
	/// <summary>
	/// The texts are lines of key=text in Resources/Language.txt, loaded once.
	/// </summary>
	public static string GetText(string key){
		if(texts == null){
			texts = new Dictionary<string, string>();
			foreach(string line in (Resources.Load("Language") as TextAsset).text.Split('\n')){
				int split = line.IndexOf('=');
				if(split > 0){
					texts[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
				}
			}
		}
		return texts[key];
	}
}
