// Stand-in for TextMeshPro: a text component that keeps its text, font and colour.
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : Object { }

	public class TextMeshPro : MonoBehaviour
	{
		public string text { get; set; } = "";
		public TMP_FontAsset font { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
