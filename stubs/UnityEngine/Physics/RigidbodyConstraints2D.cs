// Stand-in for the Unity engine (UnityEngine): the axes a Rigidbody2D may not move or turn on.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0,
		FreezePositionX = 1,
		FreezePositionY = 2,
		FreezeRotation = 4,
		FreezeAll = 7
	}
}
