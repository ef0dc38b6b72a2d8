using UnityEngine;
using Xunit;

public class EngineLoopTests
{
	// The about screen from the first commit: Start wires its exit button, the Animator's "Close" bool
	// asks it to close, and its coroutine destroys it at the end of the frame.
	[Fact]
	public void AboutScreenRunsStartUpdateAndCoroutine()
	{
		EngineHost.Reset();
		GameObject go = new GameObject("GameAbout");
		go.AddComponent<Animator>();
		GameAboutControler about = go.AddComponent<GameAboutControler>();
		GameObject exit = new GameObject("Button_Exit");
		exit.transform.parent = go.transform;
		about.Button_Exit = UIEventListener.Get(exit);
		// One frame runs Start, which is what sets onClick.
		EngineHost.RunFrames(1);
		Assert.NotNull(about.Button_Exit.onClick);

		about.Button_Exit.onClick(exit);
		Assert.True(go.GetComponent<Animator>().GetBool("Close"));
		// Close clears the bool but leaves the object alive this frame. The `==` checks below use
		// Unity's destroyed-object comparison.
		about.Close(exit);
		Assert.False(go.GetComponent<Animator>().GetBool("Close"));
		Assert.True(go != null);
		EngineHost.RunFrames(2);
		Assert.True(go == null);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
