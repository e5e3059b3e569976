using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		static void BuildDollSelection(string scene) { Build.MainCamera(); }
		static void BuildCloset(string scene) { Build.MainCamera("Camera"); }
		static void BuildDesignStudio(string scene) { Build.MainCamera(); }
	}
}
