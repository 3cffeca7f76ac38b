// Stand-in for UnityEngine's WebCamTexture (a plain camera device whose frames are moving colour bars).
namespace UnityEngine
{
    public class WebCamTexture : Texture
    {
        private const int FrameWidth = 640;
        private const int FrameHeight = 480;

        private static readonly Color[] Bars =
        {
            new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 0f, 1f), new Color(0f, 1f, 1f, 1f), new Color(0f, 1f, 0f, 1f),
            new Color(1f, 0f, 1f, 1f), new Color(1f, 0f, 0f, 1f), new Color(0f, 0f, 1f, 1f), new Color(0f, 0f, 0f, 1f),
        };

        // A device reports a placeholder size until it has started.
        private int _width = 16;
        private int _height = 16;

        /// <summary>
        /// deviceName is ignored here; Unity opens the named camera.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            this.requestedWidth = requestedWidth;
            this.requestedHeight = requestedHeight;
        }

        /// <summary>The one camera the machine has.</summary>
        public static WebCamDevice[] devices
        {
            // Always exactly one device here; Unity lists the cameras it finds, possibly none.
            get { return new[] { new WebCamDevice("StandInCamera") }; }
        }

        public int requestedWidth { get; }

        public int requestedHeight { get; }

        public override int width
        {
            get { return _width; }
        }

        public override int height
        {
            get { return _height; }
        }

        public bool isPlaying { get; private set; }

        public int videoRotationAngle
        {
            // Always 0 here; Unity reports the device's rotation.
            get { return 0; }
        }

        public void Play()
        {
            // Always 640 by 480 here, ignoring the request; Unity picks a device mode near it.
            _width = FrameWidth;
            _height = FrameHeight;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public Color[] GetPixels()
        {
            return GetPixels(0, 0, _width, _height);
        }

        /// <summary>A block of the current frame, row-major from its bottom row.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] result = new Color[blockWidth * blockHeight];
            int shift = Time.frameCount * 4;
            for (int row = 0; row < blockHeight; row++)
            {
                // Brighter towards the top, so the frame's orientation shows.
                float light = 0.4f + 0.6f * (y + row) / (_height - 1);
                for (int column = 0; column < blockWidth; column++)
                {
                    int bar = (x + column + shift) % _width * Bars.Length / _width;
                    Color c = Bars[bar];
                    result[row * blockWidth + column] = new Color(c.r * light, c.g * light, c.b * light, 1f);
                }
            }
            return result;
        }
    }

    public struct WebCamDevice
    {
        private readonly string _name;

        internal WebCamDevice(string name)
        {
            _name = name;
        }

        public string name
        {
            get { return _name; }
        }
    }
}
