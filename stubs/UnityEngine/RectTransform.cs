// Stand-in for the Unity engine's RectTransform (host program, not rebuilt): a Transform with a UI anchored position and size.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta { get; set; }

		internal override void CopyLocal(Transform from)
		{
			base.CopyLocal(from);
			anchoredPosition = ((RectTransform)from).anchoredPosition;
			sizeDelta = ((RectTransform)from).sizeDelta;
		}

		public Rect rect
		{
			get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
		}
	}
}
