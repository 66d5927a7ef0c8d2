// Stand-in for Unity's Texture2D (Unity is not here). There is no renderer, so the pixels stay
// blank; EncodeToPNG really encodes them as a PNG, through SkiaSharp.
using SkiaSharp;

namespace UnityEngine {
	public enum TextureFormat {
		RGB24
	}

	public class Texture2D : Object {
		private readonly SKBitmap pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			pixels = new SKBitmap(width, height, SKColorType.Rgb888x, SKAlphaType.Opaque);
			pixels.Erase(SKColors.Black);
		}

		/// <summary>
		/// Copies nothing in this stub, whereas Unity reads screen pixels.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
		}

		public void Apply() {
		}

		public byte[] EncodeToPNG() {
			using (SKData png = pixels.Encode(SKEncodedImageFormat.Png, 100)) {
				return png.ToArray();
			}
		}

		// Destroy frees the pixels.
		internal void Release() {
			pixels.Dispose();
		}
	}
}
