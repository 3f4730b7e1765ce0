// Stand-in for Unity's UnityEngine.SceneManagement, which is not on these machines. As in Unity,
// the load happens at the end of the current frame or action (Engine.EndOfFrame).
using System;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (int sceneBuildIndex) => Engine.Load (sceneBuildIndex);

		public static void LoadScene (string sceneName) => Engine.Load (Array.IndexOf (Engine.scenes, sceneName));
	}
}
