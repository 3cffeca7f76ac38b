/*
 * Drives the Camera scene's capture component: a photo taken under a capture id is written to the
 * data folder as capture_<id>.jpg and read back into the Loaded image. The size checks show that
 * the image takes the photo's 4:3 aspect (640 by 480 shown as 400 by 300) and stays at 300 by 300
 * when nothing is stored.
 */
using System.IO;
using SelteRio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CameraTests : GameTest
    {
        [Fact]
        public void PhotoIsSavedUnderTheProfileIdAndLoadsAtTheCameraAspect()
        {
            Load("Camera");
            Do("click PlayCamera", "wait 0.1", "click MakePhoto", "click LoadPhoto");

            Assert.True(File.Exists(Path.Combine(DataPath, "capture_1.jpg")));
            RawImage loaded = Find<RawImage>("Loaded");
            Assert.Equal(640, loaded.texture.width);
            Assert.Equal(480, loaded.texture.height);
            Assert.Equal(new Vector2(400f, 300f), loaded.rectTransform.sizeDelta);
        }

        [Fact]
        public void LoadingWithNoStoredPhotoLeavesTheImageAsItWas()
        {
            Load("Camera");
            Do("click LoadPhoto");

            RawImage loaded = Find<RawImage>("Loaded");
            Assert.Null(loaded.texture);
            Assert.Equal(new Vector2(300f, 300f), loaded.rectTransform.sizeDelta);
        }

        [Fact]
        public void PhotoIsStoredAsNonameWhenNoIdIsSet()
        {
            // Both null and the empty string must fall back to the noname file. Each round reloads
            // the scene and deletes the file, so the second round cannot pass on the first round's
            // file.
            foreach (string id in new[] { null, "" })
            {
                Load("Camera");
                Find<UnityCameraCapture>("CameraCapture").StoreCaptureId = id;
                Do("click PlayCamera", "wait 0.1", "click MakePhoto");

                Assert.True(File.Exists(Path.Combine(DataPath, "capture_noname.jpg")));
                Assert.NotNull(UnityCameraCapture.GetStoredTextureById(id));
                File.Delete(Path.Combine(DataPath, "capture_noname.jpg"));
            }
        }
    }
}
