// Stand-in for the Facebook SDK types that IOSFacebookLoader uses (sign-in is not rebuilt): a loader
// hands its platform implementation to the SDK when it starts.
using UnityEngine;

public sealed class FB
{
	public static Facebook.IFacebook FacebookImpl;

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract Facebook.IFacebook fb { get; }

		void Start()
		{
			FacebookImpl = fb;
		}
	}
}

namespace Facebook
{
	public interface IFacebook { }

	public class IOSFacebook : MonoBehaviour, IFacebook { }

	public class FBComponentFactory
	{
		// Adds a T to the SDK's own object, made once and kept across scenes.
		public static T GetComponent<T>() where T : MonoBehaviour, new()
		{
			var sdk = GameObject.Find("UnityFacebookSDKPlugin");
			if (sdk == null)
			{
				sdk = new GameObject("UnityFacebookSDKPlugin");
				Object.DontDestroyOnLoad(sdk);
			}
			return sdk.AddComponent<T>();
		}
	}
}
