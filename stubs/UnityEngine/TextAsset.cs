// Stand-in for UnityEngine.TextAsset: the text of src/Resources/<path>.txt (null where there is none).
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;

		internal static TextAsset Read(string path)
		{
			string file = Path.Combine(EngineHost.ResourcesRoot, path.Replace('/', Path.DirectorySeparatorChar) + ".txt");
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
		}
	}
}
