// Stand-in for TextMeshPro's UI text: written for this project from its callers; only the colour
// that DropIn3 fades.
using UnityEngine;

namespace TMPro
{
	public class TextMeshProUGUI : Component
	{
		public Color color = Color.white;
	}
}
