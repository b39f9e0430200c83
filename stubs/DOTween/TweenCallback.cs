// Stand-in for DOTween's TweenCallback (outside library, small working replacement): a parameterless callback.
namespace DG.Tweening
{
	public delegate void TweenCallback();
}
