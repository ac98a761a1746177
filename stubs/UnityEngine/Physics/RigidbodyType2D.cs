// Stand-in for the Unity engine (UnityEngine): the kind of a Rigidbody2D (moved by physics, by code, or not at all).
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2
	}
}
