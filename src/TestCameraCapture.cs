/*
 * Loads the capture saved for ProfileId through UnityCameraCapture.GetStoredTextureById and shows
 * it in loadedImage; when no file can be read nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;
using SelteRio;

public class TestCameraCapture : MonoBehaviour {

    [SerializeField]
    private RawImage loadedImage;

    public string ProfileId{ get; set; }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void BtnLoadProfile() {

        Texture2D texture = UnityCameraCapture.GetStoredTextureById(this.ProfileId);
        if(texture != null) {
            this.loadedImage.texture = texture;
        
            // adjust aspect ratio
            float aspect = (float)texture.width / (float) texture.height;

            Vector2 size = this.loadedImage.rectTransform.sizeDelta;
            size.x = size.y * aspect;
            this.loadedImage.rectTransform.sizeDelta = size;


        }

    }


}
