/*
 * Replaces the saved game with supplied JSON by going through an intermediate scene.
 * RestoreGameData keeps the JSON in a static field and loads the DataRestore scene. This
 * controller's Start then wipes persistence, writes the JSON encrypted under the GameData key, and
 * loads Main asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class DataRestoreController : MonoBehaviour
{
	/// <summary>
	/// Static, so the JSON survives the scene load and reaches Start in the new scene.
	/// </summary>
	private static string DataToLoad;
	
	private static string MainScene = "Main";
	private static string DataRestoreScene = "DataRestore";
	
	public static void RestoreGameData(string json)
	{
		DataRestoreController.DataToLoad = json;
		
		//Note:  we're unable to load the Main.unity scene directly, because 
		//the UI Toolkit (N-GUI) globally maintains a RootPanel game object
		//since that object sticks around between scenes, we wind up seeing something
		//like "NotSupportedException: Cannot create an instance of PEStream"
		
		//to work around this, we'll first load a special DataRestore scene
		//that will then (once in) restore the player json, and then load Main.unity
		//without that problem
		SceneManager.LoadScene(DataRestoreScene);
	}
	
	private void Start()
	{
		Debug.Log("In DataRestore scene, loading json: " + DataToLoad);

		// Deletes everything first, so no old keys remain alongside the restored data.
		Persistence.DeleteAll();
        Persistence.EncryptToFile(Core.Model.GameData.PersistenceKey, DataRestoreController.DataToLoad);
		SceneManager.LoadSceneAsync(MainScene);
	}
}
