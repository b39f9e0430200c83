// Stand-in for DOTween's Ease (outside library, small working replacement): the eases the code names; all play linearly here.
namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		OutExpo,
		OutElastic
	}
}
