// Stand-in for UnityEngine's Texture2D (pixels kept in memory; JPEG through StbImageSharp/StbImageWriteSharp).
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// Pixels are row-major starting from the bottom row, as in Unity: index = y * width + x.
    /// </summary>
    public class Texture2D : Texture
    {
        private int _width;
        private int _height;
        private Color[] _pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public override int width
        {
            get { return _width; }
        }

        public override int height
        {
            get { return _height; }
        }

        public void SetPixels(Color[] colors)
        {
            System.Array.Copy(colors, _pixels, _pixels.Length);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int row = 0; row < blockHeight; row++)
            {
                System.Array.Copy(colors, row * blockWidth, _pixels, (y + row) * _width + x, blockWidth);
            }
        }

        /// <summary>Nothing to upload: readers already see the pixels as set.</summary>
        public void Apply()
        {
        }

        /// <summary>Decodes a PNG/JPG; the texture takes the image's size. False when the data is not an image.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (System.Exception)
            {
                return false;
            }
            Resize(image.Width, image.Height);
            for (int y = 0; y < _height; y++)
            {
                // The image's first row is its top; ours is the bottom.
                int source = (_height - 1 - y) * _width * 4;
                for (int x = 0; x < _width; x++)
                {
                    int i = source + x * 4;
                    _pixels[y * _width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f,
                        image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            }
            return true;
        }

        /// <summary>Encodes as JPEG at quality 75 (alpha is dropped).</summary>
        public byte[] EncodeToJPG()
        {
            byte[] rgb = new byte[_width * _height * 3];
            for (int y = 0; y < _height; y++)
            {
                int target = (_height - 1 - y) * _width * 3;
                for (int x = 0; x < _width; x++)
                {
                    Color c = _pixels[y * _width + x];
                    int i = target + x * 3;
                    rgb[i] = ToByte(c.r);
                    rgb[i + 1] = ToByte(c.g);
                    rgb[i + 2] = ToByte(c.b);
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(rgb, _width, _height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, 75);
                return stream.ToArray();
            }
        }

        private void Resize(int width, int height)
        {
            _width = width;
            _height = height;
            _pixels = new Color[width * height];
        }

        private static byte ToByte(float value)
        {
            return (byte)System.Math.Round(System.Math.Clamp(value, 0f, 1f) * 255f);
        }
    }
}
