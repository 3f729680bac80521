/*
 * Loads MainSceneName asynchronously one second after Start, then drives a 0-to-1 progress value
 * for subclasses to display. Scene loading fills the first half. A linear tween over coolingDown
 * seconds fills the rest. When the tween completes, the loader optionally destroys itself and then
 * raises OnLoaderComplete.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LoaderBase : MonoBehaviour
{
	public const string ON_LOADER_COMPLETE = "OnLoaderComplete";

	[Header("Properties")]
	public string MainSceneName = string.Empty;
	public float coolingDown = 3f;
	public bool autoDestroyLoader = true;
	
	float progress;
	bool loadingStarted;
	public Action OnLoaderComplete;

    protected virtual void Awake()
    {
        Time.timeScale = 1f;
        progress = 0f;
        // The loader persists across the scene switch so the tween and completion callback can
        // finish after the new scene activates.
        DontDestroyOnLoad(this);
    }
	
	void Start()
	{
		StartLoading();
	}
	
	protected void StartLoading()
	{
		// The loadingStarted guard stops Start and OnPermissionGranted from starting two loads.
		if(loadingStarted) return;

		loadingStarted = true;
		StartCoroutine(StartLoadingCoroutine());
	}
	
	IEnumerator StartLoadingCoroutine()
	{
		yield return new WaitForSeconds(1f);

		AsyncOperation async = SceneManager.LoadSceneAsync(MainSceneName);
		async.allowSceneActivation = false;
		// With activation disabled, Unity holds async progress at 0.9. Halving it caps the loading
		// phase at 0.45.
		while(!async.isDone && async.progress < 0.9f) {
			progress = async.progress / 2f;
			yield return new WaitForEndOfFrame();
		}

        Debug.Log("[Loader] Loading complete");
		async.allowSceneActivation = true;
		DOTween.To(() => progress, x => progress = x, 1f, coolingDown).SetEase(Ease.Linear).OnComplete(OnLoadingCompleteHandler);
	}

	protected virtual void OnLoadingCompleteHandler()
	{
		if(autoDestroyLoader) {
			DestroyLoader();
		}
	}

	protected virtual void DestroyLoader()
	{
		Destroy(gameObject);
		// Destroy is deferred to the end of the frame, so the callback still runs.
		if(OnLoaderComplete != null) OnLoaderComplete();
	}
	
	protected float Progress
	{
		get {
			return progress;
		}
	}

	void RequestPermission() 
	{
		PermissionGranter.Agent.Request(PermissionType.File);
	}
	
	void OnPermissionDenied() 
	{
        Debug.Log("[Loader] OnPermissionDenied");
	}
	
	void OnPermissionGranted() 
	{
        Debug.Log("[Loader] OnPermissionGranted");

		StartLoading();
	}
}
