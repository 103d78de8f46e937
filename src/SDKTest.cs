/*
 * Sets ADGUnitySDK's static settings for a bottom-centred ad and the interstitial location IDs,
 * calls initADG, and shows the ad as soon as the component starts. Its public methods hide or show
 * that ad again and load or show the interstitial. finishADG runs when the application quits. Each
 * ADG handler method takes a string and only logs it.
 */
using UnityEngine;

public class SDKTest : MonoBehaviour 
{

    void OnApplicationQuit()
    {
        ADGUnitySDK.finishADG();
    }

	/// <summary>
	/// Every setting is assigned before initADG is called, and ShowIcon runs only after
	/// initialisation.
	/// </summary>
	void Start ()
	{
        ADGUnitySDK.AndroidLocationID = "ANDROID_LOCATION_ID";
        ADGUnitySDK.AdType = "SP";
        ADGUnitySDK.IsIOSEasyPosition = true;
        ADGUnitySDK.X = 0;
        ADGUnitySDK.Y = 0;
        ADGUnitySDK.Horizontal = "CENTER";
        ADGUnitySDK.Vertical = "BOTTOM";
        ADGUnitySDK.Width = 0;
        ADGUnitySDK.Height = 0;
        ADGUnitySDK.IOSInterLocationID = "IOS_INTER_LOCATION_ID";
        ADGUnitySDK.AndroidInterLocationID = "ANDROID_INTER_LOCATION_ID";
        ADGUnitySDK.BackgroundType = 2;
        ADGUnitySDK.CloseButtonType = 2;
        
       ADGUnitySDK.initADG();
       ShowIcon();
	}

    public void ShowIcon()
    {
        ADGUnitySDK.showADG();
    }
    public void HideIcon()
    {
        ADGUnitySDK.hideADG();
    }

    public void LoadInterStitial()
    {
        ADGUnitySDK.loadInterADG();
    }

    public void ShowInterStitial()
    {
        ADGUnitySDK.showInterADG();
    }

    void ADGReceiveAd(string str){
        Debug.Log(str);
    }
    void ADGFailedToReceiveAd(string str){
        Debug.Log(str);
    }
    void ADGBrowserShow(string str){
        Debug.Log(str);
    }
    void ADGBrowserClose(string str){
        Debug.Log(str);
    }
    void ADGVideoShow(string str){
        Debug.Log(str);
    }
    void ADGVideoDisappear(string str){
        Debug.Log(str);
    }
}
