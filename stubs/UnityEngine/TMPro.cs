// Stand-in for the TextMesh Pro text components (host program, not rebuilt): the text is stored; SetText fills "{0}" with the number.
using System.Globalization;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";

		public void SetText(string text, float arg0)
		{
			this.text = text.Replace("{0}", arg0.ToString(CultureInfo.InvariantCulture));
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
