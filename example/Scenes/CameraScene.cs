// The Camera scene: TestCameraCapture and UnityCameraCapture with their preview, loaded image and buttons.
using SelteRio;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class CameraScene
    {
        public static void Build()
        {
            Kit.Camera();
            Transform canvas = Kit.Canvas("Canvas");
            RawImage preview = Kit.Ui<RawImage>("Preview", canvas, 300f, 450f, 400f, 300f);
            RawImage loaded = Kit.Ui<RawImage>("Loaded", canvas, 750f, 450f, 300f, 300f);
            Text debugText = Kit.Ui<Text>("DebugText", canvas, 512f, 700f, 800f, 40f);

            UnityCameraCapture capture = Kit.Add<UnityCameraCapture>("CameraCapture");
            // The private references are set by field name.
            capture.Set("previewRawImage", preview).Set("debugTextLine1", debugText);
            capture.StoreCaptureId = "1";
            TestCameraCapture test = Kit.Add<TestCameraCapture>("TestCameraCapture");
            test.Set("loadedImage", loaded);
            test.ProfileId = "1";

            // Four buttons in one row at y = 150, 200 units apart. Each calls the method passed as
            // its last argument.
            Kit.Button("PlayCamera", canvas, 150f, 150f, capture.btnPlayCamera);
            Kit.Button("MakePhoto", canvas, 350f, 150f, capture.btnMakePhoto);
            Kit.Button("SwitchCamera", canvas, 550f, 150f, capture.BtnSwitchNextCam);
            Kit.Button("LoadPhoto", canvas, 750f, 150f, test.BtnLoadProfile);
        }
    }
}
