// Stand-in for the Unity engine (UnityEngine.TextAsset): a text file from the Resources folder.
namespace UnityEngine
{
	public sealed class TextAsset : Object
	{
		private readonly string content;

		internal TextAsset(string name, string text)
		{
			this.name = name;
			content = text;
		}

		public string text { get { return content; } }

		public override string ToString() { return content; }
	}
}
