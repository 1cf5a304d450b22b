// Stand-in for Unity's SceneManagement: SceneManager, Scene and LoadSceneMode.
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly Engine.SceneRec rec;
		internal Scene(Engine.SceneRec rec) { this.rec = rec; }
		public string name { get { return rec == null ? null : rec.name; } }
		public bool isLoaded { get { return rec != null && rec.loaded; } }
		public int buildIndex { get { return rec == null ? -1 : rec.index; } }
		/// <summary>
		/// Unity throws an ArgumentException for an invalid or unloaded scene; this stub checks
		/// neither and returns the root objects matching the record, possibly none.
		/// </summary>
		public GameObject[] GetRootGameObjects() { var r = rec; return Engine.objects.Where(g => g.sceneRec == r && ReferenceEquals(g.transform._parent, null)).ToArray(); }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).rec == rec; }
		public override int GetHashCode() { return rec == null ? 0 : rec.GetHashCode(); }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(Engine.active); }
		public static Scene GetSceneByName(string name) { return new Scene(Engine.scenes.FirstOrDefault(s => s.name == name)); }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.RequestLoad(sceneName, mode); }
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var rec = Engine.scenes.FirstOrDefault(s => s.name == sceneName && s.loaded);
			return rec == null ? null : Engine.RequestUnload(rec);
		}
	}
}
