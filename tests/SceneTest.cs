using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene with no saved prefs, no input and the clock running.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Application.LoadLevel("Test");
		PlayerPrefs.DeleteAll();
		Input.ResetInputAxes();
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Controler.cullprit = 0;
		LevelSelection.flag = false;
	}
}
