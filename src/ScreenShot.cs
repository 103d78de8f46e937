using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour {
 
 int count=0;
 
 void Update() {
	 if(Input.GetKeyDown("k")) {
		 StartCoroutine(ScreenshotEncode ());
	 }
}
 
 /// <summary>
 /// Waiting for the end of the frame lets ReadPixels capture the finished frame. count restarts at
 /// 0 each run, so earlier files get overwritten.
 /// </summary>
 IEnumerator ScreenshotEncode(){
	 // wait for graphics to render
	 yield return new WaitForEndOfFrame (); 
	 // create a texture to pass to encoding
	 Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
 
	 // put buffer into texture
	 texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
	 texture.Apply ();
	 
	 // wait for frame to finish
	 yield return 0;
	 
	 byte[] bytes = texture.EncodeToPNG();
	 File.WriteAllBytes(Application.dataPath + "/../testscreen-"+count+".png", bytes);
	 count++;
	 
	 DestroyObject( texture );
}
}
