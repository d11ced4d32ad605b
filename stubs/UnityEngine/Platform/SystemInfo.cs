// Stand-in of the Unity engine (UnityEngine.SystemInfo, core module): fixed host facts; the device id is
// a SHA-1 of the data folder (Application.persistentDataPath), so it is stable per data folder.
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public partial class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath));
				return System.Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		public static string graphicsDeviceName { get { return "Stand-in Graphics Device"; } }
	}
}
