/*
 * Shows a live device-camera preview in a RawImage and saves snapshots as JPG files named
 * capture_{id}.jpg under Application.persistentDataPath, with "noname" for an empty id. Devices
 * are listed once in Awake. SetupWebCamAndPlay stops any running feed, starts one on the current
 * device at a requested 640x480, and stabilizeCam then sizes the preview to the delivered aspect.
 * Update keeps the preview turned by the feed's reported angle. Capturing with stop swaps the live
 * feed for the still, and GetStoredTextureById reads a saved file back.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace SelteRio {

    public class UnityCameraCapture : MonoBehaviour {

        [SerializeField]
        private RawImage previewRawImage;

        [SerializeField]
        private Text debugTextLine1;

        [SerializeField]
        private RawImage debugCapture;

        private WebCamTexture webcamTexture;
        private WebCamDevice[] cachedDevices;
        /// <summary>
        /// Index into cachedDevices of the feed in use; starts at 0 and wraps in BtnSwitchNextCam.
        /// </summary>
        private int currentDeviceIndex;

        // store ad base rotation of image. used for rotation saving preview
        private Quaternion baseRotation;

        // camera capture should be fixed on needed aspect
        private const int CAMERA_TEXTURE_WIDTH = 640;
        private const int CAMERA_TEXTURE_HEIGHT = 480;

        #region public properties

        /// <summary>
        /// Used in the saved file name; left empty, captures go to capture_noname.jpg and overwrite
        /// each other.
        /// </summary>
        public string StoreCaptureId { get; set; }

        public bool IsCameraActive {
            get { return this.webcamTexture != null && this.webcamTexture.isPlaying; }
        }

        #endregion

        /// <summary>
        /// The preview is required: its rotation is read here as the base for Update.
        /// </summary>
        void Awake() {
            this.cachedDevices = WebCamTexture.devices;

            if (this.previewRawImage == null) {
                Debug.LogError("Please set preview texture. This is mandatory field");
            }
            this.baseRotation = this.previewRawImage.transform.rotation;
        }

        void Start() {


        }

        void Update() {

            if (this.webcamTexture != null) {

                // additional transform to keep initial preview rotation
                int angleOffs = 0;
                // Rotates about z on top of the stored base by the feed's reported angle; with no
                // feed the base is restored below.
                previewRawImage.transform.rotation = baseRotation * Quaternion.AngleAxis(webcamTexture.videoRotationAngle - angleOffs, new Vector3 (0f, 0f, 1f));
            }
            else {

                this.previewRawImage.transform.rotation = this.baseRotation;
            }

            if(this.webcamTexture != null && this.debugTextLine1 != null) {
                this.debugTextLine1.text = "cam=" + this.cachedDevices[this.currentDeviceIndex].name + " w=" + this.webcamTexture.width + " h=" +
                    this.webcamTexture.height + " angl=" + this.webcamTexture.videoRotationAngle;
            }


        }

        /// <summary>
        /// Gets the stored texture by API id.
        /// </summary>
        /// <returns>The stored texture by id.</returns>
        /// <param name="profileId">Profile identifier.</param>
        public static Texture2D GetStoredTextureById(string profileId) {

            // Any failure, such as a missing file, returns null instead of throwing. LoadImage
            // resizes the texture to the stored image, so the 640x480 given here is replaced.
            string fileName = string.Format("{0}/capture_{1}.jpg", Application.persistentDataPath, !string.IsNullOrEmpty(profileId) ? profileId : "noname");

            byte[] byteTexture;
            Texture2D returnTexture;

            try {

                byteTexture = System.IO.File.ReadAllBytes(fileName);
                returnTexture = new Texture2D(CAMERA_TEXTURE_WIDTH, CAMERA_TEXTURE_HEIGHT);
                returnTexture.LoadImage(byteTexture);

                return returnTexture;
            }
            catch(System.Exception) {

                return null;
            }

        }

        public void deleteTextureById(string profileId) {

            string fileName = string.Format("{0}/capture_{1}.jpg", Application.persistentDataPath, !string.IsNullOrEmpty(profileId) ? profileId : "noname");

            // File.Delete raises no error when the file does not exist.
            System.IO.File.Delete(fileName);
        }  

        private void captureAndSave(bool stopCamera) {

            // Uses the feed's actual size, which may differ from the requested 640x480.
            Texture2D texture = new Texture2D(webcamTexture.width, webcamTexture.height);
            texture.SetPixels(webcamTexture.GetPixels());

            // fix for rotated camera images
            if(webcamTexture.videoRotationAngle > 0) {
                // Rewrites rows in reverse order, flipping the image vertically: with height 480
                // source row 0 becomes row 479.
                for (int i = webcamTexture.height - 1; i >= 0; i--) {
                    Color[] colorRow = webcamTexture.GetPixels(0, i, webcamTexture.width, 1);
                    texture.SetPixels(0, webcamTexture.height - 1 - i, webcamTexture.width, 1, colorRow);
                }
            }

            // Uploads the pixels before the texture is shown in debugCapture or the preview.
            texture.Apply();

            if (debugCapture != null) {
                debugCapture.texture = texture;
            }

            byte[] jpgData = texture.EncodeToJPG();
            Debug.Log("Data length=" + jpgData.Length);

            string fileName = string.Format("{0}/capture_{1}.jpg", Application.persistentDataPath, !string.IsNullOrEmpty(this.StoreCaptureId) ? this.StoreCaptureId : "noname");
            System.IO.File.WriteAllBytes(fileName, jpgData);

            Debug.Log("Saved to: " + fileName);

            // With stopCamera the live feed is released and the preview keeps the saved still.
            if (stopCamera) {
                this.StopCameraCapture();
                this.previewRawImage.texture = texture;
            }
        }

        /// <summary>
        /// Assumes a feed exists; callers check webcamTexture first. Clearing the field makes
        /// IsCameraActive false and lets Update restore the base rotation.
        /// </summary>
        public void StopCameraCapture() {
            webcamTexture.Stop();
            webcamTexture = null;
        }

        /// <summary>
        /// Toggles: a playing feed is captured and stopped, otherwise a feed is started.
        /// </summary>
        public void BtnCameraCapture() {

            if (this.cachedDevices == null || this.cachedDevices.Length == 0) {
                return;
            }

            if (webcamTexture != null && webcamTexture.isPlaying) {

                this.captureAndSave(true);
            }
            else {

                SetupWebCamAndPlay();
            }
        }

        /// <summary>
        /// Captures only while a feed plays; unlike BtnCameraCapture it never starts one.
        /// </summary>
        public void btnMakePhoto() {
 
            if (this.cachedDevices == null || this.cachedDevices.Length == 0) {
                return;
            }

            if (webcamTexture != null && webcamTexture.isPlaying) {
                this.captureAndSave(true);
            }
            else {
                return;
            }
        }

        public void btnPlayCamera() {

            if (this.cachedDevices == null || this.cachedDevices.Length == 0) {
                return;
            }

            SetupWebCamAndPlay();
        }

        public void BtnSwitchNextCam() {

            if (webcamTexture == null) {
                return;
            }

            // Wraps to the first device: with two devices index 1 becomes 0.
            currentDeviceIndex ++;

            if(currentDeviceIndex >= this.cachedDevices.Length) {
                currentDeviceIndex = 0;
            }

            SetupWebCamAndPlay();            
        }

        private void SetupWebCamAndPlay() {

            if (webcamTexture != null) {
                StopCameraCapture();
            }

            // start new camera feed
            webcamTexture = new WebCamTexture(cachedDevices[this.currentDeviceIndex].name, 
                CAMERA_TEXTURE_WIDTH, CAMERA_TEXTURE_HEIGHT);

            // A feed reporting height 0 is left unplayed and no resizing coroutine runs.
            if (webcamTexture == null || webcamTexture.height == 0) {
                return;
            }

            webcamTexture.Play();

            StartCoroutine (stabilizeCam());


        }

        void OnDisable() {
            if (webcamTexture != null) {
                StopCameraCapture();
            }
                
        }

        /// <summary>
        /// Called when the capture is destroyed.
        /// </summary>
        void OnDestroy() {
            OnDisable();
        }



        private IEnumerator stabilizeCam() {

            int stabilizeCount = 120;

            // Waits a frame at a time, at most about 120 frames, until the feed reports a width of
            // 100 or more.
            while (this.webcamTexture != null && this.webcamTexture.width < 100) {
                stabilizeCount -= 1;
                if (stabilizeCount < 0) {
                    break;
                }
                yield return null;
            }
            // The feed may have been stopped while waiting.
            if (this.webcamTexture == null) {
                yield break;
            }
            // adjust image width/height according to camera aspect
            Vector2 size = this.previewRawImage.rectTransform.sizeDelta;

            float camAspect = ((float)webcamTexture.width) / ((float)webcamTexture.height);
            // Portrait feeds are clamped to aspect 1. Example: 640x480 gives 1.333, so a preview
            // 300 high becomes 400 wide; 480x640 gives a 300x300 square.
            if(camAspect < 1f) {
                camAspect = 1f;
            }
            Debug.Log("Aspect = " + camAspect + " camW=" + this.webcamTexture.width + " camH=" + this.webcamTexture.height + " camRW=" + this.webcamTexture.requestedWidth + " camRH=" + this.webcamTexture.requestedHeight);
            size.x = size.y * camAspect;
            this.previewRawImage.rectTransform.sizeDelta = size;
            this.previewRawImage.texture = webcamTexture; 
        }
        
    }
}
