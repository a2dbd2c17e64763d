// Stand-in for the NGUI interface library: a widget's colour and a label's text, with nothing drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color;
}

public class UILabel : UIWidget {
	public string text = "";
}
