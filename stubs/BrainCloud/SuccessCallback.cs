// Stand-in for the brainCloud client library's success delegate (not rebuilt): the one delegate that
// 001's BrainCloud/Delegates.cs lacks; every service call hands its reply JSON to one.
namespace BrainCloud {
	public delegate void SuccessCallback(string jsonResponse, object cbObject);
}
