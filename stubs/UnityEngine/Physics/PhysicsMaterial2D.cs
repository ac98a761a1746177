// Stand-in for the Unity engine (UnityEngine): a physics material asset; the plain physics only compares it by identity.
namespace UnityEngine
{
	public class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D()
		{
		}
	}
}
