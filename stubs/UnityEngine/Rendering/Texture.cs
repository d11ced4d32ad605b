// Stand-in of the Unity engine (UnityEngine.Texture, Texture2D, Cubemap, TextureFormat, core module):
// data holders with a size; LoadImage takes the size of a PNG or JPEG image (no pixels are kept).
namespace UnityEngine
{
	public enum TextureFormat
	{
		ETC_RGB4 = 34
	}

	public partial class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		// Takes the image's size; data that is no PNG or JPEG leaves an 8x8 texture, as Unity does.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			bool ok = ImageSize(data, out w, out h);
			width = ok ? w : 8;
			height = ok ? h : 8;
			return ok;
		}

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			int i = 2;
			while (i + 9 < d.Length && d[i] == 0xFF)
			{
				int marker = d[i + 1];
				// Start-of-frame markers hold height and width.
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = (d[i + 5] << 8) | d[i + 6];
					w = (d[i + 7] << 8) | d[i + 8];
					return true;
				}
				i += 2 + ((d[i + 2] << 8) | d[i + 3]);
			}
			return false;
		}
	}

	public partial class Cubemap : Texture
	{
	}
}
