/*
 * Loads the next scene asynchronously. Start frees unused assets and takes the manager's
 * NextLevelToLoad, or the home menu when that is null. The first Update starts the load, and the
 * non-null mAsyncLoad keeps it from starting again.
 */
using UnityEngine;

public class MenuLoadingScreen : MonoBehaviour
{
	private AsyncOperation mAsyncLoad = null;
	
	private string levelToLoad;

	private void Start()
	{
		mAsyncLoad = null;
		Resources.UnloadUnusedAssets();
		
		this.levelToLoad = SCTaleManager.Instance.NextLevelToLoad;
		if (this.levelToLoad == null)
		{
			this.levelToLoad = SCTaleManager.Instance.Descriptor.LevelHomeMenu ;			
		}
	}
	
	private void Update()
	{		
		// loading async
		if (this.mAsyncLoad == null)
		{
			this.LoadASpecificLevel();
		}
	}

	private void LoadASpecificLevel()
	{
		SCTaleManager.Instance.BroadcastSideMenuNavigationStarted();

			this.mAsyncLoad = Application.LoadLevelAsync(this.levelToLoad);
	
	}
}
