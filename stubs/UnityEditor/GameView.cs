// Stand-in for the Unity editor's game view (assembly UnityEditor): its size is the Screen's.
using UnityEngine;

namespace UnityEditor
{
	class GameView
	{
		static object GetSizeOfMainGameView () { return new Vector2 (Screen.width, Screen.height); }
	}
}
