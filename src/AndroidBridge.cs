/*
 * Passes image bytes to a Java gallery plugin through Unity's Android bridge. It hands the plugin
 * the current activity as its context and runs the write on the Android UI thread.
 */
using UnityEngine;

public class AndroidBridge {

	private AndroidJavaObject galleryPlugin = null;
	private AndroidJavaObject activityContext ;

	public void SaveToGallery (byte[] bytes) {




			try{

				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					
					// The activity is looked up again on each call, so the context given to the
					// plugin follows the current activity.
					activityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					Debug.Log("activity context recieved");
				}

				using (AndroidJavaClass pluginClass = new AndroidJavaClass ("com.evlerix.matchthree.MyExampleBridge"))
				{
					Debug.Log("pluginClass created");
					if (pluginClass != null) {
						
						
						Debug.Log("Checkpoint 1");
						// The plugin instance is fetched once; every call writes its image.
						if(galleryPlugin == null)
							galleryPlugin = pluginClass.CallStatic<AndroidJavaObject> ("GetInstance");
						
						
						Debug.Log("Checkpoint 2");
						galleryPlugin.Call ("SetContext", activityContext);
						
						Debug.Log("Checkpoint 3");
						// The lambda captures bytes, so the array must stay unchanged until the UI
						// thread runs it. An exception thrown inside the lambda happens later on
						// that thread, outside this try.
						activityContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
							
							Debug.Log("Checkpoint 4");	
							galleryPlugin.Call("WriteImageToGallery",bytes);
							Debug.Log("Checkpoint 5");
						}));
					}
				}
			}catch(UnityException e){
				
				Debug.Log ("Error"+e.Message);
			}


		
		
		
		
	}
}
