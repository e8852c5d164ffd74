/*
 * Dialog shown after a success: Start picks the localized background sprite, and Close restores
 * the banner and, when cmFlag is set, the other ad views before destroying the dialog.
 */
using UnityEngine;

public class SuccessController : MonoBehaviour {

    public UISprite successBg;
    private GameManager gameManager;
    void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Use this for initialization
    void Start () {
        if (LocalizeManager.local == "Japanese")
        {
            successBg.spriteName = "cameraroll_ja";
        }
        else
        {
            successBg.spriteName = "cameraroll_en";
        }
    }

    public void Close()
    {
        // Reverses the hide calls made when a stage opens or the congratulations overlay appears.
        GoogleMobileAdsScript.instance.ShowBanner();
        if (gameManager.cmFlag){
            ImobileManager.ShowImobile ();
            GameObject.Find ("NendIcon").GetComponent<NendAdIcon>().Show();
            GameObject.Find ("NendIcon2").GetComponent<NendAdIcon>().Show();
            GameObject.Find("GameFeat").GetComponent<GameFeatManager>().visibleIconAd();
        }
        Destroy(gameObject);
    }
}
